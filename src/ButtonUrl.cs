/*
 * Opens the assigned url with Application.OpenURL whenever OpenUrl is invoked.
 */
using UnityEngine;

public class ButtonUrl : MonoBehaviour {

	public string url;

	public void OpenUrl(){
		Application.OpenURL(url);
	}
}
