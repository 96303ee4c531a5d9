/*
 * An exit confirmation whose title follows the language and which the back key closes.
 */
using UnityEngine.UI;

public class ConfirmExitMenu : Menu {
	public Text titleText;

	public void backCloseMenu () {
		closeMenu ("MenuHideAnimation");
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("EXIT_GAME");
	}
}
