/*
 * Sets up and scores one round on top of the JSF match-three manager. init resets the board,
 * removes leftover flying objects, seats a random unlocked customer in each of the four seats,
 * applies the chosen power-ups and opens the next tutorial page. Each chain match sends flying
 * sushi to the targeted seat. customerFull adds a customer's points to score, which Update counts
 * up on screen. endGame turns the score into coins and saves, and immediate_Spawn_After_Destroy
 * refills a seat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Runs a game round: the board, the seated customers, the score and the coins.
 */
public class GamePlaySceneManager : MonoBehaviour
{
	public enum GPSMState { justActive }

	/// <summary>
	/// The Move power-up applies this to gm.moves in init.
	/// </summary>
	const int EXTRA_MOVES = 5;

	public GPSMState currentState;
	public GameObject chainBox;
	public GameObject customerPrefab;
	public GameObject flyingSushiPrefab;
	public GameObject coinPrefab;
	public int score;
	public int animScore;
	/// <summary>
	/// Emptied at the start of each round in init.
	/// </summary>
	public List<string> customersLeftImages = new List<string>();

	// the customers who may come in: those the player has unlocked
	List<GachaConfig> unlocked = new List<GachaConfig>();
	/// <summary>
	/// Set in init from the BonusCoin power-up. It doubles every amount that customerFull adds; for
	/// example, 300 points add 600.
	/// </summary>
	bool bonusCoin;

	JSFGameManager gm { get { return JSFUtils.gm; } }

	public void init()
	{
		// Resets the game speed to normal before the round starts.
		Time.timeScale = 1f;
		gm.newGame();
		// Hooked up after newGame so that every chain the board reports reaches onChainMatched.
		gm.onChainMatched = onChainMatched;
		score = animScore = 0;
		GameState.instance.gameScene.scoreIndicator.text = "0";
		customersLeftImages.Clear();
		// Destroys sushi and coins still in flight from the last round, so they cannot reach the
		// new round's seats.
		foreach (string leftTag in new string[] { "FlyingSushi", "SpawnCoin" }) {
			foreach (GameObject left in GameObject.FindGameObjectsWithTag(leftTag)) {
				Destroy(left);
			}
		}

		// Rebuilt every round from the current gacha levels. At least one customer must be
		// unlocked, because seatCustomer draws from this list.
		unlocked.Clear();
		foreach (GachaConfig config in GachaCollection.gachaConfigs.Values) {
			if (GameState.instance.me.getGachaLevel(config.id) > 0) {
				unlocked.Add(config);
			}
		}
		Transform seats = gm.transform.parent;
		// The seats are children cPlaceHolder0 to cPlaceHolder3 of the board manager's parent.
		// Each seat loses its old customer, its dialogue box and its target mark before a new
		// customer sits down.
		for (int i = 0; i < 4; i++) {
			Transform seat = seats.Find("cPlaceHolder" + i);
			Transform last = seat.Find("Customer(Clone)");
			if (last != null) {
				Destroy(last.gameObject);
			}
			seat.Find("Damage").GetComponent<DamageScript>().disableDialogueBox();
			seat.GetComponent<targetScript>().removeVisibilityTarget();
			seatCustomer(seat);
		}
		// Seat 0 starts the round as the target.
		targetScript first = seats.Find("cPlaceHolder0").GetComponent<targetScript>();
		first.removeTarget();
		first.changeTarget(first.gameObject);

		// the power-ups picked in the play menu
		bonusCoin = false;
		// Only entries set to true count. Move and BonusCoin change the round's rules; every other
		// ability turns one random board cell into its special piece.
		foreach (KeyValuePair<AbilityConfigId, bool> kvp in MenuManager.instance.playMenu.selectedAbilities) {
			if (!kvp.Value) {
				continue;
			}
			if (kvp.Key == AbilityConfigId.Move) {
				gm.moves -= EXTRA_MOVES;
			} else if (kvp.Key == AbilityConfigId.BonusCoin) {
				bonusCoin = true;
			} else {
				gm.GetComponent<JSFWinningConditions>().getRandomBoard().convertToSpecialNoDestroy(specialPiece(kvp.Key), 0);
			}
		}

		// Gives every tutorial page the swipe painter, so a page listed in tutorialSwipes
		// recolours its cells when it opens.
		foreach (TutorialPage page in TutorialManager.instance.tPList) {
			page.onShowPageFunc = paintTutorialSwipe;
		}
		TutorialManager.instance.openNextTutorialPage();
	}

	// The cells of the tutorial's guided swipes; when the page shows they take the first cell's
	// colour (on TutorialPart_18 the column bomb's, made at the end of TutorialPart_14's swipe).
	static readonly Dictionary<System.Type, int[]> tutorialSwipes = new Dictionary<System.Type, int[]> {
		{ typeof(TutorialPart_12), new int[] { 2, 3, 3, 3, 4, 3 } },
		{ typeof(TutorialPart_14), new int[] { 0, 2, 0, 3, 1, 4, 2, 3, 3, 3 } },
		{ typeof(TutorialPart_16), new int[] { 6, 5, 6, 4, 6, 3, 5, 3, 5, 2, 4, 1, 3, 1 } },
		{ typeof(TutorialPart_18), new int[] { 3, 3, 1, 2, 2, 2, 3, 1 } }
	};

	void paintTutorialSwipe(TutorialPage page)
	{
		int[] cells;
		if (!tutorialSwipes.TryGetValue(page.GetType(), out cells)) {
			return;
		}
		JSFBoard first = gm.board[cells[0], cells[1]];
		// Cells come as index pairs. For example, TutorialPart_12's {2,3,3,3,4,3} copies
		// board[2,3]'s colour and sprite to board[3,3] and board[4,3].
		for (int i = 2; i < cells.Length; i += 2) {
			JSFBoard cell = gm.board[cells[i], cells[i + 1]];
			cell.colour = first.colour;
			// Both the colour and the sprite change, so the match logic and the display agree.
			cell.piece.thisPiece.GetComponent<SpriteRenderer>().sprite = first.piece.thisPiece.GetComponent<SpriteRenderer>().sprite;
		}
	}

	/// <summary>
	/// Maps a bomb ability to its piece definition on PiecesManager; any other id, AreaBomb
	/// included, gets the plain bomb piece.
	/// </summary>
	JSFPieceDefinition specialPiece(AbilityConfigId id)
	{
		Transform pieces = gm.transform.Find("PiecesManager");
		switch (id) {
		case AbilityConfigId.VerBomb:
			return pieces.GetComponent<JSFVerticalPiece>();
		case AbilityConfigId.HorBomb:
			return pieces.GetComponent<JSFHorizontalPiece>();
		case AbilityConfigId.WildCard:
			return pieces.GetComponent<JSFRainbowPiece>();
		case AbilityConfigId.ColorBomb:
			return pieces.GetComponent<JSFSpecialFive>();
		default:
			return pieces.GetComponent<JSFBombPiece>();
		}
	}

	void seatCustomer(Transform seat)
	{
		// Each seat draws on its own, so the same customer can sit in more than one seat.
		GachaConfig config = unlocked[Random.Range(0, unlocked.Count)];
		NormalCustomerClass customer = Instantiate(customerPrefab).GetComponent<NormalCustomerClass>();
		customer.transform.SetParent(seat, false);
		customer.id = config.id;
		// The level comes from the player's data, not from the config.
		customer.level = GameState.instance.me.getGachaLevel(config.id);
		customer.maxLife = config.maxLife;
		customer.pointValue = config.pointValue;
		customer.cust_Display_Name = config.name;
		customer.textureFileName = config.textureFileName;
		customer.hasMouth = config.hasMouth;
		customer.abilityConfigId = config.abilityConfigId;
		customer.numOfAbility = config.numOfAbility;
		// Called only after every field has been copied from the config.
		customer.changeSprite();
		customer.basicStart();
	}

	// Each piece the swipe clears (the chain's, then what its specials clear, which take the special
	// path) flies to the targeted customer and feeds it the chain's length.
	void onChainMatched(List<JSFBoard> cleared, int chainLength)
	{
		// gm.stmPlaceHolder is the seat that is targeted when the chain matched.
		GameObject seat = gm.stmPlaceHolder;
		// pendingDamage counts the sushi still on their way; DamageScript closes the mouth once it
		// is one or lower.
		seat.transform.Find("Customer(Clone)").GetComponent<NormalCustomerClass>().pendingDamage += cleared.Count;
		for (int i = 0; i < cleared.Count; i++) {
			GameObject sushi = Instantiate(flyingSushiPrefab);
			sushi.transform.SetParent(transform, false);
			sushi.transform.position = cleared[i].piece.position;
			sushi.GetComponent<SpriteRenderer>().sprite = cleared[i].piece.thisPiece.GetComponent<SpriteRenderer>().sprite;
			SushiToMouthScript stm = sushi.GetComponent<SushiToMouthScript>();
			stm.placeHolderTarget = seat;
			stm.scoreForThisPiece = chainLength;
			// Pieces past the chain's length came from specials, and any special inside the chain
			// takes the special path too. For example, chainLength 3 with 5 cleared pieces marks
			// indices 3 and 4.
			stm.checkSpecialPiece = i >= chainLength || cleared[i].pd.isSpecial;
			stm.startSendingSushi(i);
		}
		chainBox.GetComponent<Animator>().Play("ComboBox 1");
	}

	void Update()
	{
		if (animScore != score) {
			// Each frame closes a tenth of the remaining gap, at least 1, and never passes score.
			// For example, counting from 0 to 500 shows 50, then 95, then 135.
			animScore = System.Math.Min(score, animScore + Mathf.Max(1, (score - animScore) / 10));
			GameState.instance.gameScene.scoreIndicator.text = GameUtil.formatInteger(animScore);
		}
	}

	public void endGame()
	{
		PlayerData me = GameState.instance.me;
		// The whole score becomes coins and is also kept in lastCoinsGained.
		GameState.instance.lastCoinsGained = score;
		me.setCoins(me.coins + score);
		me.playCount++;
		// The result is saved to the server straight away as a Normal save.
		GameState.instance.saveDataToServer(SaveType.Normal, true);

		// the in-game skip passed the rest of the first game's lessons: the tutorial goes on at its results
		TutorialManager tutorial = TutorialManager.instance;
		if (tutorial.isSkipped) {
			tutorial.isSkipped = false;
			// FindIndex gives -1 when no TutorialPart_20 page is in the list.
			tutorial.tSProgress = tutorial.tPList.FindIndex(page => page is TutorialPart_20);
		}
	}

	public void leaveGameScene()
	{
		GameState.instance.goToScene(GameState.instance.mainScene);
	}

	public void showCharDetail(GameObject customer)
	{
		NormalCustomerClass c = customer.GetComponent<NormalCustomerClass>();
		// Life is shown as a whole number no lower than zero; for example, 7.8 shows as 7 and -2.5
		// shows as 0.
		MenuManager.instance.characterInfoMenu.showMenu(GachaCollection.gachaConfigs[c.id], Mathf.Max(0, (int)c.life));
	}

	// A coin for every 50 points (one at least, ten at most), flying off the top.
	public void coinsStartSpawn(int amount, GameObject customer)
	{
		// One coin per 50 points, with at least one and at most ten. For example, 30 points give 1
		// coin, 120 give 2, and 900 give 10.
		for (int i = 0; i < System.Math.Min(10, Mathf.Max(1, amount / 50)); i++) {
			GameObject coin = Instantiate(coinPrefab);
			coin.transform.SetParent(transform, false);
			coin.transform.position = customer.transform.position;
			// Each coin starts 0.1 s after the one before it.
			StartCoroutine(flyCoin(coin, i * 0.1f));
		}
	}

	IEnumerator flyCoin(GameObject coin, float delay)
	{
		yield return new WaitForSeconds(delay);
		// Rises 5 units over 0.5 s and is destroyed once that time has passed.
		iTween.MoveTo(coin, coin.transform.position + new Vector3(0f, 5f, 0f), 0.5f);
		yield return new WaitForSeconds(0.5f);
		Destroy(coin);
	}

	public void customerFull(int amount, GameObject customer)
	{
		score += bonusCoin ? amount * 2 : amount;
	}

	public void immediate_Spawn_After_Destroy(GameObject customer)
	{
		Transform seat = customer.transform.parent;
		// Destroy takes effect at the end of the frame, while the new customer is seated in the
		// same seat at once.
		Destroy(customer);
		seatCustomer(seat);
	}
}
