/*
 * Checks the question asked after a game: yes gives 200 diamonds, fills energy and opens the store
 * page; no leads on to a feedback mail with the same reward; no thanks only records the answer.
 * Each path is asked only once.
 */
using UnityEngine;
using Xunit;

public class RatingTests : GameTest
{
	static string ToTheMainScreen()
	{
		Start(true);
		me.setHasAskedToSeeCalbeviaReward(true);
		me.setFirstLoginVideoGachaShownToday();
		Do("tap playButton");
		return Do("wait 3");
	}

	[Fact]
	public void YesRewardsOpensTheStoreAndThanksOnce()
	{
		// The question does not show on first reaching the main screen, only after returning from
		// a game.
		Assert.DoesNotContain("AskEnjoyingMenu", ToTheMainScreen());
		me.setEnergy(1);
		int diamonds = me.diamond;
		Assert.Contains("menus: AskEnjoyingMenu", BackFromAGame());

		string screen = Do("tap yesButton");
		Assert.Contains("menus: ThanksMenu", screen);
		Assert.Equal(diamonds + 200, me.diamond);
		Assert.Equal(me.energyCapacity, me.energy);
		Assert.Contains("open url: market://details?id=com.example.game", Engine.Printed);

		Do("tap okButton");
		screen = BackFromAGame();
		Assert.DoesNotContain("AskEnjoyingMenu", screen);
		Assert.DoesNotContain("ThanksMenu", screen);
	}

	[Fact]
	public void NoAsksForFeedback()
	{
		ToTheMainScreen();
		int diamonds = me.diamond;
		BackFromAGame();
		Assert.Contains("menus: AskFeedBackMenu", Do("tap noButton"));
		Assert.Contains("menus: ThanksMenu", Do("tap feedBackButton"));
		Assert.Equal(diamonds + 200, me.diamond);
		Assert.Contains(Engine.Printed, line => line.StartsWith("open url: mailto:") && line.Contains("subject=") && line.Contains("body="));
		// isAskRating at 1 keeps the question from coming back, as the end of the first test
		// shows.
		Assert.Equal(1, me.isAskRating);
	}

	[Fact]
	public void NoThanksOnlyRecordsTheAnswer()
	{
		ToTheMainScreen();
		int diamonds = me.diamond;
		BackFromAGame();
		Do("tap noButton");
		Assert.DoesNotContain("AskFeedBackMenu", Do("tap noThanksButton"));
		Assert.Equal(1, PlayerData.load().isAskRating);
		Assert.Equal(diamonds, me.diamond);
	}
}
