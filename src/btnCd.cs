using UnityEngine;
using UnityEngine.UI;

public class btnCd : MonoBehaviour {

	public float cooldown;
	public float CD_multiplier = 1;
	private float t;
	private Button btn;

	void Awake () {
		btn = GetComponent<Button>();
	}

	/// <summary>
	/// Called by the button when pressed: it stays off for cooldown times CD_multiplier seconds.
	/// </summary>
	public void StartCd () {
		t = cooldown * CD_multiplier;
		btn.interactable = false;
	}

	void Update () {
		if(t > 0){
			t -= Time.deltaTime;
			if(t <= 0) btn.interactable = true;
		}
	}
}
