/*
 * Offers five energy for FIVE_ENERGY_COST diamonds. With enough diamonds it opens ConfirmMenu,
 * which does the charge; otherwise it opens the diamond store.
 */
using UnityEngine.UI;

public class BuyEnergyMenu : Menu {
	/// <summary>
	/// ConfirmMenu also reads this value for both the charge and its message, so changing it
	/// changes both.
	/// </summary>
	public const int FIVE_ENERGY_COST = 10;

	public Text titleText;
	public Text fiveEnergyText;
	public Text buyButtonText;
	public Text closeButtonText;

	public void onBuyButtonClick () {
		if (GameState.instance.me.diamond < FIVE_ENERGY_COST) {
			MenuManager.instance.buyDiamondMenu.showMenu ();
		} else {
			MenuManager.instance.confirmMenu.showMenu (ConfirmMenuType.ConfirmPurchaseFiveEnergy);
		}
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("BUY_ENERGY");
		fiveEnergyText.text = string.Format (Language.Get ("FIVE_ENERGY_FOR_DIAMONDS"), FIVE_ENERGY_COST);
		buyButtonText.text = Language.Get ("BUY");
		closeButtonText.text = Language.Get ("CLOSE");
	}
}
