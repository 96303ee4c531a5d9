/*
 * Writes the player's current diamond count, formatted by GameUtil, into this panel's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondPanel : MonoBehaviour {
	public Text amountText;

	public void updateDiamondAmountDisplay () {
		amountText.text = GameUtil.formatInteger (GameState.instance.me.diamond);
	}
}
