using UnityEngine;

public class IfYouBuyItIGiveYouMoney : MonoBehaviour {

	public int amount;

	/// <summary>
	/// Adds the bonus to the player's currency and records "money", so it is given once.
	/// </summary>
	public void getMoney () {
		GetComponent<GameManager>().playerInfo.xpCurrency += amount;
		PlayerPrefs.SetInt("money", 1);
	}
}
