using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenusStackAndTheBackKeyClosesTheTopOne()
	{
		Start(true);
		MenuManager.instance.settingsMenu.showMenu();
		string screen = Do("tap languageButton");
		Assert.StartsWith("scene: Start | menus: SettingsMenu > LanguageMenu", screen);
		Assert.True(MenuManager.instance.languageMenu.transform.GetSiblingIndex() > MenuManager.instance.blocker.transform.GetSiblingIndex());

		screen = Do("key Escape");
		Assert.StartsWith("scene: Start | menus: SettingsMenu\n", screen);
		Assert.Equal(MenuManager.instance.settingsMenu.transform.GetSiblingIndex() - 1, MenuManager.instance.blocker.transform.GetSiblingIndex());

		screen = Do("key Escape");
		Assert.StartsWith("scene: Start | menus: \n", screen);
		Assert.False(MenuManager.instance.blocker.gameObject.activeSelf);
	}

	[Fact]
	public void TheLanguageChosenChangesEveryText()
	{
		string screen = Start(false);
		Assert.Contains("LanguageMenu", screen);
		screen = Do("tap JPBtn");
		Assert.Equal(LocaleConfigId.Japanese, me.localeConfigId);
		Assert.Equal("プレイ", MenuManager.instance.playMenu.playButtonText.text);
		Assert.Contains("playButtonText: プレイ", screen);
		Assert.DoesNotContain("LanguageMenu", screen);
	}
}
