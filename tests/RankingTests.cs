/*
 * Drives the main screen's ranking panel. Friends join and post scores through the ranking/join
 * and ranking/score requests, the Facebook friends come from the FB_FRIENDS environment variable,
 * and GameServer.rankingPeriodEnd sets when the period closes. Each test first fills the server,
 * then reaches the main screen through ToTheMainScreen and connects. The screen text, with its
 * whitespace folded, is then checked for rank, name and score rows in order, for the countdown and
 * for whether connectButton is still shown.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The ranking among the player (1001) and the Facebook friends, against the server stand-in.</summary>
public class RankingTests : GameTest
{
	/// <summary>
	/// Unix seconds now, on the same scale as GameServer.rankingPeriodEnd, which the tests set
	/// relative to it.
	/// </summary>
	static long now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

	static void ToTheMainScreen()
	{
		Start(true);
		// These flags keep the rating question and the other start-up offers from opening over the
		// main screen.
		me.setIsAskRating(1);
		me.setHasAskedToSeeCalbeviaReward(true);
		me.setFirstLoginVideoGachaShownToday();
		Do("tap playButton");
		Do("wait 3");
	}

	/// <summary>Connects with Ann, Bob and Cy as Facebook friends; the screen's whitespace is folded.</summary>
	static string Connect()
	{
		// The finally clears FB_FRIENDS even when the tap throws, so the friend list cannot carry
		// over into later tests that read it.
		try {
			Environment.SetEnvironmentVariable("FB_FRIENDS", "2001:Ann,2002:Bob,2003:Cy");
			return Regex.Replace(Do("tap connectButton"), @"\s+", " ");
		} finally {
			Environment.SetEnvironmentVariable("FB_FRIENDS", null);
		}
	}

	[Fact]
	public void ConnectListsThePlayerAndTheFriendsWhoJoinedByScore()
	{
		// Ann lists 1001 as a friend, Cy lists no one and Bob never joins, so the ranking shows
		// the player, Ann and Cy but not Bob.
		Post("ranking/join", "portal_id=2001&name=Ann&friend_ids=1001");
		Post("ranking/score", "portal_id=2001&score=300");
		Post("ranking/join", "portal_id=2003&name=Cy&friend_ids=");
		// 90061 = 86400 + 3600 + 60 + 1 seconds; the countdown check below stops at the minutes'
		// first digit, so seconds that pass during the test do not break it.
		GameServer.rankingPeriodEnd = now + 90061;	// 1d 01:01:01
		ToTheMainScreen();
		string screen = Connect();
		// Ann's 300 ranks first; the player and Cy both have 0, and the test expects the player
		// above Cy at that equal score.
		Assert.Contains("rankText: 1 nameText: Ann scoreText: 300 rankText: 2 nameText: 1001 scoreText: 0 rankText: 3 nameText: Cy scoreText: 0 ", screen);
		Assert.DoesNotContain("Bob", screen);	// not joined
		Assert.Contains("countdownText: Time left: 1d 01:0", screen);
		Assert.DoesNotContain("[connectButton]", screen);
		// With three rows and the player in the second one, the list is expected to be scrolled to
		// one third, checked to three decimal places.
		Assert.Equal(1f / 3, GameState.instance.mainScene.rankingMenu.scrollRect.verticalNormalizedPosition, 3);
	}

	[Fact]
	public void ANewSessionFetchesTheJoinedRankingWithoutConnect()
	{
		Post("ranking/join", "portal_id=2001&name=Ann&friend_ids=1001");
		Post("ranking/score", "portal_id=2001&score=300");
		ToTheMainScreen();
		Connect();
		// Cy joins with 1001 as a friend and outscores Ann after the player has connected, so the
		// next session has to fetch the ranking again to show Cy first.
		Post("ranking/join", "portal_id=2003&name=Cy&friend_ids=1001");
		Post("ranking/score", "portal_id=2003&score=500");
		Environment.SetEnvironmentVariable("FB_FRIENDS", "2001:Ann,2003:Cy");
		try {
			// This restart never taps connectButton, yet the ranking loads, and the player's fall
			// from second (behind Ann) to third sets isRankingDropped.
			Start(false);
			Do("tap playButton");
			string screen = Regex.Replace(Do("wait 3"), @"\s+", " ");
			Assert.Contains("rankText: 1 nameText: Cy scoreText: 500 rankText: 2 nameText: Ann scoreText: 300 rankText: 3 nameText: 1001 ", screen);
			Assert.Contains("countdownText: Time left: ", screen);
			Assert.DoesNotContain("[connectButton]", screen);
			Assert.True(RankingManager.instance.isRankingDropped);
		} finally {
			Environment.SetEnvironmentVariable("FB_FRIENDS", null);
		}
	}

	[Fact]
	public void ABetterScoreIsSavedWhenAMenuOpensAndTheChangedPlaceIsTold()
	{
		Post("ranking/join", "portal_id=2001&name=Ann&friend_ids=1001");
		Post("ranking/score", "portal_id=2001&score=300");
		ToTheMainScreen();
		Connect();
		// 500 beats the player's earlier 0, so it is held as unsaved until a menu sends it.
		RankingManager.instance.updateRankingScore(500);
		Assert.True(me.hasUnsavedRankingScore);
		string screen = Regex.Replace(BackFromAGame(), @"\s+", " ");	// the play menu sends it
		Assert.False(me.hasUnsavedRankingScore);
		// Posting a zero score for Ann returns the ranking JSON, in which the player's 500 now
		// comes before Ann's entry.
		Assert.Contains("{\"portal_id\":\"1001\",\"name\":\"1001\",\"score\":500},{\"portal_id\":\"2001\"", Post("ranking/score", "portal_id=2001&score=0"));
		Assert.Contains("messageText: Your ranking has gone up!", screen);
		Assert.Contains("nameText: 1001 scoreText: 500", screen);
		Do("tap okButton");

		// Ann reaches 900 on the server, above anything the player sends next.
		Post("ranking/score", "portal_id=2001&score=900");
		RankingManager.instance.updateRankingScore(400);	// not the period's best: kept out
		Assert.False(me.hasUnsavedRankingScore);
		// 600 beats the stored 500, but Ann's 900 moves the player from first to second, so the
		// drop message shows.
		RankingManager.instance.updateRankingScore(600);
		screen = BackFromAGame();
		Assert.Contains("messageText: Your ranking has dropped!", screen);
		Do("tap okButton");
		// A third return with no new score shows no ranking message.
		Assert.DoesNotContain("Your ranking", BackFromAGame());
	}

	[Fact]
	public void AnEndedPeriodIsToldOnceThenConnectJoinsTheNextOne()
	{
		ToTheMainScreen();
		Connect();
		// A period end one second in the past makes the next save find the period over.
		GameServer.rankingPeriodEnd = now - 1;
		RankingManager.instance.updateRankingScore(100);
		string screen = BackFromAGame();
		Assert.Contains("This ranking has ended. Connect again to join the new one.", screen);
		Assert.Contains("[connectButton]", screen);
		Do("tap closeButton");
		Assert.DoesNotContain("ranking has ended", BackFromAGame());

		screen = Connect();
		Assert.Contains("countdownText: Time left: ", screen);
		// 7 × 86400 = 604800 seconds; the 60-second margin covers the time between the server
		// setting the new end and this read.
		Assert.InRange(RankingManager.instance.tempRankingTimeLeft, 7 * 86400 - 60, 7 * 86400);	// a new week
		// The new period starts the score from zero, leaving out the 100 sent at the end of the
		// old one.
		Assert.Equal(0, me.rankingScore);
	}
}
