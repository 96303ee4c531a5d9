/*
 * A pause overlay that freezes game time and sets the game manager's pause flag while it is open,
 * and restores both when it closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : Menu 
{
	public Text pauseText;
	public Text continueButtonText;
	public Text backToMainButtonText;
	public Text restartButtonText;
	public Text settingsButtonText;

	public override void showMenu()
	{
		base.showMenu();
		// A timeScale of 0 stops time-scaled updates, so showMenu and closeMenu must stay paired
		// or the game stays frozen.
		Time.timeScale = 0f;
		JSFUtils.gm.isPauseGame = true;
	}
	
	public override void closeMenu(string animationName)
	{
		base.closeMenu(animationName);
		Time.timeScale = 1f;
		JSFUtils.gm.isPauseGame = false;
	}
	
	public void onContinueClick()
	{
		// The screen is kept awake again once play resumes.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		closeMenu("MenuHideAnimation");
	}
	
	public void onRestartClick()
	{
		MenuManager.instance.playMenu.showMenu();
	}
	
	public void onSettingsClick()
	{
		MenuManager.instance.settingsMenu.showMenu();
	}

	public void backCloseMenu()
	{
		onContinueClick();
	}
	
	public void onBackToMainClick()
	{
		// Leaving the scene does not go through closeMenu, so time is resumed here directly.
		Time.timeScale = 1f;
		AudioManager.Instance.PlayBgm("kirakira", 1f, true);
		GameState.instance.gameScene.gamePlaySceneManager.leaveGameScene();
	}
	
	public override void updateLocale()
	{
		pauseText.text = Language.Get("PAUSE");
		backToMainButtonText.text = Language.Get("BACKTOMAIN");
		continueButtonText.text = Language.Get("CONTINUE");
		restartButtonText.text = Language.Get("RESTART");
		settingsButtonText.text = Language.Get("SETTINGS");
	}
}
