using UnityEngine;

public class BotController : MonoBehaviour {

	public float healthCurrent;
	public bool agressive;

	/// <summary>
	/// A killed animal counts on the player by the name SpawnBot gives it, then goes.
	/// </summary>
	void Update () {
		if(healthCurrent <= 0){
			if(gameObject.name == "BotBear") PlayerController.Instance.currentBear++;
			if(gameObject.name == "BotWolf") PlayerController.Instance.currentWofs++;
			if(gameObject.name == "BotStag") PlayerController.Instance.currentStag++;
			Destroy(gameObject);
		}
	}
}
