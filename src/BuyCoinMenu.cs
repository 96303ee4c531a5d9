/*
 * Lets the player pick a coin pack. If the player can afford it, the pack is stored in
 * selectedCoinConfigId and ConfirmMenu opens; ConfirmMenu later charges the diamonds and adds the
 * coins. If the pack costs too much, the diamond store opens instead.
 */
using UnityEngine.UI;

/// <summary>
/// Coin packs paid with diamonds: a pack costs as many diamonds as its CoinConfigId says.
/// </summary>
public class BuyCoinMenu : Menu {
	public Text titleText;
	public Text coin50Text;
	public Text coin125Text;
	public Text coin250Text;
	public Text closeButtonText;

	/// <summary>
	/// The pack ConfirmMenu's ConfirmPurchaseCoin pays for.
	/// </summary>
	public CoinConfigId selectedCoinConfigId = CoinConfigId.Empty;

	/// <summary>
	/// Any id other than Coin50 or Coin125, Empty included, is priced as the 250-diamond pack.
	/// </summary>
	public static int getDiamondCost (CoinConfigId id) {
		return id == CoinConfigId.Coin50 ? 50 : id == CoinConfigId.Coin125 ? 125 : 250;
	}

	/// <summary>
	/// Uses the same fallback: Coin50 gives 5000 coins, Coin125 gives 15000, and any other id gives
	/// 35000.
	/// </summary>
	public static int getCoinAmount (CoinConfigId id) {
		return id == CoinConfigId.Coin50 ? 5000 : id == CoinConfigId.Coin125 ? 15000 : 35000;
	}

	public void onCoin50ButtonClick () {
		selectPack (CoinConfigId.Coin50);
	}

	public void onCoin125ButtonClick () {
		selectPack (CoinConfigId.Coin125);
	}

	public void onCoin250ButtonClick () {
		selectPack (CoinConfigId.Coin250);
	}

	private void selectPack (CoinConfigId id) {
		// For example, with 120 diamonds, Coin125 (cost 125) fails and opens the diamond store,
		// while Coin50 (cost 50) passes.
		if (GameState.instance.me.diamond < getDiamondCost (id)) {
			MenuManager.instance.buyDiamondMenu.showMenu ();
			return;
		}
		// Must be set before the confirm menu opens, because ConfirmMenu's updateLocale reads this
		// field to build its message.
		selectedCoinConfigId = id;
		MenuManager.instance.confirmMenu.showMenu (ConfirmMenuType.ConfirmPurchaseCoin);
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("BUY_COINS");
		coin50Text.text = packText (CoinConfigId.Coin50);
		coin125Text.text = packText (CoinConfigId.Coin125);
		coin250Text.text = packText (CoinConfigId.Coin250);
		closeButtonText.text = Language.Get ("CLOSE");
	}

	private string packText (CoinConfigId id) {
		return string.Format (Language.Get ("COINS_FOR_DIAMONDS"), GameUtil.formatInteger (getCoinAmount (id)), getDiamondCost (id));
	}
}
