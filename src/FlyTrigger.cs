/*
 * Shows btnGRND when a Ground trigger is entered while the player is not grounded, and hides it on
 * leaving Ground.
 */
using UnityEngine;

public class FlyTrigger : MonoBehaviour {

	public GameObject btnGRND;
    private PlayerType playerType;

    void OnTriggerEnter(Collider col){
		if(col.CompareTag ("Ground")) {
			if(!PlayerController.Instance.isGround){btnGRND.SetActive(true);}
			if(PlayerController.Instance.isGround){btnGRND.SetActive(false);}
		}
	}

	void OnTriggerExit(Collider col){
		if(col.CompareTag ("Ground")) {
			btnGRND.SetActive(false);
		}
	}
}
