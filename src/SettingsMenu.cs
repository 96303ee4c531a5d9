/*
 * Settings menu: the language button opens the language menu, while close or back plays the hide
 * animation.
 */
using UnityEngine.UI;

public class SettingsMenu : Menu {
	public Text titleText;
	public Text languageButtonText;
	public Text closeButtonText;

	public void onLanguageButtonClick () {
		// Settings is not closed before the language menu opens.
		MenuManager.instance.languageMenu.showMenu ();
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("SETTINGS");
		languageButtonText.text = Language.Get ("LANGUAGE");
		closeButtonText.text = Language.Get ("CLOSE");
	}
}
