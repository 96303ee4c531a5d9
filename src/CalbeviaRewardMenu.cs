/*
 * Shows a reward prompt whose buttons depend on whether the player holds a Calbevia access token.
 * With a token only redeem is offered; without one, login and close are offered. A caller passes
 * an achievement id to describe a coin or gacha milestone reward, or AchievementConfigId.Empty for
 * the install reward. Login and redeem both go through showCalbeviaUIFunc, which the owner
 * assigns; redeem then also opens the free gcoin display.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalbeviaRewardMenu : Menu {
	public delegate void ShowCalbeviaUI ();

	/// <summary>
	/// Called by both the login and redeem clicks; when it is unassigned, login does nothing and
	/// redeem only opens the gcoin display.
	/// </summary>
	public ShowCalbeviaUI showCalbeviaUIFunc;

	public Text titleText;
	public Text descriptionText;
	public GameObject loginButton;
	public GameObject closeButton;
	public GameObject redeemButton;
	public GameObject continueButton;

	public Text loginButtonText;
	public Text closeButtonText;
	public Text redeemButtonText;
	public Text continueButtonText;

	public void showMenu (AchievementConfigId achievementConfigId) {
		if (achievementConfigId != AchievementConfigId.Empty) {
			if (AchievementCollection.achievementConfigs.ContainsKey (achievementConfigId)) {
				AchievementConfig config = AchievementCollection.achievementConfigs [achievementConfigId];

				// Only COIN and GACHA keys set the title; any other key leaves the title text from
				// the previous showing.
				switch (config.requireKey) {
                case AchievementRequireKey.COIN:
						// The coin threshold goes through GameUtil.formatInteger, while the gacha
						// title below inserts the raw count.
						titleText.text = string.Format (Language.Get ("SAVE_UP_COINS"), GameUtil.formatInteger(config.requireValue));
					break;
                case AchievementRequireKey.GACHA:
						titleText.text = string.Format (Language.Get ("UNLOCKED_CUSTOMER_COUNT"), config.requireValue);
					break;
				}

				// A non-null token counts as logged in, so only the redeem button stays visible.
				if (GameState.instance.me.calbeviaAccessToken != null) {
					loginButton.SetActive (false);
					closeButton.SetActive (false);
					redeemButton.SetActive (true);
					continueButton.SetActive (false);
					descriptionText.text = string.Format (Language.Get ("ACHIEVEMENT_REDEEM_GCOIN_MSG"), GameUtil.formatInteger(config.gcoinAmount));
				} else {
					redeemButton.SetActive (false);
					continueButton.SetActive (false);
					loginButton.SetActive (true);
					closeButton.SetActive (true);
					// The install-reward branch writes CLOSE into this same label, so its text
					// depends on which branch ran last.
					closeButtonText.text = Language.Get("NO_THANKS");
					descriptionText.text = string.Format (Language.Get ("ACHIEVEMENT_LOGIN_REDEEM_GCOIN_MSG"), GameUtil.formatInteger(config.gcoinAmount));
				}
			}else {
				// An id missing from achievementConfigs keeps the previous title and description
				// and offers only continue; the redeem button is not touched here.
				continueButton.SetActive (true);
				loginButton.SetActive (false);
				closeButton.SetActive (false);
			}
		} else {
			titleText.text = Language.Get ("INSTALL_REWARD");
			descriptionText.text = Language.Get ("CALBEVIA_REWARD_DESC");
			continueButton.gameObject.SetActive (false);
			if (GameState.instance.me.calbeviaAccessToken != null) {
				loginButton.gameObject.SetActive (false);
				redeemButton.gameObject.SetActive (true);
				closeButton.gameObject.SetActive (false);
			} else {
				loginButton.gameObject.SetActive (true);
				redeemButton.gameObject.SetActive (false);
				closeButton.gameObject.SetActive (true);
				closeButtonText.text = Language.Get("CLOSE");
			}
		}

		// The base showMenu runs last, so the menu becomes active with its buttons and texts
		// already set.
		showMenu ();
	}

	public void onCloseButtonClick () {
		this.closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public void onLoginClick () {
		if (showCalbeviaUIFunc != null) {
			showCalbeviaUIFunc ();
		}
	}

	public void onRedeemClick () {
		if (showCalbeviaUIFunc != null) {
			showCalbeviaUIFunc ();
		}
		// Runs whether or not showCalbeviaUIFunc was assigned.
		Calbevia.Instance.pnlMain.DisplayFreeGcoins ();
	}

	public override void updateLocale () {
		loginButtonText.text = Language.Get("LOGIN");
		closeButtonText.text = Language.Get("NO_THANKS");
		continueButtonText.text = Language.Get ("CLOSE");
		redeemButtonText.text = Language.Get ("REDEEM");
	}
}
