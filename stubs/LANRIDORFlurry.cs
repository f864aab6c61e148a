// Stands in for the analytics service: events are only logged here.
using UnityEngine;

public class LANRIDORFlurry : MonoBehaviour {

	public void pSetEventStr (string eventName) {
		Debug.Log("Analytics event: " + eventName);
	}

	public void pSetEventKeyVal (string key, string value) {
		Debug.Log("Analytics event: " + key + " = " + value);
	}
}
