/*
 * Shows the outcome of one gacha spin: a star group for the result's rarity, its image, and a
 * bubble reading new, maxed or level up, chosen by levelStatusCheck. Both showMenu overloads store
 * the config id, callbacks and status in fields that later button handlers read. The six-argument
 * overload also sets the respin price and currency and keeps onUnlockTypeGachaDelegate, whose
 * presence marks a status spin. Accepting closes the menu, reports the unlock, destroys spawned
 * effects and records gacha-count achievements. When any Calbevia achievement is newly set, it
 * then asks the main scene to check them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaResultMenu : Menu {
	/// <summary>
	/// Receives the config id and isByGachaMenu flag stored by showMenu, and is called from
	/// onAcceptButtonClicked.
	/// </summary>
	public delegate void OnUnlockGachaDelegate (string gachaConfigId, bool isByGachaMenu);
	/// <summary>
	/// Non-null marks a status spin: it enables respin in showSpinAgainButton, gates the refund
	/// panel, and runs after accept on spin again.
	/// </summary>
	public delegate void OnUnlockTypeGachaDelegate ();
	public delegate void OnGachaResultMenuClose ();

	public OnUnlockGachaDelegate onUnlockGachaDelegate;
	public OnUnlockTypeGachaDelegate onUnlockTypeGachaDelegate;
	public OnGachaResultMenuClose onGachaResultMenuCloseFunc;

	public GameObject oneStarGameObject;
	public GameObject twoStarGameObject;
	public GameObject threeStarGameObject;
	public GameObject fourStarGameObject;
    public GameObject fiveStarGameObject;
    public GameObject confettiEffect;
    public GameObject rayEffect;

	public Image gachaResultBodyImage;
	public Text acceptButtonText;
	public Text shareButtonText;
	public Text upLevelText;
	public Text newText;

	public GameObject spinAgainButton;
	public GameObject shareButton;

	public Sprite coinImage;
	public Sprite diamondImage;

	public GameObject levelUpGO;
	public GameObject newGO;
	public GameObject isMaxedGO;

	private string gachaConfigId;
	private bool isByGachaMenu;
	/// <summary>
	/// Set by addConfettiEffect and destroyed on accept. rayEffect is only toggled, never
	/// instantiated.
	/// </summary>
	private GameObject tempConfetti;
	private GameObject tempRay;

	/// <summary>
	/// Cached by showMenu and read later by addRayEffect and doShareContent, so those must run
	/// after a showMenu call.
	/// </summary>
	private GachaConfig gachaConfig;

	/// <summary>
	/// 0 shows the new bubble, 1 shows the maxed bubble and allows the refund panel, and any other
	/// value shows level up.
	/// </summary>
	private int levelStatusCheck;

	public void showMenu (string gachaConfigId, bool isByGachaMenu, OnUnlockGachaDelegate onUnlockGachaDelegate, int levelStatusCheck) {
		this.gachaConfigId = gachaConfigId;
		this.isByGachaMenu = isByGachaMenu;
		this.onUnlockGachaDelegate = onUnlockGachaDelegate;
		// Clearing this makes the result count as a coin spin for showSpinAgainButton and turns
		// off the refund check.
		this.onUnlockTypeGachaDelegate = null;
		this.levelStatusCheck = levelStatusCheck;


		// The same menu object is reused between spins, and updateBubbleBox and showStars only
		// switch items on, so everything is hidden first.
		levelUpGO.SetActive (false);
		newGO.SetActive (false);
		isMaxedGO.SetActive (false);
		rayEffect.SetActive(false);

		hideAllStars ();

		spinAgainButton.SetActive (false);

		gachaConfig = GachaCollection.gachaConfigs [gachaConfigId];
		showStars (gachaConfig.rarity);
		gachaResultBodyImage.sprite = Resources.Load<Sprite> (gachaConfig.textureFileName);
		updateDiamondAndCoinPanels ();
		updateBubbleBox ();
		showMenu ();
	}

	public void showMenu (string gachaConfigId, bool isByGachaMenu, OnUnlockGachaDelegate onUnlockGachaDelegate, OnUnlockTypeGachaDelegate onUnlockTypeGachaDelegate, bool diamondSpin, int levelStatusCheck) {
		if (diamondSpin) {
			// The respin price and icon are found by the child paths ReSpinButton/Text and
			// ReSpinButton/Image; renaming those children breaks these lookups.
			transform.Find ("ReSpinButton/Text").GetComponent<Text> ().text = GameUtil.formatInteger (GachaMenu.DIAMOND_SPIN_COST);
			transform.Find ("ReSpinButton/Image").GetComponent<Image> ().sprite = diamondImage;
		} else {
			transform.Find ("ReSpinButton/Text").GetComponent<Text> ().text = GameUtil.formatInteger (GachaMenu.COIN_SPIN_COST);
			transform.Find ("ReSpinButton/Image").GetComponent<Image> ().sprite = coinImage;
		}

		this.gachaConfigId = gachaConfigId;
		this.isByGachaMenu = isByGachaMenu;
		this.onUnlockGachaDelegate = onUnlockGachaDelegate;
		this.onUnlockTypeGachaDelegate = onUnlockTypeGachaDelegate;
		this.levelStatusCheck = levelStatusCheck;


		levelUpGO.SetActive(false);
		newGO.SetActive(false);
		isMaxedGO.SetActive (false);
		rayEffect.SetActive(false);

		hideAllStars ();

		spinAgainButton.SetActive (false);

		gachaConfig = GachaCollection.gachaConfigs [gachaConfigId];
		showStars (gachaConfig.rarity);
		gachaResultBodyImage.sprite = Resources.Load<Sprite> (gachaConfig.textureFileName);
		updateDiamondAndCoinPanels ();
		updateBubbleBox ();
		showMenu ();
	}

	public void hideAllStars () {
		oneStarGameObject.SetActive (false);
		twoStarGameObject.SetActive (false);
		threeStarGameObject.SetActive (false);
		fourStarGameObject.SetActive (false);
		fiveStarGameObject.SetActive (false);
	}

	/// <summary>
	/// Enables one star group for rarity 1 to 5; any other value leaves every group hidden, since
	/// the callers hid them first.
	/// </summary>
	public void showStars (int gRarity) {
		switch (gRarity) {
        case 1:
            oneStarGameObject.SetActive(true);
            break;
        case 2:
            twoStarGameObject.SetActive(true);
            break;
        case 3:
            threeStarGameObject.SetActive(true);
            break;
        case 4:
            fourStarGameObject.SetActive(true);
			break;
        case 5:
            fiveStarGameObject.SetActive(true);
			break;
		}
	}

	public void onSpinAgainButtonClicked () {
		// Accept runs first, so the result is recorded and the menu closed before the status-spin
		// callback fires.
		onAcceptButtonClicked ();
		if (onUnlockTypeGachaDelegate != null) {
			onUnlockTypeGachaDelegate ();
		}
		spinAgainButton.SetActive(false);
	}

	/// <summary>
	/// Sets up the share and respin buttons. A coin spin shows respin greyed and non-interactable
	/// with the coin price; a status spin enables both buttons; an active tutorial then greys and
	/// locks both in either case.
	/// </summary>
	public void showSpinAgainButton () {
		//check if it is spin again for status gacha. Coin spin for 5k

		if (onUnlockTypeGachaDelegate == null) {//coin spin
			shareButton.SetActive (true);
			shareButton.GetComponent<Button> ().interactable = true;
			Color tempcolor = shareButton.GetComponent<Image> ().color;
			tempcolor = new Color (100f, 100f, 100f, 1f);
			shareButton.GetComponent<Image> ().color = tempcolor;

			spinAgainButton.SetActive (true);
			spinAgainButton.GetComponent<Button> ().interactable = false;
			Color temp = spinAgainButton.GetComponent<Image> ().color;
			// Dividing by 255 turns the 0–255 grey into Unity's 0–1 Color range, and alpha 0.7
			// gives the disabled look.
			temp = new Color (100f / 255f, 100f / 255f, 100f / 255f, 0.7f);
			spinAgainButton.GetComponent<Image> ().color = temp;
			transform.Find ("ReSpinButton/Text").GetComponent<Text> ().text = GameUtil.formatInteger (GachaMenu.COIN_SPIN_COST);
			transform.Find ("ReSpinButton/Image").GetComponent<Image> ().sprite = coinImage;
			
		} else {//status spin
			shareButton.SetActive (true);
			shareButton.GetComponent<Button> ().interactable = true;
			Color tempcolor = shareButton.GetComponent<Image> ().color;
			tempcolor = new Color (255f, 255f, 255f, 1f);
			shareButton.GetComponent<Image> ().color = tempcolor;

			spinAgainButton.SetActive (true);
			spinAgainButton.GetComponent<Button> ().interactable = true;
			Color temp = spinAgainButton.GetComponent<Image> ().color;
			temp = new Color (255f, 255f, 255f, 1f);
			spinAgainButton.GetComponent<Image> ().color = temp;
		}

		if (TutorialManager.instance.tutorialActive == true) {// condition for tutorial to disable button
			shareButton.SetActive (true);
			shareButton.GetComponent<Button> ().interactable = false;
			Color tempcolor = shareButton.GetComponent<Image> ().color;
			tempcolor = new Color (100f / 255f, 100f / 255f, 100f / 255f, 0.7f);
			shareButton.GetComponent<Image> ().color = tempcolor;

			spinAgainButton.SetActive (true);
			spinAgainButton.GetComponent<Button> ().interactable = false;
			// Reuses the share button's grey, so both locked buttons match.
			spinAgainButton.GetComponent<Image> ().color = tempcolor;
		}
	}

	/// <summary>
	/// Opens the refund menu only for a status spin whose result was already maxed
	/// (levelStatusCheck 1).
	/// </summary>
	public void showGachaRefund () {
		if (onUnlockTypeGachaDelegate != null) {// for status gacha
			if (levelStatusCheck == 1) {// is maxed, then trigger refund panel
				MenuManager.instance.gachaRefundMenu.showMenu ();
			}
		}
	}

	public void backCloseMenu () {
		onAcceptButtonClicked ();
	}

	public void onAcceptButtonClicked () {
		// Passing null skips the hide animation. When closing is allowed, onMenuClosed and
		// onGachaResultMenuCloseFunc therefore run before the unlock callback below.
		this.closeMenu (null);
		if (onUnlockGachaDelegate != null) {
			onUnlockGachaDelegate (gachaConfigId, isByGachaMenu);
		}
		hideAllStars ();

		if (tempConfetti != null) {
			Destroy (tempConfetti);
		}
		if (tempRay != null) {
			Destroy (tempRay);
		}

		//unlock achievements
		int count = AchievementCollection.googleAchievements.Count;
		// A Google achievement keyed on GACHA is earned once the unlocked gacha count reaches
		// requireValue. With requireValue 10, a count of 10 sets it and 9 does not. The Play
		// unlock is sent only when signed in and connected, but the local flag and server save
		// happen either way.
		for (int i = 0; i < count; i++) {
			AchievementConfigId achievementConfigId = AchievementCollection.googleAchievements [i];
			AchievementConfig achievementConfig = AchievementCollection.achievementConfigs [achievementConfigId];
			if (achievementConfig.requireKey == AchievementRequireKey.GACHA) {
				if (GameState.instance.me.getGachaUnlockedCount () >= achievementConfig.requireValue && !GameState.instance.me.hasAchievement(achievementConfigId)) {
					GameState.instance.me.setAchievement(achievementConfigId, false);
					if (GameState.instance.me.hasLoginToGoogle && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
						GooglePlayManager.instance.UnlockAchievementById(achievementConfig.achievementKey);
					}
					// Saves once per newly set achievement, so crossing several thresholds at once
					// triggers several saves.
					GameState.instance.saveDataToServer ();
				}
			}
		}

		bool haveCalbeviaAchievement = false;
		count = AchievementCollection.calbeviaAchievements.Count;
		for (int i = 0; i < count; i++) {
			AchievementConfigId achievementConfigId = AchievementCollection.calbeviaAchievements [i];
			AchievementConfig achievementConfig = AchievementCollection.achievementConfigs [achievementConfigId];
			if (achievementConfig.requireKey == AchievementRequireKey.GACHA) {
				// Calbevia achievements also need canClaimOnThisPlatform and are not sent anywhere
				// here; the flag below hands them to the main scene instead.
				if (AchievementCollection.canClaimOnThisPlatform(achievementConfigId) && GameState.instance.me.getGachaUnlockedCount () >= achievementConfig.requireValue && !GameState.instance.me.hasAchievement (achievementConfigId)) {
					GameState.instance.me.setAchievement (achievementConfigId, false);
					GameState.instance.saveDataToServer ();
					haveCalbeviaAchievement = true;
				}
			}
		}

		// Checked only when the current scene's name is "Main"; in any other scene nothing more is
		// triggered here.
		if (haveCalbeviaAchievement && GameState.instance.currentScene.sceneName == "Main") {
			GameState.instance.mainScene.checkCalbeviaAchievement ();
		}
	}

	/// <summary>
	/// Runs after the hide animation, or at once when closeMenu gets null, and then notifies
	/// onGachaResultMenuCloseFunc.
	/// </summary>
	protected override void onMenuClosed () {
		base.onMenuClosed ();
        if (onGachaResultMenuCloseFunc != null)
        {
            onGachaResultMenuCloseFunc();
        }
    }

	public void addConfettiEffect () {
        tempConfetti = Instantiate(confettiEffect);
        // With worldPositionStays set to false, the confetti keeps its prefab-local layout inside
        // the menu.
        tempConfetti.transform.SetParent (transform, false);
	}

	public void addRayEffect () {
		// Rarity 3, 4 or 5 shows the ray; 1, 2 or any other value hides it.
		switch (gachaConfig.rarity) {
        case 3:
			rayEffect.SetActive(true);
			break;
        case 4:
        rayEffect.SetActive(true);
			break;
        case 5:
        rayEffect.SetActive(true);
			break;
		default:
			rayEffect.SetActive(false);
			break;
		}
	}

	public void updateDiamondAndCoinPanels () {
		// Refreshes the DiamondPanel and CoinPanel children, found by name, so their shown
		// balances are current when the result opens.
		transform.Find("DiamondPanel").GetComponent<DiamondPanel>().updateDiamondAmountDisplay();		
		transform.Find("CoinPanel").GetComponent<CoinPanel>().updateCoinsAmountDisplay();	
	}

	public void updateBubbleBox () {
		if (levelStatusCheck == 0) {
			newGO.SetActive (true);
		} else if (levelStatusCheck == 1) {
			isMaxedGO.SetActive (true);
		} else {
			levelUpGO.SetActive (true);
		}
	}

    public void shareContent ()
    {
        // Runs as a coroutine because the screen can be read only after the frame finishes
        // rendering.
        StartCoroutine(doShareContent());
    }

    private System.Collections.IEnumerator doShareContent()
    {
        // Waiting for end of frame means ReadPixels captures the fully drawn screen, including
        // this menu.
        yield return new WaitForEndOfFrame();
       
        // Create a texture the size of the screen, RGB24 format

        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        // Read screen contents into the texture			
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // Apply commits the read pixels to the texture before it goes to the share intent.
        tex.Apply();


        Resources.UnloadUnusedAssets();
        AndroidSocialGate.StartShareIntent(Language.Get("SHARE"), gachaConfig.name, tex, string.Empty);

        // Each share allocates a full-screen texture and destroys it once the share intent has
        // been started.
        Destroy (tex);
        
   

    }

    public override void updateLocale () {
		upLevelText.text = Language.Get("LEVEL_UP") + "!";
		newText.text = Language.Get("NEW");
		acceptButtonText.text = Language.Get("CONTINUE");
		shareButtonText.text = Language.Get("SHARE");
	}
}
