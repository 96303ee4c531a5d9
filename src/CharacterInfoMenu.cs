/*
 * Shows one customer's name, life, points and ability. showMenu stores the config and the life so
 * that updateLocale can rebuild every text on a language change.
 */
using UnityEngine.UI;

/// <summary>
/// A seated customer's details: name, life, points and ability.
/// </summary>
public class CharacterInfoMenu : Menu {
	public Text nameText;
	public Text lifeText;
	public Text pointsText;
	public Text abilityText;
	public Text closeButtonText;
	public Button closeButton;

	/// <summary>
	/// Null until the first showMenu call; until then, updateLocale sets only the close label.
	/// </summary>
	private GachaConfig config;
	private int life;

	public void showMenu (GachaConfig config, int life) {
		this.config = config;
		this.life = life;
		updateLocale ();
		// the tutorial's details page turns it off while it explains them
		closeButton.interactable = true;
		showMenu ();
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		closeButtonText.text = Language.Get ("CLOSE");
		if (config == null) {
			return;
		}
		nameText.text = config.name;
		lifeText.text = string.Format (Language.Get ("CHARACTER_LIFE"), life);
		pointsText.text = string.Format (Language.Get ("CHARACTER_POINTS"), GameUtil.formatInteger (config.pointValue));
		string ability = Language.Get ("NO_ABILITY");
		// A customer whose ability id has no entry in AbilityCollection shows the localized
		// no-ability text.
		if (AbilityCollection.abilityConfigs.ContainsKey (config.abilityConfigId)) {
			ability = AbilityCollection.abilityConfigs [config.abilityConfigId].name;
		}
		abilityText.text = string.Format (Language.Get ("CHARACTER_ABILITY"), ability);
	}
}
