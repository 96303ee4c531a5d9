using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using SimpleJSON;

/*
 * The start of the game: loads the player's data, initialises the menus, scenes and tutorial,
 * starts the SDKs and switches scenes. It also regenerates energy and handles the back key.
 */
public class GameState : MonoBehaviour
{
	public const int ENERGY_REGEN = 300;

	public enum RetrieveVersionEnum { NotRetrieved, Retrieving, Retrieved }

	public delegate void OnFacebookLoginSuccess();
	public delegate void OnSushiLoginSuccessCB();
	public delegate void OnLoadServerData();
	public delegate void OnBannerAdLoaded();

	private static GameState _instance;
	public static GameState instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<GameState>();
				if (_instance != null)
					DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	public StartSplashScene startSplashScene;
	public MainScene mainScene;
	public GameScene gameScene;
	public string bannerAdUnitId;
	public string interstitialAdUnitId;

	[HideInInspector] public Scene currentScene;
	[HideInInspector] public Scene previousScene;

	public PlayerData me;
	public bool askForLanguage;
	public bool askedToOverwriteData;

	public FacebookState fbState = FacebookState.NotInitialized;
	public bool isInitializingCalbevia;
	public Dictionary<string, FBFriend> installedFriends = new Dictionary<string, FBFriend>();
	public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

	public OnSushiLoginSuccessCB onSushiLoginSuccessCBFunc;
	public OnLoadServerData onLoadServerDataFunc;
	public OnBannerAdLoaded onBannerAdLoadedFunc;

	public BannerView bannerView;
	public bool isBannerAdLoaded;
	private InterstitialAd interstitialAd;
	public bool isShowInterstitialWhenGameEnds;
	public bool hasRequestedToShowVideoGacha;

	public bool showRankingEndedError;
	public bool isShownAnnouncement;
	public List<AnnouncementConfig> announcementConfigs = new List<AnnouncementConfig>();
	public bool retrievedGameExitBannerData;
	public bool retrievingGameExitBannerData;
	public RetrieveVersionEnum retrieveVersionEnum = RetrieveVersionEnum.NotRetrieved;

	public int lastCoinsGained;

	public int nextEnergyRegenTimestamp
	{
		get { return me.nextEnergyRegenTimestamp; }
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
	}

	void Start()
	{
		me = PlayerData.load();
		askForLanguage = !me.hasSelectedLocale;

		LocalizationManager.instance.init();
		MenuManager.instance.init();
		MenuManager.instance.updateCoinsAmountDisplay();
		MenuManager.instance.updateDiamondAmountDisplay();
		startSplashScene.init();
		mainScene.init();
		gameScene.init();
		TutorialManager.instance.init();
		updateLocale();

		VideoAdManager.Instance.Init();

		fbState = FacebookState.IsInitializing;
		FB.Init(onFacebookInitialized);

		isInitializingCalbevia = true;
		Calbevia.Instance.OnLoginFunc = onCalbeviaLogin;
		Calbevia.Instance.Init(onCalbeviaInitialized);

		GooglePlayConnection.ActionConnectionStateChanged = onGoogleConnectionStateChanged;

		retrieveAnnouncements();
		doGoToScene(startSplashScene);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (MenuManager.instance.getIsShowingMenu())
			{
				MenuManager.instance.closeHighestMenu();
			}
			else
			{
				MenuManager.instance.showConfirmExit();
			}
		}

		// one energy every ENERGY_REGEN seconds; while full the countdown stays at a whole period
		int now = GameUtil.currentTimestamp();
		while (me.energy < me.energyCapacity && now >= me.nextEnergyRegenTimestamp)
		{
			me.setEnergy(me.energy + 1);
			me.nextEnergyRegenTimestamp += ENERGY_REGEN;
		}
		if (me.energy >= me.energyCapacity)
		{
			me.nextEnergyRegenTimestamp = now + ENERGY_REGEN;
		}

		MenuManager.instance.energyPanel.updateEnergyAmountDisplay();
		MenuManager.instance.energyPanel.updateEnergyTickDisplay(me.nextEnergyRegenTimestamp - now);
	}

	// Facebook and Calbevia each report here when initialised; the start scene's first
	// onSceneReady waits for both, and MainScene.onSceneReady checks them itself.
	private void onSdkInitialized()
	{
		if (!isInitializingCalbevia && fbState != FacebookState.IsInitializing && currentScene == startSplashScene)
		{
			startSplashScene.onSceneReady();
		}
		if (onLoadServerDataFunc != null)
		{
			onLoadServerDataFunc();
		}
	}

	private void onFacebookInitialized()
	{
		if (FB.IsLoggedIn)
		{
			me.portalId = FB.UserId;
			fbState = FacebookState.LoadedFbData;
		}
		else
		{
			fbState = FacebookState.Initialized;
		}
		onSdkInitialized();
	}

	private void onCalbeviaInitialized()
	{
		isInitializingCalbevia = false;
		onSdkInitialized();
	}

	private void onCalbeviaLogin(string accessToken)
	{
		me.calbeviaAccessToken = accessToken;
		saveDataToServer();
		if (onSushiLoginSuccessCBFunc != null)
		{
			onSushiLoginSuccessCBFunc();
		}
	}

	// MainScene.onGoogleButtonClick raises the blocker and connects; once connected the
	// achievements show.
	private void onGoogleConnectionStateChanged(GPConnectionState state)
	{
		MenuManager.instance.blockerHideAll(false, true);
		if (state == GPConnectionState.STATE_CONNECTED)
		{
			me.setHasLoginToGoogle(true);
			saveDataToServer();
			SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
		}
	}

	public void onCalbeviaUserNotFound()
	{
		MenuManager.instance.errorMenu.showMenu(ErrorMsgType.CalbeviaUserNotFound);
	}

	public void goToScene(Scene scene)
	{
		MenuManager.instance.loadingMenu.showMenu(scene);
	}

	public void doGoToScene(Scene scene)
	{
		if (currentScene != null)
		{
			currentScene.endScene();
		}
		MenuManager.instance.closeAllMenu();
		previousScene = currentScene;
		currentScene = scene;
		scene.startScene();
	}

	public void updateLocale()
	{
		MenuManager.instance.updateLocale();
		startSplashScene.updateLocale();
		mainScene.updateLocale();
		gameScene.updateLocale();
		foreach (TutorialPage page in TutorialManager.instance.tPList)
		{
			page.updateLocale();
		}
	}

	// Writes the data here and, when asked to send with a Calbevia account, posts it for that account.
	public void saveDataToServer(SaveType type = SaveType.Normal, bool send = false)
	{
		me.save();
		if (send && me.calbeviaAccessToken != null)
		{
			postData(false);
		}
	}

	// saves go one at a time: one asked for while another is on its way follows its reply, on the
	// revision that reply gave (0: none on its way, 1: one, 2: one and another to follow)
	private int postingData;
	private bool forceNextPost;

	// A save based on an older revision than the server's conflicts unless forced; the player is then
	// asked once whether to overwrite the server's copy (transactions clear askedToOverwriteData first).
	private void postData(bool force)
	{
		forceNextPost |= force;
		if (postingData > 0)
		{
			postingData = 2;
			return;
		}
		postingData = 1;
		WWWForm form = new WWWForm();
		form.AddField("access_token", me.calbeviaAccessToken);
		form.AddField("revision", me.serverRevision);
		form.AddField("force", forceNextPost ? 1 : 0);
		forceNextPost = false;
		form.AddField("data", me.toJSON());
		NetworkManager.callServerPost("data/save", form, (string res) => {
			JSONNode json = JSON.Parse(res);
			if (json["Conflict"] != null)
			{
				if (!askedToOverwriteData)
				{
					askedToOverwriteData = true;
					MenuManager.instance.confirmMenu.showMenu(ConfirmMenuType.ConfirmOverwriteServerData);
				}
			}
			else if (NetworkManager.checkError(json) == null)
			{
				me.serverRevision = json["revision"].AsInt;
				me.save();
			}
			postNextData();
		}, postNextData);
	}

	private void postNextData()
	{
		bool again = postingData == 2;
		postingData = 0;
		if (again)
		{
			postData(false);
		}
	}

	// the server's copy that the data transfer loaded, until the player confirms
	private PlayerData serverData;

	public void overwriteLocalData()
	{
		me = serverData;
		me.save();
		if (me.getTutorialState() != 0 && TutorialManager.instance.tutorialActive)
		{
			TutorialManager.instance.disableTutorial();
		}
		LocalizationManager.instance.init();
		updateLocale();
		MenuManager.instance.updateCoinsAmountDisplay();
		MenuManager.instance.updateDiamondAmountDisplay();
		MenuManager.instance.energyPanel.updateEnergyAmountDisplay();
		if (onLoadServerDataFunc != null)
		{
			onLoadServerDataFunc();
		}
	}

	public void overwriteServerData()
	{
		postData(true);
	}

	// The data transfer: loads the account's copy and asks before it replaces this device's data.
	public void retrieveDataFromServer(NetworkErrorRes onError)
	{
		WWWForm form = new WWWForm();
		form.AddField("access_token", me.calbeviaAccessToken);
		NetworkManager.callServerPost("data/load", form, (string res) => {
			JSONNode json = JSON.Parse(res);
			MenuManager.instance.blockerHideAll(false, true);
			if (NetworkManager.checkError(json) != null)
			{
				onCalbeviaUserNotFound();
				return;
			}
			serverData = PlayerData.fromJSON(json["data"].Value);
			serverData.serverRevision = json["revision"].AsInt;
			serverData.calbeviaAccessToken = me.calbeviaAccessToken;
			MenuManager.instance.confirmMenu.showMenu(ConfirmMenuType.ConfirmOverwriteLocalData);
		}, onError);
	}

	public void onRetrieveDataError()
	{
		MenuManager.instance.blockerHideAll(false, true);
		MenuManager.instance.errorMenu.showMenu(ErrorMsgType.ConnectionTimeout);
	}

	// The player's inbox from the server, keyed by message id, shown in the message menu.
	public void retrieveMessages()
	{
		WWWForm form = new WWWForm();
		form.AddField("receiver_fbid", me.portalId);
		NetworkManager.callServerPost("inbox/list", form, (string res) => {
			JSONNode json = JSON.Parse(res);
			if (NetworkManager.checkError(json) != null)
			{
				MenuManager.instance.messageMenu.onRetrieveMessageError();
				return;
			}
			Dictionary<int, MessageData> messages = new Dictionary<int, MessageData>();
			foreach (JSONNode node in json["messages"].Children)
			{
				MessageData message = new MessageData();
				message.messageId = node["message_id"].AsInt;
				message.friendId = node["sender_fbid"].Value;
				message.messageDataType = (MessageDataType)node["message_type"].AsInt;
				message.data = node["data"].AsInt;
				messages[message.messageId] = message;
			}
			me.messageDatas = messages;
			MenuManager.instance.messageMenu.initWithData(messages);
		}, MenuManager.instance.messageMenu.onRetrieveMessageError);
	}

	public void onNoInternet()
	{
		MenuManager.instance.errorMenu.showMenu(ErrorMsgType.ConnectionTimeout);
	}

	public void checkInternetConnection(NetworkErrorRes onConnected, object p2, object p3, NetworkErrorRes onNoInternet)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			onConnected();
		}
		else
		{
			onNoInternet();
		}
	}

	// the server's latest version, whether it is required, and whether the update prompt was shown
	private string serverVersion;
	private bool isVersionRequired;
	private bool isShownAskUpdate;

	public void RetrieveVersionData()
	{
		retrieveVersionEnum = RetrieveVersionEnum.Retrieving;
		NetworkManager.callServerGet("version", (string res) => {
			JSONNode json = JSON.Parse(res);
			if (NetworkManager.checkError(json) != null)
			{
				retrieveVersionEnum = RetrieveVersionEnum.NotRetrieved;
				return;
			}
			serverVersion = json["version"].Value;
			isVersionRequired = json["required"].AsBool;
			retrieveVersionEnum = RetrieveVersionEnum.Retrieved;
			CheckShowAskUpdateMenu();
		}, () => retrieveVersionEnum = RetrieveVersionEnum.NotRetrieved);
	}

	// Once, when the server's version is newer than the app's (the splash's "v1.53"); not under the
	// loading menu, whose scene change closes every menu.
	public void CheckShowAskUpdateMenu()
	{
		if (retrieveVersionEnum != RetrieveVersionEnum.Retrieved || isShownAskUpdate || MenuManager.instance.loadingMenu.gameObject.activeSelf
			|| new System.Version(serverVersion) <= new System.Version(startSplashScene.versionText.text.Substring(1)))
		{
			return;
		}
		isShownAskUpdate = true;
		MenuManager.instance.askUpdateMenu.showMenu(isVersionRequired ? AskUpdateEnum.RequiredUpdateGame : AskUpdateEnum.OptionalUpdateGame);
	}

	// The exit prompt's banner: its link, and its image downloaded into textures under its address.
	public void initGameExitBannerData()
	{
		retrievingGameExitBannerData = true;
		NetworkManager.callServerGet("exit_banner", (string res) => {
			retrievingGameExitBannerData = false;
			JSONNode json = JSON.Parse(res);
			if (NetworkManager.checkError(json) != null)
			{
				return;
			}
			retrievedGameExitBannerData = true;
			PromoConfirmExitMenu menu = MenuManager.instance.promoConfirmExitMenu;
			menu.gameExitBannerLink = json["link"].Value;
			menu.gameExitBannerAttachment = json["attachment"].Value;
			if (menu.gameExitBannerAttachment != "")
			{
				getTexture(menu.texture, menu.gameExitBannerAttachment, false);
			}
		}, () => retrievingGameExitBannerData = false);
	}

	// Once a session, on the main screen: the first announcement.
	public void checkShowAnnouncement()
	{
		isShownAnnouncement = true;
		MenuManager.instance.announcementMenu.showMenu(announcementConfigs[0]);
	}

	private void retrieveAnnouncements()
	{
		NetworkManager.callServerGet("announcements", (string res) => {
			JSONNode json = JSON.Parse(res);
			if (NetworkManager.checkError(json) != null)
			{
				return;
			}
			foreach (JSONNode node in json["announcements"].Children)
			{
				AnnouncementConfig config = new AnnouncementConfig();
				config.title = node["title"].Value;
				config.message = node["message"].Value;
				config.imageUrl = node["image_url"].Value;
				announcementConfigs.Add(config);
			}
		});
	}

	// Facebook

	public void loginToFacebook(OnFacebookLoginSuccess onSuccess)
	{
		FB.Login((bool success) => {
			if (success)
			{
				me.portalId = FB.UserId;
				fbState = FacebookState.LoadedFbData;
				saveDataToServer();
				retrieveFBFriendsCB(onSuccess);
			}
			else
			{
				MenuManager.instance.blockerHideAll(false, true);
				MenuManager.instance.errorMenu.showMenu(ErrorMsgType.FacebookError);
			}
		});
	}

	// onLoaded (the login's success callback) runs once the friends are known.
	public void retrieveFBFriendsCB(OnFacebookLoginSuccess onLoaded = null)
	{
		FB.API("/me/friends", (string res) => {
			JSONNode json = JSON.Parse(res);
			installedFriends.Clear();
			foreach (JSONNode node in json["data"].Children)
			{
				FBFriend friend = new FBFriend();
				friend.id = node["id"].Value;
				friend.name = node["name"].Value;
				friend.pictureURL = node["picture"].Value;
				installedFriends[friend.id] = friend;
			}
			if (onLoaded != null)
			{
				onLoaded();
			}
			// a new session: the ranking that the player joined before is fetched, quietly on an error
			else if (!RankingManager.instance.hasShownRankingThisSession && me.rankingPortalId != "201")
			{
				RankingManager.instance.initRanking(installedFriends, mainScene.rankingMenu.onInitRankingErrorSilent);
			}
		});
	}

	// Ads

	public bool eligibleToShowAd()
	{
		return !me.hasRemovedAds && !TutorialManager.instance.tutorialActive;
	}

	public bool eligibleToShowRemoveAdsMenu()
	{
		return !me.hasRemovedAds && !me.hasShownRemoveAdsMenu && me.playCount >= 3;
	}

	public void requestAndShowBannerAd()
	{
		if (bannerView == null)
		{
			bannerView = new BannerView(bannerAdUnitId);
			bannerView.OnAdLoaded = onBannerLoaded;
			bannerView.LoadAd();
		}
		else if (isBannerAdLoaded && onBannerAdLoadedFunc != null)
		{
			onBannerAdLoadedFunc();
		}
	}

	private void onBannerLoaded()
	{
		isBannerAdLoaded = true;
		if (onBannerAdLoadedFunc != null)
		{
			onBannerAdLoadedFunc();
		}
	}

	public void showBannerAd(bool isShow)
	{
		if (bannerView == null || !isBannerAdLoaded)
		{
			return;
		}
		if (isShow)
		{
			bannerView.Show();
		}
		else
		{
			bannerView.Hide();
		}
	}

	public void requestInterstitialAd()
	{
		if (interstitialAd != null)
		{
			interstitialAd.Destroy();
		}
		interstitialAd = new InterstitialAd(interstitialAdUnitId);
		interstitialAd.LoadAd();
	}

	public void ShowInterstitialAd()
	{
		if (interstitialAd != null && interstitialAd.IsLoaded())
		{
			interstitialAd.Show();
		}
	}

	// Textures: local ones from Resources, remote ones downloaded once and kept in textures.
	// There is no image decoder, so a download becomes a placeholder named after its address.
	public void getTexture(RawImage target, string path, bool isLocal)
	{
		if (isLocal)
		{
			target.texture = Resources.Load<Texture>(path);
		}
		else if (textures.ContainsKey(path))
		{
			target.texture = textures[path];
		}
		else
		{
			NetworkManager.callHttpGet(path, (string res) => {
				Texture2D tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
				tex.name = path;
				textures[path] = tex;
				target.texture = tex;
			});
		}
	}
}
