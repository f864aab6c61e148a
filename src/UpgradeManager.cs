using UnityEngine;

public class UpgradeManager : MonoBehaviour {

	/// <summary>
	/// Writes the player's prefs to storage.
	/// </summary>
	public void SavePP () {
		PlayerPrefs.Save();
	}
}
