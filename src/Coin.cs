/*
 * Spins a pickup at 200 degrees per second and, when the Player enters its trigger, plays a sound,
 * adds 25 dust or 100 xpCurrency, then destroys its parent object.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	private float speed;
	private Transform tr;
	public bool isDust;

	void Awake () {
		speed = 200;
		tr = transform;

		tr.Rotate(0,Random.Range(0,359),0);
		tr.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z);
	}
	
	void Update () {
		tr.Rotate(0, speed * Time.deltaTime, 0);
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.CompareTag("Player")) {
			GameObject.Find("soundCoin").GetComponent<AudioSource>().Play();
			if(isDust) {
				GameObject.Find("GameManager").GetComponent<PlayerController>().dustCurrent += 25;
			} else {
				GameObject.Find("GameManager").GetComponent<GameManager>().playerInfo.xpCurrency += 100;
			}
			
			// The whole parent object is removed, not only this child.
			Destroy(transform.parent.gameObject);
		}
	}
}
