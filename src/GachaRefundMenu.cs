using UnityEngine.UI;

/// <summary>
/// Opened by GachaResultMenu when a diamond spin gave a customer already at its maximum level:
/// the spin's diamonds come back.
/// </summary>
public class GachaRefundMenu : Menu {
	public const int REFUND_DIAMONDS = GachaMenu.DIAMOND_SPIN_COST;

	public Text titleText;
	public Text messageText;
	public Text okButtonText;

	public void onOkButtonClick () {
		GameState.instance.me.setDiamond (GameState.instance.me.diamond + REFUND_DIAMONDS);
		MenuManager.instance.gachaResultMenu.updateDiamondAndCoinPanels ();
		GameState.instance.askedToOverwriteData = false;
		GameState.instance.saveDataToServer (SaveType.Transaction, true);
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onOkButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("REFUND");
		messageText.text = string.Format (Language.Get ("GACHA_REFUND_MSG"), GameUtil.formatInteger (REFUND_DIAMONDS));
		okButtonText.text = Language.Get ("OK");
	}
}
