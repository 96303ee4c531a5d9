/*
 * Tells the player their ranking place fell or rose. showMenu stores the type and clears both
 * RankingManager flags, so the change is told once, then fills the texts and opens the menu.
 */
using UnityEngine.UI;

public class RankingNotificationMenu : Menu {
	public Text titleText;
	public Text messageText;
	public Text okButtonText;

	private RankingNotificationType type;

	/// <summary>
	/// The change is told once: RankingManager's flags are cleared.
	/// </summary>
	public void showMenu (RankingNotificationType type) {
		this.type = type;
		RankingManager.instance.isRankingDropped = false;
		RankingManager.instance.isRankingIncreased = false;
		// The texts are filled after the type is set, so the message matches it.
		updateLocale ();
		showMenu ();
	}

	public void onOkButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onOkButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("SUSHI_RANKING");
		// Any type other than RankingDropped shows the increased message.
		messageText.text = Language.Get (type == RankingNotificationType.RankingDropped ? "RANKING_DROPPED_MSG" : "RANKING_INCREASED_MSG");
		okButtonText.text = Language.Get ("OK");
	}
}
