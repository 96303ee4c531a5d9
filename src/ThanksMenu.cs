using UnityEngine.UI;

public class ThanksMenu : Menu {
	public Text titleText;
	public Text messageText;
	public Text okButtonText;

	private ThanksEnum type;
	private int amount;

	/// <summary>
	/// The diamonds are already given by the caller (setDiamond shows the new amount).
	/// </summary>
	public void showMenu (ThanksEnum type, int amount) {
		this.type = type;
		this.amount = amount;
		updateLocale ();
		showMenu ();
	}

	/// <summary>
	/// Clears the thanks flag the rating and feedback menus set, so it shows once.
	/// </summary>
	public void onOkButtonClick () {
		GameState.instance.me.setShowRewardMsgForRating (0);
		GameState.instance.saveDataToServer ();
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onOkButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("THANK_YOU");
		okButtonText.text = Language.Get ("OK");
		string key = "THANKS_RECEIVE_DIAMONDS_MSG";
		if (type == ThanksEnum.GiveRatingDiamonds) {
			key = "THANKS_RATING_MSG";
		} else if (type == ThanksEnum.GiveFeedbackDiamonds) {
			key = "THANKS_FEEDBACK_MSG";
		}
		messageText.text = string.Format (Language.Get (key), GameUtil.formatInteger (amount));
	}
}
