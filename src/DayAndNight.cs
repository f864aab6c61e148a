using UnityEngine;

public class DayAndNight : MonoBehaviour 
{
 
	private float DayFrequency;
	private float DayLength = 120f; // seconds in day
	private float exposure;
	private float defaultExposure = 0.6f;
 
	// Use this for initialization
	void Start () 
	{
		DayFrequency = Mathf.PI / DayLength;
 
	}
	 
	// Update is called once per frame
	void Update () 
	{
		// Exposure swings between 0.2 and 1.0, one day of DayLength seconds from bright to dark.
		exposure = defaultExposure + Mathf.Cos(Time.time*DayFrequency)*0.4f;
 
		RenderSettings.skybox.SetFloat("_Exposure",exposure);
 
		RenderSettings.ambientIntensity = exposure;
 
	}
}
