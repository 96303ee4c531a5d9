/*
 * Checks the social and ad features reached from the main screen: Facebook friends and invites,
 * read from the FB_USER_ID and FB_FRIENDS environment variables; Google Play sign-in and
 * achievements; the calbeviaButton reward menu and its login; a rewarded video with a gacha offer
 * once a day; and where the banner ad shows. blockerUp reports whether the menu blocker is active,
 * and banner gives the last printed banner line, which is the ad's current state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	static string ToTheMainScreen()
	{
		Start(true);
		// Marking the rating question as asked keeps it from covering the menus checked here.
		me.setIsAskRating(1);
		Do("tap playButton");
		return Do("wait 3");
	}

	static bool blockerUp { get { return MenuManager.instance.blocker.gameObject.activeSelf; } }
	/// <summary>
	/// Null when no banner line has been printed yet.
	/// </summary>
	static string banner { get { return Engine.Printed.LastOrDefault(l => l.StartsWith("banner")); } }

	[Fact]
	public void FriendsLogInThroughFacebookAndInvitesAreCounted()
	{
		ToTheMainScreen();
		try {
			// An empty user id makes the friends button fail into ErrorMenu; the id is set back to
			// null before the friend list is given.
			Environment.SetEnvironmentVariable("FB_USER_ID", "");
			Assert.Contains("menus: ErrorMenu", Do("tap friendsButton"));
			Do("tap closeButton");
			Environment.SetEnvironmentVariable("FB_USER_ID", null);
			Environment.SetEnvironmentVariable("FB_FRIENDS", "2001:Ann,2002:Bob");
			string screen = Do("tap friendsButton");
			Assert.Contains("menus: FriendsMenu", screen);
			Assert.Contains("friendsListText: Ann\nBob\n", screen);

			screen = Do("tap inviteButton");
			// Both friends' ids go into the printed invite line, and the invited count out of 100
			// then shows in the friends menu and in the diamond shop.
			Assert.Contains(Engine.Printed, l => l.StartsWith("facebook: invite 2001,2002 | "));
			Assert.Contains("friendsListText: Ann - Invited\nBob - Invited\n", screen);
			Assert.Contains("noOfFriends: 2/100", screen);
			Do("tap closeButton");
			Assert.Contains("inviteFriendsCountText: (2/100)", Do("tap buyDiamondButton"));
		} finally {
			Environment.SetEnvironmentVariable("FB_FRIENDS", null);
			Environment.SetEnvironmentVariable("FB_USER_ID", null);
		}
	}

	[Fact]
	public void GoogleConnectsBehindTheBlockerThenShowsTheAchievements()
	{
		ToTheMainScreen();
		// Tapping through Host.Tap lets the test see the blocker up before the wait 1 lets the
		// connection finish.
		Host.Tap("googleButton");
		Assert.True(blockerUp);
		Do("wait 1");
		Assert.False(blockerUp);
		Assert.True(me.hasLoginToGoogle);
		Do("tap googleButton");
		// One achievements line after connecting and one from the second tap make two.
		Assert.Equal(2, Engine.Printed.Count(l => l == "google play: achievements"));
	}

	[Fact]
	public void CalbeviaRewardLoginBadgeAndRedeem()
	{
		ToTheMainScreen();
		MainScene main = GameState.instance.mainScene;
		// The gnDiamondSprite badge shows before login and is hidden once a token is set.
		Assert.True(main.gnDiamondSprite.gameObject.activeSelf);
		Do("tap calbeviaButton");
		Do("calbevia close");
		me.setAchievement(AchievementConfigId.PeoplePerson, false);
		string screen = Do("tap calbeviaButton");
		Assert.Contains("menus: CalbeviaRewardMenu", screen);
		Assert.Contains("[loginButton]", screen);

		Assert.StartsWith("scene: Main | menus: \n", Do("tap loginButton"));
		Assert.True(Calbevia.Instance.isOpen);
		// The notify count is set only for the login, and the 3 it gives still shows on
		// gnNotifyLabel after closing.
		Environment.SetEnvironmentVariable("CALBEVIA_NOTIFY_COUNT", "3");
		Do("calbevia login");
		Environment.SetEnvironmentVariable("CALBEVIA_NOTIFY_COUNT", null);
		Assert.Equal("token-cb1001", me.calbeviaAccessToken);
		Assert.False(main.gnDiamondSprite.gameObject.activeSelf);
		screen = Do("calbevia close");
		Assert.False(Calbevia.Instance.isOpen);
		Assert.Contains("gnNotifyLabel: 3", screen);

		screen = BackFromAGame();
		Assert.Contains("menus: CalbeviaRewardMenu", screen);
		// After login, the reward menu offers redeem instead of login.
		Assert.DoesNotContain("[loginButton]", screen);
		Do("tap redeemButton");
		Assert.Equal("calbevia: free gcoins", Engine.Printed.Last());
		Assert.True(Calbevia.Instance.isOpen);
	}

	[Fact]
	public void VideoPlaysBehindTheBlockerAndTheGachaOfferComesOnceADay()
	{
		ToTheMainScreen();
		me.setHasAskedToSeeCalbeviaReward(true);
		Host.Tap("playVideoAdButton");
		Assert.True(blockerUp);
		Do("wait 1");
		Assert.False(blockerUp);
		Assert.Contains("video ad shown", Engine.Printed);

		// After a game, a ConfirmMenu offers the video gacha; yes leads through VideoRewardMenu to
		// GachaMenu.
		Assert.Contains("menus: ConfirmMenu", BackFromAGame());
		Assert.Contains("menus: VideoRewardMenu", Do("tap yesButton"));
		Assert.Contains("menus: GachaMenu", Do("tap claimButton"));
		Do("tap closeButton");
		Assert.DoesNotContain("ConfirmMenu", BackFromAGame());

		// A new session on the same day does not make the offer again.
		Start(false);
		Do("tap playButton");
		Do("wait 3");
		Assert.DoesNotContain("ConfirmMenu", BackFromAGame());
	}

	[Fact]
	public void BannerOnlyOnTheMainScreenWithoutGachaOrCalbevia()
	{
		ToTheMainScreen();
		Assert.Equal("banner ad shown", banner);
		Do("tap gachaButton");
		Assert.Equal("banner ad hidden", banner);
		Do("tap closeButton");
		Assert.Equal("banner ad shown", banner);
		Do("tap calbeviaButton");
		Assert.True(blockerUp);
		Assert.Equal("banner ad hidden", banner);
		Do("calbevia close");
		Assert.False(blockerUp);
		Assert.Equal("banner ad shown", banner);
		Do("tap playButton");
		// These taps open the play menu and start the game, where the banner is hidden.
		Do("tap playButton");
		Assert.Equal("banner ad hidden", banner);

		// With ads removed, the banner stays hidden on returning to the main screen.
		me.setHasRemovedAds(true);
		Do("wait 3");
		Do("tap pauseButton");
		Do("tap backToMainButton");
		Do("wait 3");
		Assert.Equal("banner ad hidden", banner);
	}
}
