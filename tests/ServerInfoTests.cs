/*
 * Sets GameServer fields before reaching the main screen and checks what the game shows from them:
 * the update prompt over the settings menu, the announcement on arrival, and the exit prompt's
 * download link and banner texture. ToTheMainScreen starts a new session each time, so the second
 * half of the version test sees the changed field.
 */
using UnityEngine;
using Xunit;

/// <summary>What the server's operator sets: the version, the announcements, the exit banner.</summary>
public class ServerInfoTests : GameTest
{
	static string ToTheMainScreen()
	{
		Start(true);
		Do("tap playButton");
		return Do("wait 3");
	}

	[Fact]
	public void ANewerVersionIsAskedOnceAndARequiredOneCannotBeDismissed()
	{
		GameServer.version = "1.60";
		GameServer.versionRequired = true;
		ToTheMainScreen();
		string screen = Do("tap settingsButton");
		Assert.Contains("menus: SettingsMenu > AskUpdateMenu", screen);
		Assert.Contains("messageText: A new version is required to keep playing. Please update the game.", screen);
		// Only the text from AskUpdateMenu onward is searched, so a closeButton in the settings
		// menu beneath it does not count.
		Assert.DoesNotContain("[closeButton]", screen.Substring(screen.IndexOf("AskUpdateMenu:")));
		Do("tap updateButton");
		Assert.Contains("open url: market://details?id=com.example.game", Engine.Printed);
		// Escape leaves a required update prompt open.
		Assert.Contains("menus: SettingsMenu > AskUpdateMenu", Do("key Escape"));

		GameServer.versionRequired = false;
		ToTheMainScreen();
		Assert.Contains("menus: SettingsMenu > AskUpdateMenu", Do("tap settingsButton"));
		Assert.StartsWith("scene: Main | menus: SettingsMenu\n", Do("key Escape"));
		Do("tap closeButton");
		// Once dismissed, the optional prompt does not come back on the next opening of the
		// settings menu.
		Assert.StartsWith("scene: Main | menus: SettingsMenu\n", Do("tap settingsButton"));
	}

	[Fact]
	public void AnAnnouncementShowsOnceASession()
	{
		GameServer.announcements.Add(new[] { "Big sale", "Half price today" });
		string screen = ToTheMainScreen();
		Assert.Contains("menus: AnnouncementMenu", screen);
		Assert.Contains("titleText: Big sale\n  messageText: Half price today", screen);
		Do("tap closeButton");
		Assert.DoesNotContain("AnnouncementMenu", BackFromAGame());
	}

	[Fact]
	public void TheExitPromptsDownloadOpensTheBannersLinkOnceItsImageHasLoaded()
	{
		GameServer.exitBannerLink = "https://promo.example/next";
		ToTheMainScreen();
		Do("key Escape");
		Do("tap downloadButton");
		Assert.Contains("open url: https://promo.example/next", Engine.Printed);
		PromoConfirmExitMenu menu = MenuManager.instance.promoConfirmExitMenu;
		// The banner texture is stored under the server URL with api/ replaced by banner.png, and
		// the menu must show that same loaded object.
		Assert.Same(GameState.instance.textures[ServerUrl.Replace("api/", "banner.png")], menu.texture.texture);
	}
}
