/*
 * After 3 seconds of game time it rises 230 units per second; after 5 it destroys itself, and its
 * parent if iMustKillMyParent is set.
 */
using UnityEngine;

public class TutorSc : MonoBehaviour {

	private float t;
	public bool iMustKillMyParent;

	void Update () {
		t += Time.deltaTime*2;
		if(t > 6){
			transform.localPosition += new Vector3(0,Time.deltaTime*230,0);
		}
		
		if(t > 10){
			if(iMustKillMyParent) Destroy(transform.parent.gameObject);
			Destroy(gameObject);
		}
	}
}
