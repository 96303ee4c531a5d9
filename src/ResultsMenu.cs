using UnityEngine.UI;

/// <summary>
/// The end of a round: the coins it gained, then back to the main screen or another round.
/// </summary>
public class ResultsMenu : Menu {
	public Text titleText;
	public Text coinsGainedText;
	public Text continueButtonText;
	public Text replayButtonText;

	public override void showMenu () {
		updateLocale ();
		base.showMenu ();
	}

	public void onContinueButtonClick () {
		closeMenu ("MenuHideAnimation");
		GameState.instance.gameScene.gamePlaySceneManager.leaveGameScene ();
	}

	public void onReplayButtonClick () {
		MenuManager.instance.playMenu.showMenu ();
	}

	public void backCloseMenu () {
		onContinueButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("RESULTS");
		coinsGainedText.text = string.Format (Language.Get ("COINS_GAINED"), GameUtil.formatInteger (GameState.instance.lastCoinsGained));
		continueButtonText.text = Language.Get ("CONTINUE");
		replayButtonText.text = Language.Get ("REPLAY");
	}
}
