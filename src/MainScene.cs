/*
 * Drives the main menu scene. startScene wires MainScene's handlers into the GameState,
 * MenuManager menus, IAPManager and Calbevia singletons, then calls onSceneReady. Once neither
 * Calbevia nor Facebook is initializing, onSceneReady refreshes the resource, ranking, friend and
 * Calbevia notification UI. It then starts the displayPopups coroutine, which queues the
 * start-of-visit popups and sets isInit. The Facebook-gated button handlers pass themselves as the
 * login success callback, so they retry after logging in. checkShowBannerAd decides banner
 * visibility and runs again when the gacha menus or Calbevia close; the banner is hidden when
 * gacha, Calbevia or the first-login video opens, or the scene ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class MainScene : Scene
{
	public const string SCENE_NAME = "Main";

	// ui
	public GameObject gnNotifyCountBg;         // 갬나미 알림숫자 컨네이너
	public Text gnNotifyLabel;                 // 갬나미 알림숫자

	public Text playButtonText;
	public Text customersButtonText;
	public Text friendsButtonText;
	public Text friendsPromotionText;
	public RawImage friendDiamondImage;
	public RawImage gnDiamondSprite;
	public Text gnFreeText;
	public RawImage newMessageImage;
	/// <summary>
	/// Reset to false on every startScene and set to true only when checkCalbeviaAchievement opens
	/// a reward menu.
	/// </summary>
	public bool hasCalbeviaRewardToShow;
	public RankingMenu rankingMenu;
	public Button googleButton;
	public Button calbeviaButton;

	// default
	void Awake()
	{
		this.sceneName = MainScene.SCENE_NAME;

		this.uiPanel.SetActive(false);
	}
	
	/// <summary>
	/// Each assignment below replaces whatever delegate was in that slot. StartSplashScene sets
	/// most of these slots back to null when it starts, so they must be filled again on every
	/// visit.
	/// </summary>
	public override void startScene()
	{
		base.startScene();
		this.hasCalbeviaRewardToShow = false;
		newMessageImage.gameObject.SetActive(false);

		// setup callback function
		GameState.instance.onSushiLoginSuccessCBFunc = new GameState.OnSushiLoginSuccessCB(this.OnSushiLoginSuccess);
		// Server data arriving calls onSceneReady again. That reruns the whole refresh and starts
		// another displayPopups pass.
		GameState.instance.onLoadServerDataFunc = new GameState.OnLoadServerData(onSceneReady);
		GameState.instance.onBannerAdLoadedFunc = new GameState.OnBannerAdLoaded(this.checkShowBannerAd);
		MenuManager.instance.messageMenu.onMessageCountUpdateFunc = new MessageMenu.OnMessageCountUpdate(this.onMessageCountUpdate);
		MenuManager.instance.buyDiamondMenu.doFriendsButtonClickFunc = new BuyDiamondMenu.DoFriendsButtonClick(this.onFriendsButtonClicked);
		MenuManager.instance.calbeviaRewardMenu.showCalbeviaUIFunc = new CalbeviaRewardMenu.ShowCalbeviaUI(this.showCalbeviaUI);
		MenuManager.instance.videoRewardMenu.claimVideoAdGetGachaFunc = new VideoRewardMenu.ClaimVideoAdGetGacha(this.claimVideoAdGetGacha);
		MenuManager.instance.friendsMenu.onInvitedFriendCBFunc = new FriendsMenu.OnInvitedFriendCB (this.updateFriendUI);

		MenuManager.instance.gachaMenu.onGachaMenuCloseFunc = new GachaMenu.OnGachaMenuClose(this.onGachaMenuClose);
		MenuManager.instance.gachaResultMenu.onGachaResultMenuCloseFunc = new GachaResultMenu.OnGachaResultMenuClose(this.onGachaResultMenuClose);

		IAPManager.instance.onBoughtFunc = new IAPManager.OnBought(this.onBoughtDiamond);

		Calbevia.Instance.OnCloseFunc = new Calbevia.OnCalbeviaClose(this.onCalbeviaClose);
		Calbevia.Instance.OnUserNotFoundErrorFunc = new Calbevia.OnUserNotFoundError(GameState.instance.onCalbeviaUserNotFound);
		Calbevia.Instance.OnNotifyCountUpdateFunc = new Calbevia.OnCalbeviaNotifyCountUpdate(this.updateGnNotifyCount);
		// Also called directly. If Calbevia or Facebook is still initializing it does nothing, and
		// the callback above is left to trigger it.
		this.onSceneReady();
	}
	
	public override void onSceneReady()
	{
		base.onSceneReady();

		// Continues only when neither Calbevia nor Facebook is still initializing. Otherwise it
		// does nothing, and the onLoadServerDataFunc registered in startScene can call it again
		// later.
		if (!GameState.instance.isInitializingCalbevia && (GameState.instance.fbState != FacebookState.IsInitializing)) {
			// update resource panel
			MenuManager.instance.updateCoinsAmountDisplay();
			MenuManager.instance.updateDiamondAmountDisplay();
			MenuManager.instance.energyPanel.updateEnergyAmountDisplay();
			
			// ranking
			rankingMenu.centerOnPlayerPanel();
			this.updateFriendUI();

			// calculate energy left and timestamp for next energy regen
			int energyRegenInSeconds = GameState.instance.nextEnergyRegenTimestamp - GameUtil.currentTimestamp();
			
			// update energy time display
			MenuManager.instance.energyPanel.updateEnergyTickDisplay(energyRegenInSeconds);
			
			// load FB friends data if possible
			if(FB.IsLoggedIn && GameState.instance.fbState == FacebookState.LoadedFbData)
			{
				GameState.instance.retrieveFBFriendsCB();
			}

			// When Calbevia data has loaded, the badge shows Calbevia's own count and the diamond
			// hint is hidden. Otherwise the badge is cleared with 0.
			if(Calbevia.Instance.loadServerDataStatus == GnLoadDataStatus.Loaded)
			{
				this.updateGnNotifyCount(Calbevia.Instance.notifyCount);
				this.gnDiamondSprite.gameObject.SetActive(false);
			}
			else
			{
				this.updateGnNotifyCount(0);
				// The Calbevia diamond hint shows only while Calbevia data isn't loaded and
				// OpenForBusiness isn't achieved.
				if(!GameState.instance.me.getAchievementStatus(AchievementConfigId.OpenForBusiness))
				{
					this.gnDiamondSprite.gameObject.SetActive(true);
				}
				else
				{
					this.gnDiamondSprite.gameObject.SetActive(false);
				}
			}

			// show resource panel after all the data is loaded
			MenuManager.instance.showResourcePanel(true);
			
			// Coming from the splash gives a 1.5-second delay before the popups. Every other
			// previous scene gives 0.1 seconds.
			if(GameState.instance.previousScene.sceneName == StartSplashScene.SCENE_NAME)
			{
				StartCoroutine(displayPopups(1.5f));
			}
			else
			{
				StartCoroutine(displayPopups(0.1f));
			}

		}

	}

	/// <summary>
	/// Popups are queued in this order after the delay: banner, ranking change, ranking ended,
	/// remove ads, review or Calbevia or video gacha, rating thanks, Calbevia achievement,
	/// announcement. During the tutorial none of them appear, but isInit is still set.
	/// </summary>
	private IEnumerator displayPopups(float length)
	{
		yield return new WaitForSeconds(length);
		// The resource panel is moved under menuPanel only after the delay has elapsed.
		MenuManager.instance.updateResourcePanelParent(MenuManager.instance.menuPanel);

		if(!TutorialManager.instance.tutorialActive){
			if(GameState.instance.eligibleToShowAd()){
				GameState.instance.requestAndShowBannerAd ();
			}

			if(GameState.instance.me.playCount >= 0){

				// show ranking dropped / rose popup
				if(RankingManager.instance.isRankingDropped)
				{
					MenuManager.instance.rankingNotificationMenu.showMenu(RankingNotificationType.RankingDropped);
				}
				else if(RankingManager.instance.isRankingIncreased)
				{
					MenuManager.instance.rankingNotificationMenu.showMenu(RankingNotificationType.RankingIncreased);
				}

				// show ranking ended popup
				if(GameState.instance.showRankingEndedError)
				{
					MenuManager.instance.errorMenu.showMenu(ErrorMsgType.RankingEndedConnect);
					// The flag is cleared right after showing, so the ranking-ended error appears
					// once.
					GameState.instance.showRankingEndedError = false;
				}

				// show remove ads intro prompt if eligible
				if(!GameState.instance.me.hasRemovedAds && !GameState.instance.me.hasShownRemoveAdsMenu && GameState.instance.eligibleToShowRemoveAdsMenu())
				{
					MenuManager.instance.removeAdsMenu.showMenu();
				}

				// ask to review the game 
				if(GameState.instance.previousScene != null && GameState.instance.previousScene.sceneName == "Game")
				{
					if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
						// This prompt doesn't depend on the Calbevia or video branch below, so it
						// can be queued together with one of them.
						if(GameState.instance.me.isAskRating == 0) {
							MenuManager.instance.askEnjoyingMenu.showMenu();
						} 
						// The Calbevia reward prompt is offered once ever. Otherwise the video
						// gacha confirm is offered at most once per session and once per day.
						if(!GameState.instance.me.getAchievementStatus(AchievementConfigId.OpenForBusiness) && !GameState.instance.me.hasAskedToSeeCalbeviaReward) {
							MenuManager.instance.calbeviaRewardMenu.showMenu(AchievementConfigId.Empty);
							GameState.instance.me.setHasAskedToSeeCalbeviaReward(true);
						} else if(!GameState.instance.hasRequestedToShowVideoGacha && !GameState.instance.me.getFirstLoginVideoGachaShownToday()) {
							// The session flag is set only when the confirm menu was actually
							// shown. If no Unity or Vungle ad was available, the next return from
							// the game tries again.
							if(this.displayConfirmShowVideoAdGetGacha(ConfirmMenuType.ConfirmFirstLoginShowVideoAdGetGacha)) {
								GameState.instance.hasRequestedToShowVideoGacha = true;
							}
						}
					} 
				}
					
				// thank's diamond popups
				if(GameState.instance.me.showRewardMsgForRating != 0)
				{
					// A value of 2 shows the feedback thanks and 1 shows the rating thanks, both
					// with 200 diamonds. Any other nonzero value shows nothing. The value isn't
					// changed here.
					if(GameState.instance.me.showRewardMsgForRating == 2)
					{
						MenuManager.instance.thanksMenu.showMenu(ThanksEnum.GiveFeedbackDiamonds, 200);
					}
					else if(GameState.instance.me.showRewardMsgForRating == 1)
					{
						MenuManager.instance.thanksMenu.showMenu(ThanksEnum.GiveRatingDiamonds, 200);
					}
				
				}
					
				// calbevia achievement popup
				this.checkCalbeviaAchievement ();
					
				// announcement
				if (GameState.instance.isShownAnnouncement == false && GameState.instance.announcementConfigs.Count > 0) {
					GameState.instance.checkShowAnnouncement();
				}
			}
				
		}
		
		// Set even when the tutorial suppressed every popup.
		isInit = true;
	}

	public override void endScene()
	{
		base.endScene();

		// The banner is hidden when leaving the main menu.
		GameState.instance.showBannerAd(false);
	}
	
	public override void updateLocale()
	{
		this.playButtonText.text = Language.Get("PLAY");
		this.customersButtonText.text = Language.Get("CUSTOMERS");
		this.friendsButtonText.text = Language.Get("FRIENDS");
		this.friendsPromotionText.text = Language.Get("FREE").ToUpper();
		this.gnFreeText.text = Language.Get("FREE").ToUpper();
		this.rankingMenu.updateLocale();
	}
	
	public void onBuyDiamondButtonClicked()
	{
		MenuManager.instance.buyDiamondMenu.showMenu();
	}

	public void onBuyEnergyButtonClicked(){
		MenuManager.instance.buyEnergyMenu.showMenu();
	}
	
	public void onPlayButtonClicked()
	{
		MenuManager.instance.playMenu.showMenu();
	}
	
	public void onFriendsButtonClicked()
	{
		doFriendsButtonClicked();
	}
	
	/// <summary>
	/// Passes itself as the login success callback. After a successful login it runs again and
	/// opens the friends menu if the Facebook data has loaded by then.
	/// </summary>
	private void doFriendsButtonClicked()
	{
		if(FB.IsLoggedIn && GameState.instance.fbState == FacebookState.LoadedFbData)
		{
			MenuManager.instance.friendsMenu.showMenu();
		}
		else
		{
			GameState.instance.loginToFacebook(new GameState.OnFacebookLoginSuccess(doFriendsButtonClicked));
		}
	}

	public void onMessageButtonClick ()
	{
		// blockerHideAll is called here and not in DoMessageButtonClick. The retry through the
		// login callback therefore doesn't call it a second time.
		MenuManager.instance.blockerHideAll(true, true);
		DoMessageButtonClick ();
	}
	
	public void DoMessageButtonClick()
	{
		if(FB.IsLoggedIn && GameState.instance.fbState == FacebookState.LoadedFbData)
		{
			MenuManager.instance.messageMenu.showMenu();
			MenuManager.instance.messageMenu.onRefreshButtonClick();
		}
		else
		{
			GameState.instance.loginToFacebook(new GameState.OnFacebookLoginSuccess(DoMessageButtonClick));
		}
	}
	
	public void onGachaButtonClicked()
	{
		GameState.instance.showBannerAd(false);
		MenuManager.instance.gachaMenu.showMenu();
	}
	
	public void onSettingsButtonClicked()
	{
		MenuManager.instance.settingsMenu.showMenu();
	}

	public void onPlayVideoAdClicked()
	{
		MenuManager.instance.blockerHideAll(true, true);
		// When the ad has been viewed, onfinishShowVideoAd calls blockerHideAll(false, true), the
		// counterpart of the call above.
		VideoAdManager.Instance.PlayVideoAd(string.Empty, null, new VideoAdManager.AfterVideoAdViewedDelegate(this.onfinishShowVideoAd));
	}

	public void onGoogleButtonClick()
	{
		// When not connected, this click only starts the connection; the achievements UI needs
		// another click.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			Debug.Log("connected");
			SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
		} else {
			Debug.Log("trying to login");
			MenuManager.instance.blockerHideAll(true, true);
				SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}
	
	public void onCalbeviaButtonClick()
	{
		// With an access token Calbevia opens at once. Without one, an unclaimed Calbevia
		// achievement's reward menu takes precedence, and Calbevia opens only if there is none.
		if(GameState.instance.me.calbeviaAccessToken != null) {
			this.showCalbeviaUI();
		} else {
			AchievementConfigId achievementid = GameState.instance.me.getUnclaimedCalbeviaAchievement();
			if(achievementid != AchievementConfigId.Empty) {
				MenuManager.instance.calbeviaRewardMenu.showMenu(achievementid);
			} else {
				this.showCalbeviaUI();
			}
		}
	}

	/// <summary>
	/// Returns whether the confirm menu was shown, which happens only when a Unity or Vungle ad is
	/// available.
	/// </summary>
	private bool displayConfirmShowVideoAdGetGacha (ConfirmMenuType confirmMenuType) {
		if(VideoAdManager.Instance.IsUnityAdAvailable() || VideoAdManager.Instance.IsVungleAdAvailable()) {
			MenuManager.instance.confirmMenu.showMenu(confirmMenuType);
			return true;
		}
		return false;
	}

	public void showFirstLoginVideoToGetGacha ()
	{
		GameState.instance.showBannerAd(false);
		// The daily flag is set before the ad is requested, not after it is viewed.
		GameState.instance.me.setFirstLoginVideoGachaShownToday();
		MenuManager.instance.blockerHideAll(true, true);
		VideoAdManager.Instance.PlayVideoAd(string.Empty, null, new VideoAdManager.AfterVideoAdViewedDelegate(this.finishShowVideoAdToGetGacha));
	}
	private void finishShowVideoAdToGetGacha()
	{
		// The claim in this menu comes back through claimVideoAdGetGachaFunc, registered in
		// startScene, to claimVideoAdGetGacha.
		MenuManager.instance.videoRewardMenu.showMenu(VideoRewardType.GachaReward);
	}

	public void claimVideoAdGetGacha()
	{
		MenuManager.instance.gachaMenu.doVidAdSpinButton();
	}

	public void checkShowBannerAd()
	{
		// The banner shows only while no loading, Calbevia or gacha overlay is open. It is checked
		// again when the gacha menus or Calbevia close.
		if(GameState.instance.eligibleToShowAd() && 
		   !MenuManager.instance.loadingMenu.gameObject.activeSelf &&
			!Calbevia.Instance.isOpen &&
		   !MenuManager.instance.gachaMenu.gameObject.activeSelf &&
		   !MenuManager.instance.gachaResultMenu.gameObject.activeSelf) {
			
			GameState.instance.showBannerAd(true);
		}
	}


	public void onBoughtDiamond(string itemId)
	{
		IAPConfigId iapConfigId = IAPCollection.GetIAPConfigId(itemId);
		// Adds the configured diamondValue of the bought item. For example, a balance of 120 and a
		// diamondValue of 500 gives 620. The purchase is then saved as a Transaction, with
		// askedToOverwriteData cleared first.
		GameState.instance.me.setDiamond(GameState.instance.me.diamond + IAPCollection.iapConfigs[iapConfigId].diamondValue);
		MenuManager.instance.buyDiamondMenu.updateAdsText();
		MenuManager.instance.thanksMenu.showMenu(ThanksEnum.ReceiveDiamonds,  IAPCollection.iapConfigs[iapConfigId].diamondValue);

		GameState.instance.askedToOverwriteData = false;
		GameState.instance.saveDataToServer(SaveType.Transaction, true);
	}

	public void onRemoveAds()
	{
		// Only a banner that exists is destroyed. The loaded flag is cleared so it is treated as
		// not loaded afterwards.
		if(GameState.instance.bannerView != null)
		{
			GameState.instance.bannerView.Destroy();
			GameState.instance.isBannerAdLoaded = false;
		}
	}
	
	public void onMessageCountUpdate()
	{
		if(GameState.instance.me.messageDatas.Count > 0)
		{
			newMessageImage.gameObject.SetActive(true);
		}
		else 
		{
			newMessageImage.gameObject.SetActive(false);
		}
	}

	public void updateFriendUI()
	{
		int actualCount = GameState.instance.me.getInvitedFriendsCount();
		int displayCount = actualCount;

		// The display is capped at 100. For example, 137 invited friends shows "(100/100)".
		if(actualCount > 100)
		{
			displayCount = 100;
		}

		MenuManager.instance.buyDiamondMenu.inviteFriendsCountText.text = "(" + displayCount + "/" + 100 + ")";

		// Uses the uncapped count, so the friend diamond image is hidden at 100 or more invites.
		if(GameState.instance.me.getInvitedFriendsCount() >= 100)
		{
			this.friendDiamondImage.gameObject.SetActive(false);
		}

		// The ranking refresh goes through GameState's mainScene reference instead of this
		// instance's field.
		GameState.instance.mainScene.rankingMenu.refreshFriendsDetails();
	}
	
	public void OnSushiLoginSuccess()
	{
		this.gnDiamondSprite.gameObject.SetActive(false);
	}

	public void onfinishShowVideoAd()
	{
		MenuManager.instance.blockerHideAll(false, true);

		Debug.Log( "finish show video ad" );
	}

	private void onGachaMenuClose() {
		this.checkShowBannerAd();
	}
	
	private void onGachaResultMenuClose() {
		this.checkShowBannerAd();
	}

	public void onCalbeviaClose() {
		GameState.instance.me.setDiamond(GameState.instance.me.diamond);
		MenuManager.instance.blockerHideAll(false, true);

		this.checkShowBannerAd();
	}
	
	/// <summary>
	/// Scans calbeviaAchievements in order. The first entry that can be claimed on this platform,
	/// is earned, is not yet claimed and was not shown before is marked shown and saved. For
	/// OpenForBusiness nothing is displayed and the scan continues. Any other opens its reward menu
	/// and returns true, so a call shows at most one popup.
	/// </summary>
	public bool checkCalbeviaAchievement() // display calbevia achievement popup, except for Opened for Business
	{
		int count = AchievementCollection.calbeviaAchievements.Count;
		AchievementConfigId achievementConfigId;
		
		for (int i=0; i<count; ++i) {
			achievementConfigId = AchievementCollection.calbeviaAchievements[i];
			
			if(AchievementCollection.canClaimOnThisPlatform(achievementConfigId) &&
			   GameState.instance.me.hasAchievement(achievementConfigId) && 
			   !GameState.instance.me.getAchievementStatus(achievementConfigId) && 
			   !GameState.instance.me.hasShownCalbeviaAchievement(achievementConfigId)) {
				GameState.instance.me.setShownCalbeviaAchievement(achievementConfigId);
				GameState.instance.saveDataToServer(SaveType.Normal, true);
				if(achievementConfigId != AchievementConfigId.OpenForBusiness) {
				
					this.hasCalbeviaRewardToShow = true;
					MenuManager.instance.calbeviaRewardMenu.showMenu(achievementConfigId);
					return true;
				}
			}
		}
		return false;
	}

	public void showCalbeviaUI () {
		// The reward menu is closed with "MenuHideAnimation" before Calbevia opens, and the banner
		// is hidden while Calbevia is up.
		MenuManager.instance.calbeviaRewardMenu.closeMenu("MenuHideAnimation");
		// Calbevia gets the blocker with false as the second argument, unlike the other blocker
		// calls here.
		MenuManager.instance.blockerHideAll(true, false);
		Calbevia.Instance.Open();
		GameState.instance.showBannerAd(false);
	}	

	private void updateGnNotifyCount(int notifyCount)
	{
		// Zero or a negative count hides the badge. Any positive count is shown as its number.
		if(notifyCount > 0) {
			this.gnNotifyCountBg.SetActive(true);
			this.gnNotifyLabel.text = notifyCount.ToString();
		} else {
			this.gnNotifyCountBg.gameObject.SetActive(false);
		}
	}
}
