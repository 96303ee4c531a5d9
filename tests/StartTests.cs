/*
 * Covers the start screen and the way to the main screen: the language menu on the first launch
 * and the texts it switches, a new player going straight into a game, the loading screen and the
 * data kept across restarts, the language changed from settings, and the Escape key closing menus
 * one at a time before the exit prompt.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstLaunchAsksForTheLanguageAndShowsEveryTextInIt()
	{
		string screen = Start(false);
		Assert.StartsWith("scene: Start | menus: LanguageMenu", screen);
		Assert.Contains("playButtonText: Play", screen);

		screen = Do("tap JPBtn");
		Assert.StartsWith("scene: Start | menus: \n", screen);
		Assert.Contains("playButtonText: プレイ", screen);
		Assert.Contains("dataTransferButtonText: データ引き継ぎ", screen);
		// The play menu's text is already switched, though that menu is not open.
		Assert.Equal("プレイ", MenuManager.instance.playMenu.playButtonText.text);
	}

	[Fact]
	public void ANewPlayerGoesStraightIntoTheGame()
	{
		Start(false);
		Do("tap englishBtn");
		Do("tap playButton");
		Assert.StartsWith("scene: Game", Do("wait 3"));
		// The pause screen shows the starting 1,000 coins and 50 diamonds.
		Assert.Contains("CoinPanel:\n  amountText: 1,000\nDiamondPanel:\n  amountText: 50\n", Do("tap pauseButton"));
	}

	[Fact]
	public void PlayGoesThroughTheLoadingScreenToTheMainScreenAndTheDataIsKept()
	{
		Start(true);
		me.setCoins(4321);
		me.setDiamond(77);
		me.setEnergy(3);
		// Saved before the restart so that the new session reads these values.
		me.save();
		string screen = Start(false);
		Assert.StartsWith("scene: Start | menus: \n", screen);

		screen = Do("tap playButton");
		Assert.Contains("LoadingMenu:\n  tipText: ", screen);
		screen = Do("wait 3");
		Assert.StartsWith("scene: Main | menus: \n", screen);
		Assert.Contains("CoinPanel:\n  amountText: 4,321\n", screen);
		Assert.Contains("DiamondPanel:\n  amountText: 77\n", screen);
		Assert.Contains("EnergyPanel:\n  amountText: 3/5\n", screen);

		// A further restart does not ask for the language and keeps the saved coins.
		Start(false);
		Assert.False(GameState.instance.askForLanguage);
		Assert.Equal(4321, me.coins);
	}

	[Fact]
	public void SettingsChangeTheLanguageOfTheMainScreenAndOfLaterMenus()
	{
		Start(true);
		Do("tap playButton");
		Do("wait 3");
		Do("tap settingsButton");
		Assert.StartsWith("scene: Main | menus: SettingsMenu > LanguageMenu", Do("tap languageButton"));
		string screen = Do("tap ESPBtn");
		Assert.Contains("playButtonText: Jugar", screen);
		Assert.Contains("languageButtonText: Idioma", screen);
		Do("tap closeButton");
		Assert.Contains("shopTitleText: Potenciadores", Do("tap playButton"));
	}

	[Fact]
	public void TheBackKeyClosesTheTopMenuThenAsksToExit()
	{
		Start(true);
		Do("tap playButton");
		Do("wait 3");
		Do("tap settingsButton");
		string screen = Do("tap languageButton");
		Assert.StartsWith("scene: Main | menus: SettingsMenu > LanguageMenu", screen);

		screen = Do("key Escape");
		Assert.StartsWith("scene: Main | menus: SettingsMenu\n", screen);
		// Once the top menu closes, the blocker sits just below the settings menu that is left.
		Assert.Equal(MenuManager.instance.settingsMenu.transform.GetSiblingIndex() - 1, MenuManager.instance.blocker.transform.GetSiblingIndex());
		Assert.StartsWith("scene: Main | menus: \n", Do("key Escape"));
		// Closing the last menu hides the blocker; one more Escape opens the exit prompt.
		Assert.False(MenuManager.instance.blocker.gameObject.activeSelf);

		Assert.StartsWith("scene: Main | menus: PromoConfirmExitMenu", Do("key Escape"));
		Assert.StartsWith("scene: Main | menus: \n", Do("tap cancelButton"));
		Do("key Escape");
		Do("tap downloadButton");
		Assert.Contains(Engine.Printed, line => line.StartsWith("open url: market://"));
		// exitGameButton asks the engine to quit instead of closing a menu.
		Do("tap exitGameButton");
		Assert.True(Engine.QuitRequested);
	}
}
