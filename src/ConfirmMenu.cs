/*
 * One yes/no dialog reused for several actions. showMenu stores the type, updateLocale writes that
 * type's message, and onYesButtonClick carries out the matching action. The two purchases read
 * their prices from BuyCoinMenu and BuyEnergyMenu and change the player's diamonds, coins or
 * energy here. The other types hand off to the main scene or to GameState.
 */
using UnityEngine.UI;

public class ConfirmMenu : Menu {
	public Text titleText;
	public Text messageText;
	public Text yesButtonText;
	public Text noButtonText;

	/// <summary>
	/// Set before each show; both the message and the yes action switch on it.
	/// </summary>
	private ConfirmMenuType type;

	public void showMenu (ConfirmMenuType type) {
		this.type = type;
		updateLocale ();
		showMenu ();
	}

	/// <summary>
	/// Closes at once, so the menu stack is settled before the action opens a video, the blocker
	/// or another menu.
	/// </summary>
	public void onYesButtonClick () {
		closeMenu (null);
		PlayerData me = GameState.instance.me;
		switch (type) {
		case ConfirmMenuType.ConfirmPurchaseCoin:
			// Reads the pack chosen in BuyCoinMenu. For example, Coin125 takes 125 diamonds and
			// adds 15000 coins.
			CoinConfigId id = MenuManager.instance.buyCoinMenu.selectedCoinConfigId;
			// The balance is not checked here; BuyCoinMenu and BuyEnergyMenu check it before they
			// open this dialog.
			me.setDiamond (me.diamond - BuyCoinMenu.getDiamondCost (id));
			me.setCoins (me.coins + BuyCoinMenu.getCoinAmount (id));
			onPurchased ();
			break;
		case ConfirmMenuType.ConfirmPurchaseFiveEnergy:
			me.setDiamond (me.diamond - BuyEnergyMenu.FIVE_ENERGY_COST);
			me.setEnergy (me.energy + 5);
			onPurchased ();
			break;
		case ConfirmMenuType.ConfirmFirstLoginShowVideoAdGetGacha:
			GameState.instance.mainScene.showFirstLoginVideoToGetGacha ();
			break;
		case ConfirmMenuType.ConfirmOverwriteServerData:
			GameState.instance.overwriteServerData ();
			break;
		case ConfirmMenuType.ConfirmOverwriteLocalData:
			GameState.instance.overwriteLocalData ();
			break;
		}
	}

	private void onPurchased () {
		// Only the energy panel is refreshed here.
		MenuManager.instance.energyPanel.updateEnergyAmountDisplay ();
		GameState.instance.askedToOverwriteData = false;
		// Each purchase is saved to the server straight away as a Transaction save.
		GameState.instance.saveDataToServer (SaveType.Transaction, true);
	}

	public void onNoButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onNoButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("CONFIRM");
		yesButtonText.text = Language.Get ("YES");
		noButtonText.text = Language.Get ("NO");
		switch (type) {
		case ConfirmMenuType.ConfirmPurchaseCoin:
			CoinConfigId id = MenuManager.instance.buyCoinMenu.selectedCoinConfigId;
			messageText.text = string.Format (Language.Get ("CONFIRM_PURCHASE_COIN_MSG"), BuyCoinMenu.getDiamondCost (id), GameUtil.formatInteger (BuyCoinMenu.getCoinAmount (id)));
			break;
		case ConfirmMenuType.ConfirmPurchaseFiveEnergy:
			messageText.text = string.Format (Language.Get ("CONFIRM_PURCHASE_FIVE_ENERGY_MSG"), BuyEnergyMenu.FIVE_ENERGY_COST);
			break;
		case ConfirmMenuType.ConfirmFirstLoginShowVideoAdGetGacha:
			messageText.text = Language.Get ("CONFIRM_VIDEO_GACHA_MSG");
			break;
		case ConfirmMenuType.ConfirmOverwriteServerData:
			messageText.text = Language.Get ("CONFIRM_OVERWRITE_SERVER_DATA_MSG");
			break;
		case ConfirmMenuType.ConfirmOverwriteLocalData:
			messageText.text = Language.Get ("CONFIRM_OVERWRITE_LOCAL_DATA_MSG");
			break;
		}
	}
}
