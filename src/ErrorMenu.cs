using UnityEngine.UI;

public class ErrorMenu : Menu {
	public Text titleText;
	public Text messageText;
	public Text closeButtonText;

	private ErrorMsgType type;
	private string message;

	/// <summary>
	/// The message defaults to empty, which leaves only the general error text.
	/// </summary>
	public void showMenu (ErrorMsgType type, string message = "") {
		this.type = type;
		this.message = message;
		updateLocale ();
		showMenu ();
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("ERROR");
		closeButtonText.text = Language.Get ("CLOSE");
		string key;
		switch (type) {
		case ErrorMsgType.ConnectionTimeout:
			key = "CONNECTION_TIMEOUT_MSG";
			break;
		case ErrorMsgType.FacebookError:
			key = "FACEBOOK_ERROR_MSG";
			break;
		case ErrorMsgType.CalbeviaUserNotFound:
			key = "CALBEVIA_USER_NOT_FOUND_MSG";
			break;
		case ErrorMsgType.RankingEndedConnect:
			key = "RANKING_ENDED_CONNECT_MSG";
			break;
		// Any type not listed falls back to the general server error text.
		default:
			key = "SERVER_ERROR_MSG";
			break;
		}
		messageText.text = Language.Get (key);
		// the server's own message follows the general one
		if (!string.IsNullOrEmpty (message)) {
			messageText.text += "\n" + message;
		}
	}
}
