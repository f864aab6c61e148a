using UnityEngine;
using UnityEngine.UI;

public class fadeStats : MonoBehaviour {

	public int sas;
	private float t;
	private Image img;

	void Awake () {
		img = GetComponent<Image>();
	}

	/// <summary>
	/// Each blink hides the icon for 0.25 s and shows it for 0.25 s, counting sas down to 0.
	/// </summary>
	void Update () {
		if(sas > 0){
			t += Time.deltaTime;
			img.color = new Color(img.color.r, img.color.g, img.color.b, t < 0.25f ? 0f : 1f);
			if(t >= 0.5f){
				t = 0;
				sas--;
			}
		}
	}
}
