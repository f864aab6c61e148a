/*
 * Buys or equips one corn item: ownership is marked by a CornLevel key in PlayerPrefs, buying
 * costs xpCurrency, and selecting stores CornCurrent and shows only the matching model and equip
 * object on PlayerController.
 */
using UnityEngine;

public class BuyCorn : MonoBehaviour {

	public int ind;
	public int cost;
	public PlayerController plc;
	public GameManager gm;
	public GameObject costObject;
	public GameObject Equip;
	
	public void ButtonCorn(int n){
		if(PlayerPrefs.HasKey("CornLevel"+n.ToString())){
			SelectCorn(n);
		} else {
			BuyNewCorn(n);
		}
	}

	void OnEnable(){
		if(PlayerPrefs.HasKey("CornLevel"+ind.ToString())){
			costObject.SetActive(false);
		} else {
			costObject.SetActive(true);
		}
	}

	public void SelectCorn(int n){
		PlayerPrefs.SetInt("CornCurrent",n);

		foreach (var cor in plc.corns) {
			cor.SetActive(false);
		}

		foreach (var equ in plc.equips) {
			equ.SetActive(false);
		}

		// n is one-based, so corn 1 uses element 0 of both lists.
		plc.corns[n-1].SetActive(true);
		plc.equips[n-1].SetActive(true);
	}

	void BuyNewCorn(int n){
		if(gm.playerInfo.xpCurrency >= cost){
			gm.playerInfo.xpCurrency -= cost;
			costObject.SetActive(false);
			PlayerPrefs.SetInt("CornLevel"+n.ToString(),1);
			SelectCorn(n);
		}
	}
}
