/*
 * Runs the gameplay scene. startScene clears callbacks that other menus may have registered,
 * routes completed in-app purchases to onBoughtDiamond, and points the winning-conditions
 * game-over hook at the scene held by GameState before resetting the gameplay manager. endGame
 * starts a coroutine that waits for the score and effects to settle, then ends the game, submits
 * the ranking score and shows the results menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameScene : Scene {
	public const string SCENE_NAME = "Game";

	public JSFWinningConditions jsfWinningConditions;
	public GamePlaySceneManager gamePlaySceneManager;

	public ComboPopUp comboPopUp;
	public ChainPopUp chainPopUp;

	public Text scoreIndicator;

	JSFGameManager gm {
		get {
			return JSFUtils.gm;
		}
	}

	void Awake(){
		sceneName = SCENE_NAME;
		// Starts hidden; the base startScene shows uiPanel again.
		uiPanel.SetActive(false);
	}

	public override void startScene(){
		base.startScene();

		GameState.instance.showBannerAd(false);

		Debug.Log("game scene");

		// Nulls out callbacks other screens may have set, so none of them fire while this scene
		// runs.
		GameState.instance.onSushiLoginSuccessCBFunc = null;

		GameState.instance.onLoadServerDataFunc = null;
		GameState.instance.onBannerAdLoadedFunc = null;

		MenuManager.instance.messageMenu.onMessageCountUpdateFunc = null;
		MenuManager.instance.buyDiamondMenu.doFriendsButtonClickFunc = null;
		MenuManager.instance.calbeviaRewardMenu.showCalbeviaUIFunc = null;
		MenuManager.instance.videoRewardMenu.claimVideoAdGetGachaFunc = null;
		MenuManager.instance.friendsMenu.onInvitedFriendCBFunc = null;
		MenuManager.instance.gachaMenu.onGachaMenuCloseFunc = null;

		IAPManager.instance.onBoughtFunc = onBoughtDiamond;
		Calbevia.Instance.OnCloseFunc = null;
		Calbevia.Instance.OnUserNotFoundErrorFunc = null;

		MenuManager.instance.showResourcePanel(false);

		jsfWinningConditions.onGameOverFunc = GameState.instance.gameScene.endGame;

		// Called directly, so the gameplay manager is reset on every start.
		onSceneReady();
	}

	public override void onSceneReady(){
		base.onSceneReady();

		// The state is set before init runs.
		gamePlaySceneManager.currentState = GamePlaySceneManager.GPSMState.justActive;
		gamePlaySceneManager.init();

		if(GameState.instance.eligibleToShowAd()){
			GameState.instance.requestInterstitialAd();
		}
	}

	public override void endScene(){
		Screen.sleepTimeout = SleepTimeout.SystemSetting;	

		base.endScene();
	}

	public override void updateLocale(){
		comboPopUp.updateLocale();
		chainPopUp.updateLocale();
	}

	public void endGame(){
		StartCoroutine(waitForScoreEnd());
	}

	IEnumerator waitForScoreEnd(){
		// Polls once per frame until the chain box has left its "ComboBox 1" animation state, the
		// displayed animScore has caught up with score, and no objects tagged SpawnCoin or
		// FlyingSushi remain.
		while(gamePlaySceneManager.chainBox.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ComboBox 1") || 
			gamePlaySceneManager.score != gamePlaySceneManager.animScore ||
			GameObject.FindGameObjectsWithTag("SpawnCoin").Length > 0 ||
			GameObject.FindGameObjectsWithTag("FlyingSushi").Length > 0){
			yield return null;
		}

		yield return new WaitForSeconds(1f);

		gm.gameState = JSFGameState.GameOver;
		gamePlaySceneManager.endGame();

		RankingManager.instance.updateRankingScore(GameState.instance.lastCoinsGained);

		MenuManager.instance.resultsMenu.showMenu();

		if(TutorialManager.instance.tutorialActive){
			TutorialManager.instance.openNextTutorialPage();
		}
		
		uiPanel.SetActive(false);

		if(GameState.instance.eligibleToShowAd()){
			if(GameState.instance.isShowInterstitialWhenGameEnds){
				GameState.instance.ShowInterstitialAd();
			}
			// Flips on each eligible game end, so the interstitial shows every other time. For
			// example, true shows the ad and becomes false; the next end shows nothing and sets it
			// back to true.
			GameState.instance.isShowInterstitialWhenGameEnds = !GameState.instance.isShowInterstitialWhenGameEnds;
		}
	}

	public void onBoughtDiamond(string itemId){
		IAPConfigId iapConfigId = IAPCollection.GetIAPConfigId(itemId);
		// The same diamondValue is added to the balance and shown in the thanks menu, and the data
		// is then saved to the server.
		GameState.instance.me.setDiamond(GameState.instance.me.diamond + IAPCollection.iapConfigs[iapConfigId].diamondValue);
		MenuManager.instance.buyDiamondMenu.updateAdsText();
		MenuManager.instance.thanksMenu.showMenu(ThanksEnum.ReceiveDiamonds, IAPCollection.iapConfigs[iapConfigId].diamondValue);
		GameState.instance.askedToOverwriteData = false;
		GameState.instance.saveDataToServer();
	}
}
