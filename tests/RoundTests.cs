/*
 * Plays games on the JSF board through swipe, tap and wait commands. Play starts a session with
 * 500 diamonds, optionally limits the owned customers to the given gacha ids, buys the named
 * power-ups and starts the game. Seat and Customer find the four customer places beside the board,
 * Swipe forces a column run to one colour so a chain of known length is always available, and
 * Specials counts the special pieces. The tests cover seating and targeting, feeding and scoring,
 * power-ups and bombs, the results at the end of a game, and pausing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	/// <summary>
	/// Reads JSFUtils.gm on each use, so it follows whichever game is current.
	/// </summary>
	static JSFGameManager gm { get { return JSFUtils.gm; } }

	/// <summary>
	/// Seats are found by name, cPlaceHolder0 to cPlaceHolder3, under the board's parent.
	/// </summary>
	static Transform Seat(int i) { return gm.transform.parent.Find("cPlaceHolder" + i); }

	/// <summary>
	/// Throws a NullReferenceException when the seat has no Customer(Clone) child.
	/// </summary>
	static NormalCustomerClass Customer(int i) { return Seat(i).Find("Customer(Clone)").GetComponent<NormalCustomerClass>(); }

	static int Specials() { return gm.board.Cast<JSFBoard>().Count(c => c.pd.isSpecial); }

	/// <summary>Makes the first column's top cells one colour and swipes over them.</summary>
	static string Swipe(int length)
	{
		// Each cell (0, y) takes the colour of (0, 0), so the swipe is a one-colour vertical run;
		// Swipe(3) sends "swipe 0,0 0,1 0,2".
		string cells = "";
		for (int y = 0; y < length; y++)
		{
			gm.board[0, y].colour = gm.board[0, 0].colour;
			cells += " 0," + y;
		}
		return Do("swipe" + cells);
	}

	/// <summary>A returning player (with only these customers when given) in a game.</summary>
	static string Play(params string[] customers)
	{
		return Play(new string[0], customers);
	}

	/// <summary>The same, with these power-ups bought in the play menu.</summary>
	static string Play(string[] powerUps, params string[] customers)
	{
		Start(true);
		me.setDiamond(500);
		// With no ids, every customer level is left as it was; with ids, every gacha config is set
		// to level 1 if it is listed and to 0 otherwise.
		foreach (string id in customers.Length > 0 ? GachaCollection.gachaConfigs.Keys.ToArray() : new string[0])
			me.setGachaLevel(id, customers.Contains(id) ? 1 : 0);
		// The first playButton leaves the start screen and the second opens the play menu; the
		// third starts the game after the power-ups are tapped.
		Do("tap playButton");
		Do("wait 3");
		Do("tap playButton");
		foreach (string powerUp in powerUps)
			Do("tap " + powerUp);
		Do("tap playButton");
		return Do("wait 3");
	}

	[Fact]
	public void AGameSeatsFourCustomersAndTapsTargetOrShowDetails()
	{
		Assert.StartsWith("scene: Game", Play());
		for (int i = 0; i < 4; i++)
		{
			NormalCustomerClass c = Customer(i);
			GachaConfig config = GachaCollection.gachaConfigs[c.id];
			Assert.Equal(1, me.getGachaLevel(c.id));
			Assert.Equal(config.maxLife, c.life);
			Assert.Equal(config.textureFileName, c.transform.Find("CharSprite").GetComponent<SpriteRenderer>().sprite.name);
			// Only customers whose ability is Move show the skill display.
			Assert.Equal(config.abilityConfigId == AbilityConfigId.Move, c.transform.Find("skillDisplay").gameObject.activeSelf);
			Assert.Equal(i == 0, Seat(i).Find("targetImg").gameObject.activeSelf);
		}
		Assert.Equal(Seat(0).gameObject, gm.stmPlaceHolder);

		Do("tap cPlaceHolder2");
		Assert.Equal(Seat(2).gameObject, gm.stmPlaceHolder);
		Assert.False(Seat(0).Find("targetImg").gameObject.activeSelf);
		// A second tap on the seat that is already the target opens its details instead of
		// retargeting.
		string screen = Do("tap cPlaceHolder2");
		GachaConfig shown = GachaCollection.gachaConfigs[Customer(2).id];
		Assert.Contains("menus: CharacterInfoMenu\n", screen);
		Assert.Contains("nameText: " + shown.name + "\n  lifeText: Life: " + shown.maxLife + "\n  pointsText: Points: " + shown.pointValue, screen);
		Assert.StartsWith("scene: Game | menus: \n", Do("tap closeButton"));

		// While canMove is false the tap on seat 1 must not take the target, since seat 2 is still
		// the target below.
		gm.canMove = false;
		Do("tap cPlaceHolder1");
		gm.canMove = true;
		// With the tutorial active, a second tap on the target opens no details menu.
		TutorialManager.instance.tutorialActive = true;
		Do("tap cPlaceHolder2");
		Assert.Equal(Seat(2).gameObject, gm.stmPlaceHolder);
		Assert.StartsWith("scene: Game | menus: \n", Do("screen"));
	}

	[Fact]
	public void SwipedSushiFeedTheTargetAndAFullCustomerPaysLeavesAndIsReplaced()
	{
		Play("G03");
		Swipe(2);
		// 0,3 is not next to 0,1, so this swipe is rejected and uses no move.
		Do("swipe 0,0 0,1 0,3");
		Assert.Equal(0, gm.moves);

		NormalCustomerClass first = Customer(0);
		Swipe(3);
		Assert.Equal(1, gm.moves);
		// A chain of three feeds 3 × 3 = 9, by the rule noted further down, so 14 drops to 5.
		Assert.Equal(14 - 9, first.life);
		Assert.True(first.remainingLifeIndicator.transform.localScale.x > 0.6f);

		// A second three-chain feeds another 9, more than the 5 left, so the customer fills, pays
		// and is replaced during the wait.
		Swipe(3);
		Assert.Contains("scoreIndicator: 140", Do("wait 4"));
		Assert.NotEqual(first, Customer(0));
		// The departed customer's image is the only entry in customersLeftImages.
		Assert.Equal("Customers/c03", GameState.instance.gameScene.gamePlaySceneManager.customersLeftImages.Single());
		Assert.Equal(1, gm.moves);

		Swipe(7);	// the largest threshold reached: an area bomb
		Assert.IsType<JSFBombPiece>(gm.board[0, 6].pd);
	}

	[Fact]
	public void PowerUpsTakeEffectAtTheStartAndBombCustomersSendAPowerOrb()
	{
		Play(new[] { "Move", "BonusCoin", "AreaBomb" }, "G06");
		Assert.Equal(-5, gm.moves);
		// At the start the board holds exactly one special piece, and it is a bomb; Single throws
		// if there are none or several.
		Assert.IsType<JSFBombPiece>(gm.board.Cast<JSFBoard>().Single(c => c.pd.isSpecial).pd);

		Swipe(4);
		Swipe(4);
		Assert.Equal(2 * 220, GameState.instance.gameScene.gamePlaySceneManager.score);
		Do("wait 3");
		// The wait lets a second special reach the board.
		Assert.Equal(2, Specials());
	}

	/// <summary>The special of that kind and two plain neighbours of it, made its colour plus shift.</summary>
	static JSFBoard[] ChainFrom<T>(int shift)
	{
		// Single throws unless exactly one piece on the board is of type T.
		JSFBoard special = gm.board.Cast<JSFBoard>().Single(c => c.pd is T);
		JSFBoard[] chain = gm.board.Cast<JSFBoard>().Where(c => !c.pd.isSpecial && System.Math.Abs(c.x - special.x) <= 1 && System.Math.Abs(c.y - special.y) <= 1)
			.Take(2).Prepend(special).ToArray();
		// The two neighbours are the first plain cells found around the special in the board's
		// enumeration order; % 5 wraps the colour, so colour 4 with shift 1 gives 0.
		chain[1].colour = chain[2].colour = (special.colour + shift) % 5;
		return chain;
	}

	[Fact]
	public void WhatABombClearsFeedsTheTargetAndTheWildCardJoinsAChainOfAnyColour()
	{
		Play(new[] { "AreaBomb", "WildCard" }, "G10");
		JSFBoard[] chain = ChainFrom<JSFBombPiece>(0);
		Assert.Contains(" " + chain[0].colour + "B", Do("screen"));
		// area counts the bomb's 3 × 3 block cut off at the board's edges: 9 inside, 6 along an
		// edge, 4 in a corner.
		int area = gm.board.Cast<JSFBoard>().Count(c => System.Math.Abs(c.x - chain[0].x) <= 1 && System.Math.Abs(c.y - chain[0].y) <= 1);
		Do("swipe" + string.Concat(chain.Select(c => " " + c.x + "," + c.y)));
		Do("wait 3");
		Assert.Equal(32 - 3 * area, Customer(0).life);	// each piece cleared feeds the chain's length

		// Shift 1 gives the neighbours a colour different from the wild card's, so the swipe only
		// counts as a move if the wild card joins the chain.
		chain = ChainFrom<JSFRainbowPiece>(1);
		Do("swipe" + string.Concat(chain.Select(c => " " + c.x + "," + c.y)));
		// The bomb chain was move 1 and this chain is move 2.
		Assert.Equal(2, gm.moves);
	}

	[Fact]
	public void WhenMovesRunOutTheResultsShowTheCoinsAddedAndEveryOtherGameAnInterstitial()
	{
		Play("G01");
		// With a ranking portal id set, the game's score is also recorded as the ranking score
		// checked below.
		me.rankingPortalId = "7";
		// One allowed move ends the game after the first swipe, but the results only open after
		// the wait.
		GameState.instance.gameScene.jsfWinningConditions.allowedMoves = 1;
		Swipe(4);
		Assert.StartsWith("scene: Game | menus: \n", Do("screen"));
		string screen = Do("wait 2");
		Assert.StartsWith("scene: Game | menus: ResultsMenu\n", screen);
		Assert.Contains("coinsGainedText: Coins gained: 100\n", screen);
		PlayerData saved = PlayerData.load();
		// 1000 + 100 coins gained = 1100 in the saved data.
		Assert.Equal(1100, saved.coins);
		Assert.Equal(1, saved.playCount);
		Assert.Equal(100, me.rankingScore);
		// The first game shows no interstitial ad; the second one below does.
		Assert.DoesNotContain("interstitial ad shown", Engine.Printed);

		Assert.StartsWith("scene: Game | menus: ResultsMenu > PlayMenu\n", Do("tap replayButton"));
		Do("tap playButton");
		Do("wait 3");
		GameState.instance.gameScene.jsfWinningConditions.allowedMoves = 1;
		Swipe(3);
		Assert.Contains("coinsGainedText: Coins gained: 0\n", Do("wait 3"));
		Assert.Contains("interstitial ad shown", Engine.Printed);
		Do("tap continueButton");
		Assert.StartsWith("scene: Main", Do("wait 3"));
		// The second game gained 0 coins, so the total stays at 1100.
		Assert.Equal(1100, me.coins);
	}

	[Fact]
	public void PauseStopsTheGameUntilContinueAndLeadsToRestartSettingsOrMain()
	{
		Play();
		// While the game is paused, swipes are ignored and use no move.
		Assert.StartsWith("scene: Game | menus: PauseMenu\n", Do("tap pauseButton"));
		Swipe(3);
		Assert.Equal(0, gm.moves);
		Do("tap continueButton");
		Swipe(3);
		Assert.Equal(1, gm.moves);
		Assert.True(Customer(0).life < Customer(0).maxLife);

		Do("tap pauseButton");
		Assert.Contains("menus: PauseMenu > SettingsMenu\n", Do("tap settingsButton"));
		Do("tap closeButton");
		// Restart opens the play menu over the pause menu; the game started from it is new, so its
		// first swipe is move 1 again.
		Assert.Contains("menus: PauseMenu > PlayMenu\n", Do("tap restartButton"));
		Do("tap playButton");
		Assert.StartsWith("scene: Game | menus: \n", Do("wait 3"));
		Swipe(3);
		Assert.Equal(1, gm.moves);
		Assert.True(Customer(0).life < Customer(0).maxLife);

		Do("tap pauseButton");
		Do("tap backToMainButton");
		Assert.StartsWith("scene: Main", Do("wait 3"));
	}
}
