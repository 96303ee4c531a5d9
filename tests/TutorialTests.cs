/*
 * Walks a new player through the tutorial pages, from the first game's lessons through the
 * results, the gacha's free spin and the second game's power-up lesson. Step wraps each command
 * and adds to seen, once, every tutorial page that the command leaves active, so the first test
 * can end by comparing seen with TutorialManager's page list in order. PlayOut ends a game by
 * swiping three-piece chains until game over, and ToTheFirstGame takes a new session from the
 * language menu into the first game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	static JSFGameManager gm { get { return JSFUtils.gm; } }

	/// <summary>
	/// One list per test, since xUnit creates a new class instance for each test.
	/// </summary>
	readonly List<TutorialPage> seen = new List<TutorialPage>();

	/// <summary>A command; the tutorial page it leaves open is noted once.</summary>
	string Step(string command)
	{
		string screen = Do(command);
		// Only the first active page in tPList is noted, and a page left open by several commands
		// is added once.
		TutorialPage page = TutorialManager.instance.tPList.FirstOrDefault(p => p.gameObject.activeInHierarchy);
		if (page != null && !seen.Contains(page))
			seen.Add(page);
		return screen;
	}

	/// <summary>Swipes three same-coloured neighbours until the moves run out; the results follow.</summary>
	string PlayOut()
	{
		// The cap of 40 swipes stops the loop if the game never ends.
		for (int i = 0; i < 40 && !gm.GetComponent<JSFWinningConditions>().isGameOver; i++)
		{
			JSFBoard[] cells = gm.board.Cast<JSFBoard>().ToArray();
			// Takes the first a, b, c of one colour with b next to both; a != c rules out doubling
			// back, and First throws if no such chain exists.
			JSFBoard[] chain = (from a in cells from b in cells from c in cells
				where a != c && a.colour == b.colour && b.colour == c.colour && Near(a, b) && Near(b, c)
				select new[] { a, b, c }).First();
			Step("swipe" + string.Concat(chain.Select(c => " " + c.x + "," + c.y)));
		}
		return Step("wait 5");
	}

	static bool Near(JSFBoard a, JSFBoard b)
	{
		// Diagonals count as neighbours: both coordinates differ by at most 1, and a cell is never
		// its own neighbour.
		return a != b && Math.Abs(a.x - b.x) <= 1 && Math.Abs(a.y - b.y) <= 1;
	}

	/// <summary>A new player from the start screen to the first game's first page.</summary>
	string ToTheFirstGame()
	{
		Start(false);
		Step("tap englishBtn");
		Step("tap playButton");
		return Step("wait 4");
	}

	[Fact]
	public void ANewPlayerWalksEveryPageOnceFromTheStartToTheEnd()
	{
		Assert.Contains("TutorialPart_01:\n  [curtainButton]\n", ToTheFirstGame());
		Assert.Contains("speechText: Welcome to the sushi bar!", Step("tap curtainButton"));
		for (int i = 0; i < 3; i++)
			Step("tap nextButton");
		// The character info page opens with its close button off, so the lesson cannot be left
		// here.
		Assert.Contains("menus: CharacterInfoMenu\n", Do("screen"));
		Assert.Contains("[closeButton] (off)", Do("screen"));
		for (int i = 0; i < 7; i++)
			Step("tap nextButton");

		// the guided swipes: the finger's cell (>) and the lit ones (*) share a colour
		Assert.Contains(" 3 | 1  4 >4 *4 *4  4  3\n", Do("screen"));
		// The guided swipe runs along row 3 over the cells marked > and * above.
		Step("swipe 2,3 3,3 4,3");
		Assert.Contains("Great! Longer chains feed more.", Step("wait 3"));
		Step("tap nextButton");
		Step("tap nextButton");
		// Five pieces make a column bomb at 3,3, the chain's last cell.
		Step("swipe 0,2 0,3 1,4 2,3 3,3");
		Assert.Contains("5 makes a column bomb!", Step("wait 3"));
		Assert.IsType<JSFVerticalPiece>(gm.board[3, 3].pd);
		Step("tap nextButton");
		Step("tap nextButton");
		// A seven-piece chain through the column bomb leaves a horizontal bomb at 3,1, again the
		// last cell.
		Step("swipe 6,5 6,4 6,3 5,3 5,2 4,1 3,1");
		Assert.Contains("Chain a bomb to set it off!", Step("wait 3"));
		Assert.IsType<JSFHorizontalPiece>(gm.board[3, 1].pd);
		Step("tap nextButton");
		Step("swipe 1,2 2,2 3,3");
		Assert.Contains("Well done! Feed everyone", Step("wait 3"));
		Assert.Contains("Bombs clear lots of sushi!", Step("tap nextButton"));
		Assert.DoesNotContain("TutorialPart_", Step("tap nextButton"));
		// Once the lessons end, a swipe needs at least three pieces.
		Assert.Equal(3, gm.minSwipeMatch);

		// the results, then the gacha's free spin
		Assert.Contains("TutorialPart_20:\n", PlayOut());
		// The tutorial game's results offer no replay.
		Assert.DoesNotContain("[replayButton]", Do("screen"));
		Step("tap continueButton");
		Assert.Contains("TutorialPart_Gacha_00:\n  speechText: Tap here to meet new customers!\n  [gachaButton]", Step("wait 4"));
		Step("tap gachaButton");
		Step("tap nextButton");
		Assert.Contains("[coinSpinButton]\n    coinSpinButtonText: FREE", Step("tap nextButton"));
		foreach (string id in GachaCollection.gachaConfigs.Keys.Where(id => id != "G07" && me.getGachaLevel(id) == 0))
			me.setGachaLevel(id, 1);	// the free spin can only bring Maki Mia, the one left
		int coins = me.coins;
		Assert.Contains("menus: GachaMenu > GachaResultMenu\n", Step("tap coinSpinButton"));
		Step("wait 1");
		Assert.Contains("You got a new customer!", Step("tap acceptButton"));
		// The free spin costs no coins.
		Assert.Equal(coins, me.coins);
		Assert.Equal(1, me.getGachaLevel("G07"));
		for (int i = 0; i < 4; i++)
			Step("tap nextButton");
		Assert.Contains("Close this and start playing!\n  [closeButton]", Do("screen"));

		// the play menu's power-ups, the next game and its end
		Step("tap closeButton");
		Assert.Contains("TutorialPart_Part2_01:\n  [playButton]", Step("wait 1"));
		Step("tap playButton");
		Step("wait 1");
		Step("tap VerBomb");
		string screen = Step("wait 2");
		Assert.Contains("powerupDescription: Select All Power-Ups", screen);
		Assert.Contains("[playButton] (off)", screen);
		Assert.Contains("[playButton]\n    playButtonText: Play", Step("tap HorBomb"));
		Step("tap playButton");
		// The engine is stepped in 0.1 s slices until TutorialPart_02 shows, instead of waiting a
		// fixed time.
		while (!TutorialManager.instance.tPList.OfType<TutorialPart_02>().First().gameObject.activeSelf)
			Engine.Step(0.1f);
		Assert.Contains("TutorialPart_02:\n", Step("screen"));
		// The two bought bombs, VerBomb and HorBomb, are on the board.
		Assert.Equal(2, gm.board.Cast<JSFBoard>().Count(c => c.pd.isSpecial));
		Step("tap pauseButton");	// before the page has lifted its button
		// After continue, the pause button shows plainly just above the board.
		Assert.Contains("  [pauseButton]\nboard", Step("tap continueButton"));
		Assert.Contains("TutorialPart_10:\n", PlayOut());
		Step("tap continueButton");
		Assert.StartsWith("scene: Main", Step("wait 4"));

		// seen must equal the whole page list in order, so every page showed and in the listed
		// order.
		Assert.Equal(TutorialManager.instance.tPList, seen);
		Assert.False(TutorialManager.instance.tutorialActive);
		Assert.Equal(1, PlayerData.load().getTutorialState());
		Assert.Equal(5, me.energy);
	}

	[Fact]
	public void TheInGameSkipHandsTheGameBackAndTheTutorialGoesOnAtItsResults()
	{
		ToTheFirstGame();
		Step("tap curtainButton");
		// Skip closes the pages at once and sets isSkipped; the tutorial still resumes at the
		// results.
		Assert.DoesNotContain("TutorialPart_", Step("tap skipButton"));
		Assert.True(TutorialManager.instance.isSkipped);
		Assert.Contains("TutorialPart_20:\n", PlayOut());
		Step("tap continueButton");
		Assert.Contains("TutorialPart_Gacha_00:\n  speechText: Tap here to meet new customers!\n  [gachaButton]", Step("wait 4"));
	}

	[Fact]
	public void APlayerBackAfterTheGachaSkipsTheLessonsAndTheFreeSpin()
	{
		Start(false);
		// Owning G05 before the first game makes the tutorial open at the bombs page and skip the
		// free spin.
		me.setGachaLevel("G05", 1);
		me.save();
		Assert.Contains("Bombs clear lots of sushi!", ToTheFirstGame());
		Step("tap nextButton");
		// Tapping seat 0 opens no tutorial page, because the lesson pages that expect that tap
		// were skipped.
		Assert.DoesNotContain("TutorialPart_", Step("tap cPlaceHolder0"));	// page 01's tap is gone with it
		PlayOut();
		Step("tap continueButton");
		Step("wait 4");
		Step("tap gachaButton");
		Assert.Contains("TutorialPart_Gacha_05:\n  speechText: You got a new customer!", Step("tap nextButton"));
	}
}
