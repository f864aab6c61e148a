// Stands in for the ad service's display: no ads can be shown here, so asking for one is only logged.
using UnityEngine;

public class GBNHZshow : MonoBehaviour {

	public void ShowNow () {
		Debug.Log("Ad asked for (GBNHZshow stand-in: none is shown)");
	}
}
