/*
 * Lets the player pick one of eight locales by button. init ticks the toggle that matches the
 * saved locale. Each button calls onLanguageSelected, which stores the locale, reinitialises the
 * localization manager, refreshes text through GameState and closes the menu. showMenu records the
 * locale in place at opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageMenu : Menu {
	public Text languageTitle;

	public Toggle englishToggle;
	public Toggle scnToggle;
	public Toggle tcnToggle;
	public Toggle spanishToggle;
	public Toggle jpToggle;
	public Toggle indToggle;
	public Toggle koToggle;
	public Toggle thToggle;

	private LocaleConfigId initialLocale;

	public override void showMenu () {
		base.showMenu ();
		initialLocale = GameState.instance.me.localeConfigId;
	}

	public void backCloseMenu () {
		closeMenu ("MenuHideAnimation");
	}

	public override void init () {
		base.init ();
		// Runs at init, so the toggles reflect the locale at that moment. A locale with no case
		// leaves every toggle off.
		switch (GameState.instance.me.localeConfigId) {
		case LocaleConfigId.English:
			englishToggle.isOn = true;
			break;
		case LocaleConfigId.ChineseSimplified:
			scnToggle.isOn = true;
			break;
		case LocaleConfigId.ChineseTraditional:
			tcnToggle.isOn = true;
			break;
		case LocaleConfigId.Japanese:
			jpToggle.isOn = true;
			break;
		case LocaleConfigId.Spanish:
			spanishToggle.isOn = true;
			break;
		case LocaleConfigId.Indonesian:
			indToggle.isOn = true;
			break;
		case LocaleConfigId.Korean:
			koToggle.isOn = true;
			break;
		case LocaleConfigId.Thai:
			thToggle.isOn = true;
			break;
		}
	}

	public override void updateLocale () {
		base.updateLocale ();
		languageTitle.text = Language.Get ("SELECT_LANGUAGE");
	}

	public void englishBtn () {
		onLanguageSelected (LocaleConfigId.English);
	}

	public void SCNBtn () {
		onLanguageSelected (LocaleConfigId.ChineseSimplified);
	}

	public void TCNBtn () {
		onLanguageSelected (LocaleConfigId.ChineseTraditional);
	}

	public void ESPBtn () {
		onLanguageSelected (LocaleConfigId.Spanish);
	}

	public void JPBtn () {
		onLanguageSelected (LocaleConfigId.Japanese);
	}

	public void INDBtn () {
		onLanguageSelected (LocaleConfigId.Indonesian);
	}

	public void KOBtn () {
		onLanguageSelected (LocaleConfigId.Korean);
	}

	public void THBtn () {
		onLanguageSelected (LocaleConfigId.Thai);
	}

	private void onLanguageSelected (LocaleConfigId localeConfigId) {
		// The locale is saved before LocalizationManager re-inits, and GameState refreshes text
		// only after that, so refreshed text is built from the reloaded setup.
		GameState.instance.me.setLocale (localeConfigId);
		LocalizationManager.instance.init ();
		GameState.instance.updateLocale ();
		// Closes with the hide animation after the refresh, so the menu already shows the new
		// language while it animates out.
		closeMenu ("MenuHideAnimation");
	}
}
