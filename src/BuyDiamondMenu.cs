/*
 * Shows the diamond packs and the remove-ads pack. Each button passes its pack's item id from
 * IAPCollection to IAPManager, and the amounts shown come from the same configs. The remove-ads
 * button is disabled once the player has removed ads; this is refreshed on every show and every
 * locale change. The friends button only calls a delegate that another object assigns.
 */
using UnityEngine.UI;

/// <summary>
/// The store's diamond packs and the remove-ads pack, bought through IAPManager.
/// </summary>
public class BuyDiamondMenu : Menu {
	/// <summary>
	/// The opener assigns this callback; while it is null, the friends button does nothing.
	/// </summary>
	public delegate void DoFriendsButtonClick ();
	public DoFriendsButtonClick doFriendsButtonClickFunc;

	public Text titleText;
	public Text diamond100Text;
	public Text diamond550Text;
	public Text diamond1200Text;
	public Text diamond2500Text;
	public Text diamond6500Text;
	public Text removeAdsText;
	public Button removeAdsButton;
	public Text friendsButtonText;
	public Text inviteFriendsCountText;
	public Text closeButtonText;

	/// <summary>
	/// Refreshes the remove-ads text and button before showing, because that state may have changed
	/// since the last locale update.
	/// </summary>
	public override void showMenu () {
		updateAdsText ();
		base.showMenu ();
	}

	public void updateAdsText () {
		bool removed = GameState.instance.me.hasRemovedAds;
		removeAdsText.text = Language.Get (removed ? "ADS_REMOVED" : "REMOVE_ADS");
		removeAdsButton.interactable = !removed;
	}

	public void onDiamond100ButtonClick () {
		purchase (IAPConfigId.Diamond100);
	}

	public void onDiamond550ButtonClick () {
		purchase (IAPConfigId.Diamond550);
	}

	public void onDiamond1200ButtonClick () {
		purchase (IAPConfigId.Diamond1200);
	}

	public void onDiamond2500ButtonClick () {
		purchase (IAPConfigId.Diamond2500);
	}

	public void onDiamond6500ButtonClick () {
		purchase (IAPConfigId.Diamond6500);
	}

	public void onRemoveAdsButtonClick () {
		purchase (IAPConfigId.RemoveAds);
	}

	private void purchase (IAPConfigId id) {
		// Only starts the store purchase through IAPManager; this menu changes no player data
		// itself.
		IAPManager.instance.purchase (IAPCollection.iapConfigs [id].itemId);
	}

	public void onFriendsButtonClick () {
		if (doFriendsButtonClickFunc != null) {
			doFriendsButtonClickFunc ();
		}
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("BUY_DIAMONDS");
		diamond100Text.text = packText (IAPConfigId.Diamond100);
		diamond550Text.text = packText (IAPConfigId.Diamond550);
		diamond1200Text.text = packText (IAPConfigId.Diamond1200);
		diamond2500Text.text = packText (IAPConfigId.Diamond2500);
		diamond6500Text.text = packText (IAPConfigId.Diamond6500);
		friendsButtonText.text = Language.Get ("INVITE_FRIENDS");
		closeButtonText.text = Language.Get ("CLOSE");
		updateAdsText ();
	}

	private string packText (IAPConfigId id) {
		// For example, a diamondValue of 1200 produces the formatted number, a space, and then the
		// localized word for diamonds.
		return GameUtil.formatInteger (IAPCollection.iapConfigs [id].diamondValue) + " " + Language.Get ("DIAMONDS");
	}
}
