/*
 * Displays the player's formatted coin count each time its update method is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinPanel : MonoBehaviour {
	public Text amountText;

	public void updateCoinsAmountDisplay () {
		amountText.text = GameUtil.formatInteger (GameState.instance.me.coins);
	}
}
