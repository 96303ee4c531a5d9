/*
 * Runs the title splash. Awake hides the buttons, title image and version text. The first
 * onSceneReady plays ShowSplash, shows the language menu if asked and starts the background music,
 * guarded by isInit. endScene plays HideSplash and defers base.endScene by 1.5 seconds. startScene
 * clears the callback slots MainScene fills, so no main scene handler runs while the splash is up,
 * and keeps Calbevia's close callback pointing here. Play goes to the game scene during the
 * tutorial and to the main scene otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartSplashScene : Scene
{
	public const string SCENE_NAME = "Start";
	
	public Texture titleLogoEN;
	public Texture titleLogoKOR;
	public GameObject titleImage;
	public Button playButton;
	public Button dataTransferButton;
	public Text playButtonText;
	public Text dataTransferButtonText;
	public Text versionText;
	public Animator splashSceneAnimator;
	
	void Awake()
	{
		this.sceneName = StartSplashScene.SCENE_NAME;

		this.uiPanel.SetActive(false);
		versionText.text = "v1.53";
		this.playButton.gameObject.SetActive(false);
		this.dataTransferButton.gameObject.SetActive(false);
		this.titleImage.SetActive(false);
		this.versionText.gameObject.SetActive (false);
	}
	
	public override void startScene()
	{
		base.startScene();

		Debug.Log("start splash");

		// isInit is set only inside onSceneReady's first pass, so it is true here only on a return
		// visit. onSceneReady then runs its base part and skips the splash setup.
		if(this.isInit) {
			onSceneReady();
		}

		//setup callback
		GameState.instance.onSushiLoginSuccessCBFunc = null;
		GameState.instance.onLoadServerDataFunc = null;
		GameState.instance.onBannerAdLoadedFunc = null;
		MenuManager.instance.messageMenu.onMessageCountUpdateFunc = null;
		MenuManager.instance.buyDiamondMenu.doFriendsButtonClickFunc = null;
		MenuManager.instance.calbeviaRewardMenu.showCalbeviaUIFunc = null;
		MenuManager.instance.videoRewardMenu.claimVideoAdGetGachaFunc = null;
		MenuManager.instance.friendsMenu.onInvitedFriendCBFunc = null;
		MenuManager.instance.gachaMenu.onGachaMenuCloseFunc = null;

		IAPManager.instance.onBoughtFunc = null;

		// This is the only Calbevia slot kept. Closing Calbevia, for example after opening it from
		// the data transfer button, calls this scene's handler.
		Calbevia.Instance.OnCloseFunc = onCalbeviaClose;
		Calbevia.Instance.OnUserNotFoundErrorFunc = null;
		Calbevia.Instance.OnNotifyCountUpdateFunc = null;
	}
	
	public override void onSceneReady()
	{
		base.onSceneReady();

		if(isInit == false) {			
			Debug.Log("scene is ready");

			this.splashSceneAnimator.Play("ShowSplash");
			Debug.Log ("playing splash screen");
			if(GameState.instance.askForLanguage) {
				MenuManager.instance.languageMenu.showMenu();
			}

			AudioManager.Instance.PlayBgm("kirakira", DefaultVolume:1f, Loop:true);

			this.isInit = true;
		}

	}
	
	public override void endScene()
	{
		// Both buttons are disabled before the hide animation so they can't be clicked during the
		// 1.5-second wait.
		this.playButton.interactable = false;
		this.dataTransferButton.interactable = false;
		this.splashSceneAnimator.Play("HideSplash");

		StartCoroutine(waitForCoseAnimation(1.5f));
	}

	private IEnumerator waitForCoseAnimation(float length)
	{
		yield return new WaitForSeconds(length);	
		
		// The scene ends only after the delay, so HideSplash has that long to play.
		base.endScene();
	}

	public void onCalbeviaClose () {
		MenuManager.instance.blockerHideAll(false, true);
	}
	
	public void onStartSplashPlayClicked()
	{
		if(TutorialManager.instance.tutorialActive == true) {
			GameState.instance.goToScene(GameState.instance.gameScene);

		}

		else if(TutorialManager.instance.tutorialActive == false) {
			GameState.instance.goToScene(GameState.instance.mainScene);

		}
	}

	public void onDataTransferClicked()
	{
		// With an access token the data is fetched directly. Without one, Calbevia opens so the
		// player can sign in first.
		if(GameState.instance.me.calbeviaAccessToken != null) {
			MenuManager.instance.blockerHideAll(true, true);
			GameState.instance.retrieveDataFromServer(GameState.instance.onRetrieveDataError);
		} else {
			Calbevia.Instance.Open();
			MenuManager.instance.blockerHideAll(true, false);
		}
	}

	public override void updateLocale()
	{
        this.playButtonText.text = Language.Get("PLAY");
        this.dataTransferButtonText.text = Language.Get("DATA_TRANSFER");

        // Only the Korean locale gets the Korean logo; every other locale gets the English one.
        switch (GameState.instance.me.localeConfigId)
        {
			case LocaleConfigId.Korean:
				titleImage.GetComponent<RawImage>().texture = titleLogoKOR;
			break;
		default:
			titleImage.GetComponent<RawImage>().texture = titleLogoEN;
			break;
        }
	}
}
