/*
 * Offers the purchase that removes ads. Buying starts the store purchase of the RemoveAds item and
 * closes the menu; declining or backing out only closes it.
 */
using UnityEngine.UI;

public class RemoveAdsMenu : Menu {
	public Text titleText;
	public Text descriptionText;
	public Text buyButtonText;
	public Text closeButtonText;

	/// <summary>
	/// Offered once: showing it records that it was shown.
	/// </summary>
	public override void showMenu () {
		base.showMenu ();
		// The shown flag is saved to the server at once, not left for a later save.
		GameState.instance.me.setHasShownRemoveAdsMenu (true);
		GameState.instance.saveDataToServer ();
	}

	public void onBuyButtonClick () {
		IAPManager.instance.purchase (IAPCollection.iapConfigs [IAPConfigId.RemoveAds].itemId);
		// The menu closes right after the purchase call, without checking its outcome.
		closeMenu ("MenuHideAnimation");
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("REMOVE_ADS");
		descriptionText.text = Language.Get ("REMOVE_ADS_DESC");
		buyButtonText.text = Language.Get ("BUY");
		closeButtonText.text = Language.Get ("NO_THANKS");
	}
}
