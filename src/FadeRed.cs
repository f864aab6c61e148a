using UnityEngine;
using UnityEngine.UI;

public class FadeRed : MonoBehaviour {

	private Image img;

	void Awake () {
		img = GetComponent<Image>();
	}

	/// <summary>
	/// The red screen shows at half strength and fades out over 0.5 s.
	/// </summary>
	public void StartFade () {
		img.color = new Color(1f, 0f, 0f, 0.5f);
	}

	void Update () {
		float a = img.color.a - Time.deltaTime;
		if(a < 0) a = 0;
		img.color = new Color(1f, 0f, 0f, a);
	}
}
