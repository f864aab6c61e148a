/*
 * Builds a scene holding only a TutorSc hint under a Tutorial parent and checks its timing frame
 * by frame: still for 145 frames, risen by 160, parent gone by 260. Tests share scene and pref
 * state, so they run one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TutorTest {
	[Fact]
	public void HintHoldsThenRisesAndGoesWithItsParent () {
		Scene.Add("tutor", () => {
			GameObject tutorial = new GameObject("Tutorial");
			GameObject hint = new GameObject("Hint");
			hint.transform.parent = tutorial.transform;
			hint.AddComponent<TutorSc>().iMustKillMyParent = true;
		});
		Application.LoadLevel("tutor");
		Time.timeScale = 1;
		Transform hint = GameObject.Find("Hint").transform;
		for (int i = 0; i < 145; i++) Scene.Frame();
		Assert.Equal(0f, hint.localPosition.y);
		for (int i = 0; i < 15; i++) Scene.Frame();
		Assert.True(hint.localPosition.y > 0);
		for (int i = 0; i < 100; i++) Scene.Frame();
		Assert.Null(GameObject.Find("Tutorial"));
	}
}
