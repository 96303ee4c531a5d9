using System.Collections.Generic;
using System.Linq;
using UnityEngine;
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

	/// <summary>
	/// The coin spin; while the tutorial runs it is the tutorial's free spin.
	/// </summary>
	public void onCoinSpinButtonClick () {
		PlayerData me = GameState.instance.me;
		if (TutorialManager.instance.tutorialActive) {
			spin (false);
		} else if (me.coins < COIN_SPIN_COST) {
			MenuManager.instance.buyCoinMenu.showMenu ();
		} else {
			me.setCoins (me.coins - COIN_SPIN_COST);
			spin (false);
		}
	}

	public void onDiamondSpinButtonClick () {
		PlayerData me = GameState.instance.me;
		if (me.diamond < DIAMOND_SPIN_COST) {
			MenuManager.instance.buyDiamondMenu.showMenu ();
		} else {
			me.setDiamond (me.diamond - DIAMOND_SPIN_COST);
			spin (true);
		}
	}

	/// <summary>
	/// The free spin a watched video gives.
	/// </summary>
	public void doVidAdSpinButton () {
		showMenu ();
		spin (false);
	}

	/// <summary>
	/// Draws a customer, a common one more often (weight 6 - rarity), and shows the result; a
	/// diamond spin can be spun again at the diamond price. While the tutorial runs, its free spin
	/// draws among the customers not yet unlocked, so it brings a new one.
	/// </summary>
	private void spin (bool diamondSpin) {
		List<GachaConfig> configs = GachaCollection.gachaConfigs.Values
			.Where (config => !TutorialManager.instance.tutorialActive || GameState.instance.me.getGachaLevel (config.id) == 0).ToList ();
		int total = 0;
		foreach (GachaConfig config in configs) {
			total += 6 - config.rarity;
		}
		int pick = Random.Range (0, total);
		GachaConfig drawn = null;
		foreach (GachaConfig config in configs) {
			drawn = config;
			pick -= 6 - config.rarity;
			if (pick < 0) {
				break;
			}
		}
		int level = GameState.instance.me.getGachaLevel (drawn.id);
		int levelStatusCheck = level == 0 ? 0 : level >= drawn.maxLevel ? 1 : 2;

		GameState.instance.askedToOverwriteData = false;
		GameState.instance.saveDataToServer (SaveType.Transaction, true);

		GachaResultMenu resultMenu = MenuManager.instance.gachaResultMenu;
		if (diamondSpin) {
			resultMenu.showMenu (drawn.id, true, onUnlockGacha, onDiamondSpinButtonClick, true, levelStatusCheck);
		} else {
			resultMenu.showMenu (drawn.id, true, onUnlockGacha, levelStatusCheck);
		}
	}

	private void onUnlockGacha (string gachaConfigId, bool isByGachaMenu) {
		PlayerData me = GameState.instance.me;
		int level = me.getGachaLevel (gachaConfigId);
		if (level < GachaCollection.gachaConfigs [gachaConfigId].maxLevel) {
			me.setGachaLevel (gachaConfigId, level + 1);
		}
		GameState.instance.saveDataToServer (SaveType.Normal, true);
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
