using UnityEngine.UI;

/// <summary>
/// The customer spins. It draws over the resource panels, so it shows its own coin and diamond
/// amounts (MenuManager keeps them up to date).
/// </summary>
public class GachaMenu : Menu {
	public delegate void OnGachaMenuClose ();
	public OnGachaMenuClose onGachaMenuCloseFunc;

	public const int COIN_SPIN_COST = 5000;
	public const int DIAMOND_SPIN_COST = 200;

	public Text titleText;
	public Text coinAmountText;
	public Text diamondAmountText;
	public Text coinSpinButtonText;
	public Text diamondSpinButtonText;
	public Text closeButtonText;

	public override void showMenu () {
		coinAmountText.text = GameUtil.formatInteger (GameState.instance.me.coins);
		diamondAmountText.text = GameUtil.formatInteger (GameState.instance.me.diamond);
		base.showMenu ();
	}

	// The draws themselves come with the gacha part; here only the price checks.
	public void onCoinSpinButtonClick () {
		if (GameState.instance.me.coins < COIN_SPIN_COST) {
			MenuManager.instance.buyCoinMenu.showMenu ();
		}
	}

	public void onDiamondSpinButtonClick () {
		if (GameState.instance.me.diamond < DIAMOND_SPIN_COST) {
			MenuManager.instance.buyDiamondMenu.showMenu ();
		}
	}

	/// <summary>
	/// The free spin a watched video gives.
	/// </summary>
	public void doVidAdSpinButton () {
		showMenu ();
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	protected override void onMenuClosed () {
		base.onMenuClosed ();
		if (onGachaMenuCloseFunc != null) {
			onGachaMenuCloseFunc ();
		}
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("CUSTOMERS");
		coinSpinButtonText.text = string.Format (Language.Get ("SPIN_PRICE"), GameUtil.formatInteger (COIN_SPIN_COST));
		diamondSpinButtonText.text = string.Format (Language.Get ("SPIN_PRICE"), GameUtil.formatInteger (DIAMOND_SPIN_COST));
		closeButtonText.text = Language.Get ("CLOSE");
	}
}
