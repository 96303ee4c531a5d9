/*
 * Shows the update prompt in one of two modes chosen by showMenu. In the optional mode, the update
 * button, the close button and the back key all close it. In the required mode, none of them do,
 * and the close button is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks to update the game from the store. A required update cannot be dismissed.
/// </summary>
public class AskUpdateMenu : Menu {
	public Text titleText;
	public Text messageText;
	public Text updateButtonText;
	public Text closeButtonText;
	public GameObject closeButton;

	/// <summary>
	/// Set on each showMenu call; every AskUpdateEnum value other than RequiredUpdateGame counts as
	/// optional.
	/// </summary>
	private bool isRequired;

	public void showMenu (AskUpdateEnum askUpdateEnum) {
		isRequired = askUpdateEnum == AskUpdateEnum.RequiredUpdateGame;
		closeButton.SetActive (!isRequired);
		// Must run after isRequired is set, because the message text depends on it.
		updateLocale ();
		showMenu ();
	}

	public void onUpdateButtonClick () {
		Application.OpenURL ("market://details?id=com.example.game");
		if (!isRequired) {
			closeMenu ("MenuHideAnimation");
		}
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		if (!isRequired) {
			onCloseButtonClick ();
		}
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("UPDATE_AVAILABLE");
		messageText.text = Language.Get (isRequired ? "REQUIRED_UPDATE_MSG" : "OPTIONAL_UPDATE_MSG");
		updateButtonText.text = Language.Get ("UPDATE");
		closeButtonText.text = Language.Get ("LATER");
	}
}
