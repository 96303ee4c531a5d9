/*
 * Drives the gacha screens through Host commands, then checks the printed screen text, the saved
 * PlayerData and Engine.Printed. Each test reaches the main screen through ToMainScreen, which
 * sets every config's gacha level first. It then gives coins or diamonds to the live player and
 * taps through spins, accepts, refunds and shares. Drawn reads the spin's result back from the
 * result image's sprite, so assertions can use its rarity, id or name without fixing the draw in
 * advance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaTests : GameTest
{
	/// <summary>
	/// This is the last printed line starting with "banner", so it gives the most recent banner
	/// state, or null if none was printed yet.
	/// </summary>
	static string banner { get { return Engine.Printed.LastOrDefault(l => l.StartsWith("banner")); } }

	static void ToMainScreen(int level)
	{
		Start(true);
		me.setHasAskedToSeeCalbeviaReward(true);
		me.setIsAskRating(1);
		// A level of 0 makes every draw new, and a level of 5 makes every draw maxed, which the
		// refund test relies on.
		foreach (string id in GachaCollection.gachaConfigs.Keys)
			me.setGachaLevel(id, level);
		Do("tap playButton");
		Do("wait 3");
	}

	static GachaConfig Drawn()
	{
		string sprite = MenuManager.instance.gachaResultMenu.gachaResultBodyImage.sprite.name;
		// Single throws if no config, or more than one, has the sprite's name as textureFileName,
		// so an ambiguous result fails the test instead of picking one.
		return GachaCollection.gachaConfigs.Values.Single(c => c.textureFileName == sprite);
	}

	[Fact]
	public void CoinSpinShowsANewCustomerWithItsEffectsAndAcceptRaisesItsLevel()
	{
		ToMainScreen(0);
		// A coin spin costs 5,000, so 6000 - 5000 leaves the 1,000 shown and saved, which is too
		// few for a second coin spin.
		me.setCoins(6000);
		Do("tap gachaButton");
		Assert.Equal("banner ad hidden", banner);
		string screen = Do("tap coinSpinButton");
		GachaConfig drawn = Drawn();
		Assert.Contains("menus: GachaMenu > GachaResultMenu\n", screen);
		Assert.Contains("coinAmountText: 1,000\n", screen);
		Assert.Matches("StarGameObject: \\*{" + drawn.rarity + "}\n", screen);
		Assert.Contains("newText: New\n", screen);
		Assert.DoesNotContain("Level Up", screen);
		// Rays must appear exactly when the drawn rarity is 3 or more.
		Assert.Equal(drawn.rarity >= 3, screen.Contains("rayEffect: (rays)"));
		Assert.Contains("Confetti(Clone): (confetti)", screen);
		Assert.Contains("[ReSpinButton] (off)\n    Text: 5,000\n    Image: (picture coinImage)\n  [shareButton]\n", screen);

		screen = Do("tap acceptButton");
		Assert.Contains("menus: GachaMenu\n", screen);
		Assert.Equal(1, PlayerData.load().getGachaLevel(drawn.id));
		Assert.Equal(1000, PlayerData.load().coins);
		// With 1,000 coins left, a coin spin opens the coin shop instead of spinning.
		Assert.Contains("menus: GachaMenu > BuyCoinMenu\n", Do("tap coinSpinButton"));
		Do("tap closeButton");
		Assert.Contains("menus: GachaMenu > BuyDiamondMenu\n", Do("tap diamondSpinButton"));
		Do("tap closeButton");
		// The first two closes left the two shops; this third close leaves the gacha menu, and
		// only then is the banner shown again.
		Do("tap closeButton");
		Assert.Equal("banner ad shown", banner);
	}

	[Fact]
	public void MaxedDiamondSpinIsRefundedSharedAndSpunAgain()
	{
		ToMainScreen(5);
		// A diamond spin costs 200, so 400 - 200 shows 200, and OK on the refund menu brings it
		// back to 400, which is also saved.
		me.setDiamond(400);
		Do("tap gachaButton");
		string screen = Do("tap diamondSpinButton");
		Assert.Contains("menus: GachaMenu > GachaResultMenu > GachaRefundMenu\n", screen);
		Assert.Contains("isMaxedGO: MAX\n", screen);
		Assert.Contains("diamondAmountText: 200\n", screen);
		screen = Do("tap okButton");
		Assert.Contains("diamondAmountText: 400\n", screen);
		Assert.Contains("[ReSpinButton]\n    Text: 200\n", screen);
		Assert.Equal(400, PlayerData.load().diamond);

		GachaConfig maxed = Drawn();
		Do("tap shareButton");
		Assert.Contains("share: Share | " + maxed.name, Engine.Printed);

		// The maxed config stays at 5 while every other config drops to 1, so the respin draws a
		// config that levels from 1 to 2.
		foreach (string id in GachaCollection.gachaConfigs.Keys)
			me.setGachaLevel(id, id == maxed.id ? 5 : 1);
		// accepting first reaches the achievements: the reward offer waits under the new result
		screen = Do("tap ReSpinButton");
		Assert.Contains("menus: GachaMenu > CalbeviaRewardMenu > GachaResultMenu\n", screen);
		Assert.Contains("upLevelText: Level Up!\n", screen);
		Assert.Equal(200, me.diamond);
		GachaConfig drawn = Drawn();
		Do("tap acceptButton");
		Assert.Equal(2, PlayerData.load().getGachaLevel(drawn.id));
		Assert.Equal(5, PlayerData.load().getGachaLevel(maxed.id));
	}

	[Fact]
	public void UnlockingFiveCustomersReachesTheGachaAchievements()
	{
		ToMainScreen(0);
		foreach (string id in new[] { "G01", "G02", "G03", "G04", "G05" })
			me.setGachaLevel(id, 1);
		// 5000 coins pay for exactly one coin spin.
		me.setCoins(5000);
		Do("tap googleButton");
		Do("tap gachaButton");
		Do("tap coinSpinButton");
		string screen = Do("tap acceptButton");
		Assert.Contains("google play: achievement unlocked " + AchievementCollection.achievementConfigs[AchievementConfigId.GooglePeoplePerson].achievementKey, Engine.Printed);
		Assert.Contains("menus: GachaMenu > CalbeviaRewardMenu\n", screen);
		Assert.Contains("titleText: Unlock 5 customers\n", screen);
		Assert.True(PlayerData.load().hasAchievement(AchievementConfigId.PeoplePerson));
	}

	[Fact]
	public void TheVideoRewardAndTheTutorialSpinForFree()
	{
		ToMainScreen(0);
		Do("tap playVideoAdButton");
		Do("wait 1");
		Assert.Contains("menus: ConfirmMenu", BackFromAGame());
		Do("tap yesButton");
		string screen = Do("tap claimButton");
		Assert.Contains("menus: GachaMenu > GachaResultMenu\n", screen);
		Assert.Contains("newText: New\n", screen);
		Do("tap acceptButton");

		// With the tutorial flag on, a coin spin works at 0 coins and charges nothing, and the
		// share button stays off, unlike after the first test's spin.
		TutorialManager.instance.tutorialActive = true;
		me.setCoins(0);
		screen = Do("tap coinSpinButton");
		Assert.Contains("menus: GachaMenu > GachaResultMenu\n", screen);
		Assert.Contains("[ReSpinButton] (off)\n    Text: 5,000\n    Image: (picture coinImage)\n  [shareButton] (off)\n", screen);
		Assert.Equal(0, me.coins);
		Assert.Equal(50, me.diamond);
	}
}
