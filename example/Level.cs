/*
 * The host's stand-in for the game's two level files: it creates the level's objects and sets
 * their inspector fields, the animator states and the buttons' click handlers, as the engine
 * would when it loads them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	public static void BuildPreloader()
	{
		GameObject preloader = new GameObject("Preloader");
		preloader.AddComponent<Preloader>().progressBar = Child(preloader, "ProgressBar");
	}

	/// <summary>The level "SushiSmash": the whole game.</summary>
	public static void Build()
	{
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject canvas = new GameObject("Canvas");

		StartSplashScene start = Scene<StartSplashScene>(canvas, "StartScene");
		start.splashSceneAnimator = start.scenePanel.AddComponent<Animator>();
		start.splashSceneAnimator.AddState("ShowSplash", 1f, "activate");
		start.splashSceneAnimator.AddState("HideSplash", 1.5f);
		AnimationCurves curves = start.scenePanel.AddComponent<AnimationCurves>();
		Fill(start, start.uiPanel, "playButton=onStartSplashPlayClicked");
		start.titleImage.AddComponent<RawImage>();
		curves.objects = new[] { start.titleImage, start.playButton.gameObject, start.dataTransferButton.gameObject, start.versionText.gameObject };

		MainScene main = Scene<MainScene>(canvas, "MainScene");
		main.rankingMenu = Add<RankingMenu>(main.uiPanel, "Ranking");
		Fill(main.rankingMenu);
		main.rankingMenu.rankingPanelPrefab = Fill(Add<RankingPanel>(main.rankingMenu.rankingPanelContainer.gameObject, "RankingPanel"));
		Fill(main, main.uiPanel);
		main.gnNotifyLabel.transform.SetParent(main.gnNotifyCountBg.transform);

		GameScene game = Scene<GameScene>(canvas, "GameScene");
		GameObject pieces = BuildBoard(game, prefabs);
		// the popups the chain box's animation shows (the stand-in plays no clips, so they stay hidden)
		game.comboPopUp = Fill(Add<ComboPopUp>(game.uiPanel, "ComboPopUp"));
		game.chainPopUp = Fill(Add<ChainPopUp>(game.uiPanel, "ChainPopUp"));
		game.comboPopUp.gameObject.SetActive(false);
		game.chainPopUp.gameObject.SetActive(false);
		Fill(game, game.uiPanel);

		GameObject menuPanel = Child(canvas, "MenuPanel");
		MenuManager menus = new GameObject("MenuManager").AddComponent<MenuManager>();
		menus.menuPanel = menuPanel.transform;
		foreach (FieldInfo field in typeof(MenuManager).GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(Transform)))
		{
			Component part = Add(menuPanel, field.FieldType.Name, field.FieldType);
			field.SetValue(menus, part);
			if (part is Menu)
			{
				part.gameObject.AddComponent<Animator>().AddState("MenuHideAnimation", 0.25f, "onMenuClosed");
			}
			if (part is GachaResultMenu)
				GachaResult((GachaResultMenu)part, prefabs);
			else
				Fill(part);
		}
		menus.showResourcePanel(false);
		Add<Button>(game.uiPanel, "pauseButton").onClick.AddPersistentListener(menus.pauseMenu, "showMenu");
		menus.loadingMenu.gameObject.AddComponent<RawImage>();
		Animator loading = menus.loadingMenu.GetComponent<Animator>();
		loading.AddState("LoadingShow", 1.5f, "onAnimationEnded");
		loading.defaultState = "LoadingShow";
		MessageMenu inbox = menus.messageMenu;
		inbox.messagePanelPrefab = Fill(Add<MessagePanel>(prefabs, "MessagePanel")).gameObject;
		PlayMenu play = menus.playMenu;
		play.abilityButtons = Enum.GetValues(typeof(AbilityConfigId)).Cast<AbilityConfigId>().Where(id => id != AbilityConfigId.None)
			.Select(id => AbilityButton(play.gameObject, id)).ToArray();

		GameState state = new GameObject("GameState").AddComponent<GameState>();
		state.startSplashScene = start;
		state.mainScene = main;
		state.gameScene = game;
		new GameObject("AudioManager").AddComponent<AudioManager>();
		new GameObject("VideoAdManager").AddComponent<VideoAdManager>();
		new GameObject("IAPManager").AddComponent<IAPManager>();
		new GameObject("RankingManager").AddComponent<RankingManager>();
		new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
		new GameObject("Calbevia").AddComponent<Calbevia>();
		TutorialManager tutorial = new GameObject("TutorialManager").AddComponent<TutorialManager>();
		tutorial.pieceManagerRef = pieces;
		Tutorial(tutorial, start, main, game, menus);
	}

	/// <summary>
	/// The tutorial's pages in the order a new player meets them: 0 the start screen; 1-22 the first
	/// game (1 after the curtain, 2-8 the customers, 9-20 the swipes and the column, row and bomb
	/// specials, 21 "well done", 22 hands the game back until it ends); 23 its results; 24-33 the
	/// gacha's free spin; 34-36 the play menu's power-ups; 37 the next game's pause button; 38 its
	/// results end the tutorial. TutorialPart_01's +21 (1 to 22: a player who has been through the
	/// gacha gets the game back) and Gacha_02's +3 (26 to 29: no second free spin) land here. The
	/// in-game skip's fixed index 13 cannot: 14 pages offer the skip and page 0 is the start screen,
	/// so the round's end takes a skipped tutorial on to the results (GamePlaySceneManager.endGame).
	/// </summary>
	static readonly string[] tutorialOrder = { "00", "01", "03", "04", "05", "06", "07", "08", "09",
		"11_IntroA", "11_IntroB", "11", "12", "13", "15", "14", "15_A", "17", "16", "19", "18", "21", "19_B",
		"20", "Gacha_00", "Gacha_01", "Gacha_02", "Gacha_03", "Gacha_04", "Gacha_05", "Gacha_06", "Gacha_07",
		"Gacha_08", "Part2_00", "Part2_01", "Part2_02", "22", "02", "10" };

	// pages the game's buttons or the guided swipe move on; the others get a next button
	static readonly string[] tutorialWaits = { "00", "01", "02", "10", "12", "14", "16", "18", "20", "22",
		"Gacha_00", "Gacha_03", "Gacha_04", "Part2_00", "Part2_01", "Part2_02" };

	/// <summary>The tutorial's pages, each pointing at the objects its code and text are about.</summary>
	static void Tutorial(TutorialManager tutorial, StartSplashScene start, MainScene main, GameScene game, MenuManager menus)
	{
		Transform seats = game.gamePlaySceneManager.transform.Find("Seats");
		targetScript customer = seats.Find("cPlaceHolder1").GetComponent<targetScript>();
		Transform pieces = tutorial.pieceManagerRef.transform;
		GachaMenu gacha = menus.gachaMenu;
		PlayMenu play = menus.playMenu;
		GameObject playButton = play.transform.Find("playButton").gameObject, closeButton = play.transform.Find("closeButton").gameObject;
		playButton.AddComponent<Image>();
		closeButton.AddComponent<Image>();
		Func<AbilityConfigId, GameObject> powerUp = id => play.abilityButtons.First(b => b.abilityConfigId == id).gameObject;
		object[] fields = {
			"00", "playButton", start.playButton.gameObject,
			"01", "numberOfUniqueCharBeforeGacha", 4, // a new player's customers
			"02", "interactableGO", game.uiPanel.transform.Find("pauseButton").gameObject,
			"04", "prevTarget", customer,
			"04", "interactableTarget", customer,
			"05", "inGameManager", game.gamePlaySceneManager.gameObject,
			"05", "interactableTarget", customer,
			"06", "custDetailCloseButton", menus.characterInfoMenu.transform.Find("closeButton").GetComponent<Button>(),
			"10", "continuePauseButton", menus.resultsMenu.transform.Find("continueButton").gameObject,
			"14", "tempChangePieceLogic", pieces.GetComponent<JSFVerticalPiece>(),
			"16", "tempChangePieceLogic", pieces.GetComponent<JSFHorizontalPiece>(),
			"20", "interactableGO", menus.resultsMenu.transform.Find("continueButton").gameObject,
			"20", "toHideRePlayButton", menus.resultsMenu.transform.Find("replayButton").gameObject,
			"22", "playButton", playButton,
			"22", "allToTicksGo", new System.Collections.Generic.List<GameObject> { powerUp(AbilityConfigId.VerBomb), powerUp(AbilityConfigId.HorBomb) },
			"22", "toDeactivateGO", new System.Collections.Generic.List<GameObject> { playButton, closeButton },
			"22", "powerDesc", play.powerupDescription,
			"Gacha_00", "interactableGO", main.uiPanel.transform.Find("gachaButton").gameObject,
			"Gacha_02", "numberOfUniqueCharBeforeGacha", 4,
			"Gacha_03", "interactableGO", gacha.transform.Find("coinSpinButton").gameObject,
			"Gacha_03", "spinDescription", gacha.coinSpinButtonText,
			"Gacha_04", "gachaAcceptBtn", menus.gachaResultMenu.transform.Find("acceptButton").gameObject,
			"Gacha_06", "interactableGO", gacha.titleText.gameObject,
			"Gacha_07", "interactableGO", gacha.transform.Find("closeButton").gameObject,
			"Part2_00", "interactableGO", gacha.transform.Find("closeButton").gameObject,
			"Part2_01", "interactableGO", main.uiPanel.transform.Find("playButton").gameObject,
			"Part2_02", "interactableGO", powerUp(AbilityConfigId.VerBomb),
		};
		tutorial.tPList = new System.Collections.Generic.List<TutorialPage>();
		foreach (string id in tutorialOrder)
		{
			Type type = typeof(TutorialPage).Assembly.GetType("TutorialPart_" + id);
			TutorialPage page = (TutorialPage)Add(tutorial.gameObject, type.Name, type);
			tutorial.tPList.Add(page);
			page.speechText = Add<Text>(page.gameObject, "speechText");
			for (int i = 0; i < fields.Length; i += 3)
				if ((string)fields[i] == id)
					type.GetField((string)fields[i + 1]).SetValue(page, fields[i + 2]);
			if (!tutorialWaits.Contains(id))
			{
				Button next = Add<Button>(page.gameObject, "nextButton");
				if (id == "06") // the customer's details close with the page
					next.onClick.AddPersistentListener(menus.characterInfoMenu, "onCloseButtonClick");
				next.onClick.AddPersistentListener(page, "toNextPage");
				if (type.GetField("nextButtonGO") != null)
					type.GetField("nextButtonGO").SetValue(page, next.gameObject);
			}
			if (id == "01") // its tap after the curtain: a button of its own
				((TutorialPart_01)page).interactableGO = Add<Button>(page.gameObject, "curtainButton").gameObject;
			if (type.GetField("skipButtonText") != null)
				Add<Button>(page.gameObject, "skipButton").onClick.AddPersistentListener(page, "inGameSkipButtonPressed");
			if (type.GetField("fingerPointer") != null)
			{
				GameObject finger = Child(page.gameObject, "fingerPointer");
				Child(Child(finger, "PosOff"), "Pointer").AddComponent<SpriteRenderer>();
				type.GetField("fingerPointer").SetValue(page, finger);
			}
			Fill(page);
		}
	}

	/// <summary>The game board: the seats, the match-3 manager and its piece definitions.</summary>
	static GameObject BuildBoard(GameScene game, GameObject prefabs)
	{
		GameObject manager = Child(game.scenePanel, "GPSManager");
		game.gamePlaySceneManager = manager.AddComponent<GamePlaySceneManager>();
		game.gamePlaySceneManager.customerPrefab = Customer(prefabs);
		GameObject sushi = Child(prefabs, "FlyingSushi");
		sushi.tag = "FlyingSushi";
		sushi.AddComponent<SpriteRenderer>();
		sushi.AddComponent<SushiToMouthScript>().speedOfTransition = 0.5f;
		game.gamePlaySceneManager.flyingSushiPrefab = sushi;
		GameObject coin = Child(prefabs, "Coin");
		coin.tag = "SpawnCoin";
		coin.AddComponent<SpriteRenderer>();
		game.gamePlaySceneManager.coinPrefab = coin;
		Fill(game.gamePlaySceneManager);
		game.gamePlaySceneManager.chainBox.AddComponent<Animator>().AddState("ComboBox 1", 0.5f);
		GameObject seats = Child(manager, "Seats");
		GameObject board = Child(seats, "GameManagerPanel");
		GameObject orb = Child(prefabs, "PowerOrb");
		orb.AddComponent<SpriteRenderer>();
		orb.AddComponent<PowerOrb>().speed = 10f;
		board.AddComponent<JSFGameManager>().powerOrbEffect = orb;
		game.jsfWinningConditions = board.AddComponent<JSFWinningConditions>();
		GameObject pieces = Child(board, "PiecesManager");
		pieces.AddComponent<JSFVerticalPiece>();
		pieces.AddComponent<JSFHorizontalPiece>();
		pieces.AddComponent<JSFBombPiece>();
		pieces.AddComponent<JSFRainbowPiece>();
		pieces.AddComponent<JSFSpecialFive>();
		for (int i = 0; i < 4; i++)
		{
			GameObject seat = Child(seats, "cPlaceHolder" + i);
			seat.tag = "cPlaceHolder" + i;
			seat.transform.localPosition = new Vector3(i * 2 - 3, 6, 0);
			targetScript target = seat.AddComponent<targetScript>();
			target.inGameManager = manager;
			target.jsfGameManager = board;
			Child(seat, "Damage").AddComponent<DamageScript>();
			Child(seat, "mouthPos").AddComponent<SpriteRenderer>();
			Child(seat, "targetImg");
			target.dialogueBox = Child(seat, "DialogueBox");
			target.dialogueBox.SetActive(false);
			RandomizeDialogue lines = Add<Text>(Child(target.dialogueBox, "Dialogue"), "Text").gameObject.AddComponent<RandomizeDialogue>();
			lines.randomSeatString = new System.Collections.Generic.List<string> { "Irasshaimase!", "I'm starving!", "Sushi, please!" };
			lines.randomStrings = new System.Collections.Generic.List<string> { "Yummy!", "More, more!", "Delicious!" };
			lines.randomLeaveSeatString = new System.Collections.Generic.List<string> { "Gochisousama!", "I'm full!", "Thank you!" };
			seat.AddComponent<Button>().onClick.AddPersistentListener(target, "onCustomerPress");
		}
		return pieces;
	}

	/// <summary>The customer prefab: its sprite, mouth, skill icon and life bars.</summary>
	static GameObject Customer(GameObject prefabs)
	{
		GameObject customer = Child(prefabs, "Customer");
		NormalCustomerClass c = customer.AddComponent<NormalCustomerClass>();
		Child(customer, "CharSprite").AddComponent<SpriteRenderer>();
		GameObject mouth = Child(customer, "mouthPos");
		mouth.AddComponent<SpriteRenderer>();
		mouth.SetActive(false);
		Child(customer, "skillDisplay").AddComponent<SpriteRenderer>();
		GameObject life = Child(customer, "Life");
		c.maxIndicator = Child(life, "maxIndicator");
		c.remainingLifeIndicator = Child(life, "remainingLifeIndicator");
		c.remainingLifeIndicator.transform.localScale = new Vector3(0, 1, 1);
		c.remainingLifeBufferIndicator = Child(life, "remainingLifeBufferIndicator");
		c.lifeLayer = Child(life, "lifeLayer");
		c.lifeLayerSplit = Child(prefabs, "LifeLayerSplit");
		return customer;
	}

	/// <summary>
	/// The gacha result: the objects its code finds by name, the buttons whose images it dims, its
	/// art (stars, bubbles, effects) as labels, and the show animation whose end brings the effects,
	/// the spin-again button and the refund.
	/// </summary>
	static void GachaResult(GachaResultMenu result, GameObject prefabs)
	{
		GameObject menu = result.gameObject;
		DiamondPanel diamonds = Add<DiamondPanel>(menu, "DiamondPanel");
		diamonds.amountText = Add<Text>(diamonds.gameObject, "diamondAmountText");
		CoinPanel coins = Add<CoinPanel>(menu, "CoinPanel");
		coins.amountText = Add<Text>(coins.gameObject, "coinAmountText");
		result.spinAgainButton = Child(menu, "ReSpinButton");
		result.spinAgainButton.AddComponent<Image>();
		Add<Text>(result.spinAgainButton, "Text");
		Add<Image>(result.spinAgainButton, "Image");
		result.shareButton = Child(menu, "shareButton");
		result.shareButton.AddComponent<Image>();
		result.shareButton.AddComponent<Button>().onClick.AddPersistentListener(result, "shareContent");
		result.confettiEffect = Child(prefabs, "Confetti");
		result.confettiEffect.AddComponent<Text>().text = "(confetti)";
		Fill(result);
		GameObject[] stars = { result.oneStarGameObject, result.twoStarGameObject, result.threeStarGameObject, result.fourStarGameObject, result.fiveStarGameObject };
		for (int i = 0; i < stars.Length; i++)
			stars[i].AddComponent<Text>().text = new string('*', i + 1);
		result.rayEffect.AddComponent<Text>().text = "(rays)";
		result.isMaxedGO.AddComponent<Text>().text = "MAX";
		result.newText.transform.SetParent(result.newGO.transform);
		result.upLevelText.transform.SetParent(result.levelUpGO.transform);
		Animator animator = menu.GetComponent<Animator>();
		animator.AddState("GachaResultShow", 1f, "addRayEffect", "addConfettiEffect", "showSpinAgainButton", "showGachaRefund");
		animator.defaultState = "GachaResultShow";
	}

	static T Scene<T>(GameObject canvas, string name) where T : Scene
	{
		GameObject root = Child(canvas, name);
		T scene = root.AddComponent<T>();
		scene.uiPanel = Child(root, "UI");
		scene.scenePanel = Child(root, "Panel");
		return scene;
	}

	static AbilityButton AbilityButton(GameObject menu, AbilityConfigId id)
	{
		AbilityButton ability = Add<AbilityButton>(menu, id.ToString());
		// the stock count sits on its badge, hidden with it
		ability.inventoryBg = Add<RawImage>(ability.gameObject, "inventoryBg");
		ability.inventoryCountText = Add<Text>(ability.inventoryBg.gameObject, "inventoryCountText");
		// the tutorial's power-up page looks for the tick by this name
		ability.tickImage = Add<Image>(ability.gameObject, "PowerTick");
		ability.tickImage.sprite = Resources.Load<Sprite>("PowerTick");
		Fill(ability);
		ability.abilityConfigId = id;
		ability.gameObject.AddComponent<Button>().onClick.AddPersistentListener(ability, "onClick");
		return ability;
	}

	static readonly Regex handler = new Regex("^on(\\w+?)(Button)?Click(ed)?$|^\\w+Btn$");

	/// <summary>
	/// Fills a component's empty inspector fields as its level file would: a child object named
	/// after each UI field (under parent, default the component's own object), a button for each
	/// click handler (named after the field it is for, else after the handler), with the button's
	/// text under it, and blank art for textures and sprites. "field=handler" pairs name the
	/// handlers whose button field does not follow the naming.
	/// </summary>
	public static T Fill<T>(T part, GameObject parent = null, params string[] buttons) where T : Component
	{
		parent = parent ?? part.gameObject;
		Type type = part.GetType();
		foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Match match = handler.Match(method.Name);
			if (method.GetParameters().Length > 0 || method.ReturnType != typeof(void) || !match.Success)
				continue;
			string pair = buttons.FirstOrDefault(b => b.EndsWith("=" + method.Name));
			string name = pair != null ? pair.Split('=')[0] : match.Groups[1].Success && match.Groups[1].Length > 0 ? char.ToLower(match.Groups[1].Value[0]) + match.Groups[1].Value.Substring(1) + "Button" : method.Name;
			FieldInfo field = type.GetField(name);
			GameObject obj = field == null ? null : field.GetValue(part) as GameObject ?? (field.GetValue(part) as Component)?.gameObject;
			obj = obj ?? Child(parent, name);
			Button button = obj.GetComponent<Button>() ?? obj.AddComponent<Button>();
			button.onClick.AddPersistentListener(part, method.Name);
			if (field != null)
				field.SetValue(part, field.FieldType == typeof(GameObject) ? (object)obj : button);
		}
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(part) != null && !(field.GetValue(part) is UnityEngine.Object o && o == null))
				continue;
			Type kind = field.FieldType;
			if (kind == typeof(Texture) || kind == typeof(Sprite))
				field.SetValue(part, kind == typeof(Sprite) ? (object)Resources.Load<Sprite>(field.Name) : Resources.Load<Texture>(field.Name));
			else if (kind == typeof(GameObject))
				field.SetValue(part, Child(parent, field.Name));
			else if (kind == typeof(Transform))
				field.SetValue(part, Child(parent, field.Name).transform);
			else if (kind == typeof(Text) || kind == typeof(Button) || kind == typeof(RawImage) || kind == typeof(Image) || kind == typeof(Toggle) || kind == typeof(ScrollRect))
			{
				Transform owner = field.Name.EndsWith("ButtonText") ? parent.transform.Find(field.Name.Substring(0, field.Name.Length - 4)) : null;
				field.SetValue(part, Add(owner != null ? owner.gameObject : parent, field.Name, kind));
			}
		}
		return part;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return (T)Add(parent, name, typeof(T));
	}

	static Component Add(GameObject parent, string name, Type type)
	{
		return Child(parent, name).AddComponent(type);
	}
}

/// <summary>
/// What an animation clip's curves do to objects: the splash's show animation switches on the
/// title and its buttons when it ends.
/// </summary>
public class AnimationCurves : MonoBehaviour
{
	public GameObject[] objects;

	void activate()
	{
		foreach (GameObject obj in objects)
			obj.SetActive(true);
	}
}
