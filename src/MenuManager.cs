/*
 * Keeps a stack of open popup menus, with the last entry on top, and a shared blocker behind the
 * top one. Each menu reports its own show and hide through onShowMenuFunc and onHideMenuFunc, and
 * init wires these to onShowMenu and onHideMenu. Those two methods update the stack, reorder
 * siblings and re-show whichever menu is now on top. The coin, diamond and energy panels appear in
 * the Game scene and sit above or below the top menu, depending on where they are parented and
 * whether a gacha menu is open. init must run before any menu is shown, because it creates the
 * stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    private static MenuManager _instance;
    /// <summary>
    /// If no instance is set yet, falls back to the first MenuManager found in the scene and keeps
    /// it across scene loads; returns null if there is none.
    /// </summary>
    public static MenuManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<MenuManager>();
                if (_instance != null)
                    DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>
    /// True while at least one menu is on the stack; getIsShowingMenu also reports true while the
    /// loading menu is active even if it is not stacked.
    /// </summary>
    private bool isShowingMenu;
    /// <summary>
    /// Open menus, bottom first; the last element is the top menu. Created in init, so it is null
    /// until then.
    /// </summary>
    private List<Menu> showingMenus;

    public Transform menuPanel;
    /// <summary>
    /// Set by updateResourcePanelParent and cleared only by init; when true, blockerShowMenu slides
    /// most menus in just below the coin panel instead of on top.
    /// </summary>
    public bool resourcePanelInMenuPanel;
    public CoinPanel coinPanel;
    public DiamondPanel diamondPanel;
    public EnergyPanel energyPanel;

    public AnnouncementMenu announcementMenu;
    public AskEnjoyingMenu askEnjoyingMenu;
    public AskFeedBackMenu askFeedBackMenu;
    public AskRatingMenu askRatingMenu;
    public AskUpdateMenu askUpdateMenu;
    public BuyCoinMenu buyCoinMenu;
    public BuyDiamondMenu buyDiamondMenu;
    public BuyEnergyMenu buyEnergyMenu;
    public ConfirmMenu confirmMenu;
    public FriendsMenu friendsMenu;
    public RankingWinMenu rankingWinMenu;
    public MessageMenu messageMenu;
    public PlayMenu playMenu;
    public ResultsMenu resultsMenu;
    public GachaMenu gachaMenu;
    public ErrorMenu errorMenu;
    public SaveDataMenu saveDataMenu;
    public SettingsMenu settingsMenu;
    public CalbeviaRewardMenu calbeviaRewardMenu;
    public VideoRewardMenu videoRewardMenu;
    public GachaResultMenu gachaResultMenu;
    public GachaRefundMenu gachaRefundMenu;
    public ConfirmExitMenu confirmExitMenu;
    public PromoConfirmExitMenu promoConfirmExitMenu;
    public PauseMenu pauseMenu;
    public CharacterInfoMenu characterInfoMenu;
    public RankingNotificationMenu rankingNotificationMenu;
    public LoadingMenu loadingMenu;
    public ThanksMenu thanksMenu;
    public RemoveAdsMenu removeAdsMenu;
    public LanguageMenu languageMenu;
    public Blocker blocker;
    /// <summary>
    /// True while blockerHideAll(true) covers everything; closeHighestMenu ignores back-close
    /// requests until it is cleared.
    /// </summary>
    public bool isHidingAll;

    /// <summary>
    /// Only the first MenuManager to wake claims the singleton; a later one leaves it unchanged.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            //If I am the first instance, make me the Singleton
            _instance = this;
            DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// Erases every value stored through ObscuredPrefs.
    /// </summary>
    public void debugInit()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
    }

    /// <summary>
    /// Resets stack state, initialises every menu and the blocker, then subscribes this manager to
    /// each menu's show and hide events. It clears resourcePanelInMenuPanel, so
    /// updateResourcePanelParent must be called after it, not before.
    /// </summary>
    public void init()
    {
        resourcePanelInMenuPanel = false;

        isShowingMenu = false;
        showingMenus = new List<Menu>();

        announcementMenu.init();
        blocker.init();

        askUpdateMenu.init();
        askEnjoyingMenu.init();
        askFeedBackMenu.init();
        askRatingMenu.init();
        buyCoinMenu.init();
        buyDiamondMenu.init();
        buyEnergyMenu.init();
        confirmMenu.init();
        friendsMenu.init();
        messageMenu.init();
        playMenu.init();
        resultsMenu.init();
        errorMenu.init();
        saveDataMenu.init();
        settingsMenu.init();
        rankingWinMenu.init();
        gachaMenu.init();
        gachaResultMenu.init();
        gachaRefundMenu.init();
        calbeviaRewardMenu.init();
        videoRewardMenu.init();
        confirmExitMenu.init();
        promoConfirmExitMenu.init();
        pauseMenu.init();
        characterInfoMenu.init();
        rankingNotificationMenu.init();
        loadingMenu.init();
        thanksMenu.init();
        removeAdsMenu.init();
        languageMenu.init();

        // A menu left out of these two lists would open and close without entering the stack or
        // moving the blocker, so a new menu needs a line in each.
        announcementMenu.onShowMenuFunc = this.onShowMenu;
        askEnjoyingMenu.onShowMenuFunc = this.onShowMenu;
        askFeedBackMenu.onShowMenuFunc = this.onShowMenu;
        askUpdateMenu.onShowMenuFunc = this.onShowMenu;
        askRatingMenu.onShowMenuFunc = this.onShowMenu;
        buyCoinMenu.onShowMenuFunc = this.onShowMenu;
        buyDiamondMenu.onShowMenuFunc = this.onShowMenu;
        buyEnergyMenu.onShowMenuFunc = this.onShowMenu;
        confirmMenu.onShowMenuFunc = this.onShowMenu;
        friendsMenu.onShowMenuFunc = this.onShowMenu;
        messageMenu.onShowMenuFunc = this.onShowMenu;
        playMenu.onShowMenuFunc = this.onShowMenu;
        resultsMenu.onShowMenuFunc = this.onShowMenu;
        errorMenu.onShowMenuFunc = this.onShowMenu;
        saveDataMenu.onShowMenuFunc = this.onShowMenu;
        settingsMenu.onShowMenuFunc = this.onShowMenu;
        rankingWinMenu.onShowMenuFunc = this.onShowMenu;
        gachaMenu.onShowMenuFunc = this.onShowMenu;
        gachaResultMenu.onShowMenuFunc = this.onShowMenu;
        gachaRefundMenu.onShowMenuFunc = this.onShowMenu;
        calbeviaRewardMenu.onShowMenuFunc = this.onShowMenu;
        videoRewardMenu.onShowMenuFunc = this.onShowMenu;
        confirmExitMenu.onShowMenuFunc = this.onShowMenu;
        promoConfirmExitMenu.onShowMenuFunc = this.onShowMenu;
        pauseMenu.onShowMenuFunc = this.onShowMenu;
        characterInfoMenu.onShowMenuFunc = this.onShowMenu;
        rankingNotificationMenu.onShowMenuFunc = this.onShowMenu;
        loadingMenu.onShowMenuFunc = this.onShowMenu;
        thanksMenu.onShowMenuFunc = this.onShowMenu;
        removeAdsMenu.onShowMenuFunc = this.onShowMenu;
        languageMenu.onShowMenuFunc = this.onShowMenu;

        announcementMenu.onHideMenuFunc = this.onHideMenu;
        askEnjoyingMenu.onHideMenuFunc = this.onHideMenu;
        askFeedBackMenu.onHideMenuFunc = this.onHideMenu;
        askUpdateMenu.onHideMenuFunc = this.onHideMenu;
        askRatingMenu.onHideMenuFunc = this.onHideMenu;
        buyCoinMenu.onHideMenuFunc = this.onHideMenu;
        buyDiamondMenu.onHideMenuFunc = this.onHideMenu;
        buyEnergyMenu.onHideMenuFunc = this.onHideMenu;
        confirmMenu.onHideMenuFunc = this.onHideMenu;
        friendsMenu.onHideMenuFunc = this.onHideMenu;
        messageMenu.onHideMenuFunc = this.onHideMenu;
        playMenu.onHideMenuFunc = this.onHideMenu;
        resultsMenu.onHideMenuFunc = this.onHideMenu;
        errorMenu.onHideMenuFunc = this.onHideMenu;
        saveDataMenu.onHideMenuFunc = this.onHideMenu;
        settingsMenu.onHideMenuFunc = this.onHideMenu;
        rankingWinMenu.onHideMenuFunc = this.onHideMenu;
        gachaMenu.onHideMenuFunc = this.onHideMenu;
        gachaResultMenu.onHideMenuFunc = this.onHideMenu;
        gachaRefundMenu.onHideMenuFunc = this.onHideMenu;
        calbeviaRewardMenu.onHideMenuFunc = this.onHideMenu;
        videoRewardMenu.onHideMenuFunc = this.onHideMenu;
        confirmExitMenu.onHideMenuFunc = this.onHideMenu;
        promoConfirmExitMenu.onHideMenuFunc = this.onHideMenu;
        pauseMenu.onHideMenuFunc = this.onHideMenu;
        characterInfoMenu.onHideMenuFunc = this.onHideMenu;
        rankingNotificationMenu.onHideMenuFunc = this.onHideMenu;
        loadingMenu.onHideMenuFunc = this.onHideMenu;
        thanksMenu.onHideMenuFunc = this.onHideMenu;
        removeAdsMenu.onHideMenuFunc = this.onHideMenu;
        languageMenu.onHideMenuFunc = this.onHideMenu;
    }

    /// <summary>
    /// With true, covers every menu through the blocker, optionally with loading text, and sets
    /// isHidingAll. With false, re-shows the top stacked menu if there is one, otherwise removes
    /// the blocker entirely.
    /// </summary>
    public void blockerHideAll(bool isHide, bool showLoadingText = true)
    {
        if (isHide)
        {
            isHidingAll = true;
            blocker.hideAll(showLoadingText);
        }
        else
        {
            if (showingMenus.Count > 0)
            {
                blocker.transform.SetAsFirstSibling();
                blockerShowMenu(showingMenus[showingMenus.Count - 1].gameObject);
            }
            else
            {
                isHidingAll = false;
                blocker.hideMenu();
            }
        }
    }

    private void blockerShowMenu(GameObject menu)
    {
        isHidingAll = false;

        if (GameState.instance.currentScene.sceneName == "Game" && menu != instance.characterInfoMenu.gameObject)
        {
            instance.showResourcePanel(true);
        }
        // Gacha and loading menus, and any menu while a gacha menu is open, go to the very end of
        // the sibling order and so draw over the resource panels. The gacha menu shows its own
        // coin and diamond amounts. Every menu goes there when the panels are not parented in the
        // menu panel.
        if (!instance.resourcePanelInMenuPanel || menu == instance.gachaMenu.gameObject || menu == instance.gachaResultMenu.gameObject || instance.gachaMenu.gameObject.activeSelf || instance.gachaResultMenu.gameObject.activeSelf || menu == instance.loadingMenu.gameObject)
        {
            menu.transform.SetAsLastSibling();
        }
        else
        {
            // Otherwise the menu goes just below the coin panel, so the panels stay visible above
            // it. Example: menu at index 1 and coin panel at 5 gives a target of 4; removing the
            // menu shifts the coin panel to 4, and inserting the menu at 4 leaves the coin panel
            // at 5.
            menu.transform.SetSiblingIndex(coinPanel.transform.GetSiblingIndex() - 1);
        }
        blocker.showMenu(menu);
    }

    /// <summary>
    /// Deactivates every stacked menu directly, without their own closeMenu or onHideMenu, then
    /// empties the stack and removes the blocker.
    /// </summary>
    public void closeAllMenu()
    {
        for (int i = 0; i < showingMenus.Count; i++)
        {
            showingMenus[i].gameObject.SetActive(false);
        }
        showingMenus.Clear();
        isHidingAll = false;
        blocker.hideMenu();
        isShowingMenu = false;
    }

    /// <summary>
    /// Asks the top menu to close itself through its backCloseMenu; DontRequireReceiver lets menus
    /// without that method ignore the call. Does nothing while loading or hiding all, and expects
    /// at least one menu on the stack.
    /// </summary>
    public void closeHighestMenu()
    {
        if (!loadingMenu.gameObject.activeSelf && !isHidingAll)
        {
            showingMenus[showingMenus.Count - 1].SendMessage("backCloseMenu", SendMessageOptions.DontRequireReceiver); // backCloseMenu()
        }
    }

    /// <summary>
    /// Opens only the promo exit prompt, and only when neither exit prompt nor the loading menu is
    /// active, so repeated calls do not stack prompts.
    /// </summary>
    public void showConfirmExit()
    {
        if (!loadingMenu.gameObject.activeSelf && !confirmExitMenu.gameObject.activeSelf && !promoConfirmExitMenu.gameObject.activeSelf)
            promoConfirmExitMenu.showMenu();
    }

    public bool getIsShowingMenu()
    {
        if (isShowingMenu || loadingMenu.gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Called when a menu shows itself. A menu already on the stack keeps its place, and none of
    /// the follow-up work below runs again for it.
    /// </summary>
    private void onShowMenu(Menu menu)
    {
        if (showingMenus.Count == 0)
        {
            isShowingMenu = true;
        }

        for (int i = showingMenus.Count - 1; i >= 0; i--)
        {
            if (menu == showingMenus[i])
            {
                return;
            }
        }

        blockerShowMenu(menu.gameObject);
        showingMenus.Add(menu);

        // Each newly stacked menu outside the Game scene sends a pending ranking score, except for
        // ranking portal "201".
        if (GameState.instance.me.hasUnsavedRankingScore && GameState.instance.currentScene.sceneName != "Game" && GameState.instance.me.rankingPortalId != "201")
        {
            RankingManager.instance.saveRankingScore(GameState.instance.me.rankingScore);
        }
        
        // The two flags keep this from starting another request while one is pending or after the
        // data has arrived.
        if (!GameState.instance.retrievedGameExitBannerData && !GameState.instance.retrievingGameExitBannerData)
        {
            GameState.instance.initGameExitBannerData();
        }
        
        // Version data is requested only while its state is NotRetrieved, but the update check
        // runs for every newly stacked menu.
        if (GameState.instance.retrieveVersionEnum == GameState.RetrieveVersionEnum.NotRetrieved)
        {
            GameState.instance.RetrieveVersionData();
        }
        GameState.instance.CheckShowAskUpdateMenu();
        
    }

    /// <summary>
    /// Called when a menu hides itself. Removes its topmost entry, puts the resource panels back in
    /// front after a gacha menu, then either tears down the overlay or re-shows the menu now on
    /// top.
    /// </summary>
    private void onHideMenu(Menu menu)
    {
        if (showingMenus.Count > 0 && menu != null)
        {
            for (int i = showingMenus.Count - 1; i >= 0; i--)
            {
                if (menu == showingMenus[i])
                {
                    showingMenus.RemoveAt(i);
                    break;
                }
            }
        }

        // Gacha menus were drawn over the resource panels, so the panels return to the end of the
        // sibling order in coin, diamond, energy order, leaving energy frontmost.
        if (menu == instance.gachaMenu || menu == instance.gachaResultMenu)
        {
            coinPanel.transform.SetAsLastSibling();
            diamondPanel.transform.SetAsLastSibling();
            energyPanel.transform.SetAsLastSibling();
        }

        if (showingMenus.Count == 0)
        {
            isShowingMenu = false;
            isHidingAll = false;
            if (GameState.instance.currentScene.sceneName == "Game")
            {
                instance.showResourcePanel(false);
            }
            blocker.hideMenu();
        }
        else
        {
            blockerShowMenu(showingMenus[showingMenus.Count - 1].gameObject);
        }
    }

    /// <summary>
    /// Refreshes both the coin panel and the gacha menu's own coin text, since the gacha menu is
    /// drawn over the panel.
    /// </summary>
    public void updateCoinsAmountDisplay()
    {
        coinPanel.updateCoinsAmountDisplay();
        gachaMenu.coinAmountText.text = GameUtil.formatInteger(GameState.instance.me.coins);
    }

    public void updateDiamondAmountDisplay()
    {
        diamondPanel.updateDiamondAmountDisplay();
        gachaMenu.diamondAmountText.text = GameUtil.formatInteger(GameState.instance.me.diamond);
    }

    public void showResourcePanel(bool isShow)
    {
        coinPanel.gameObject.SetActive(isShow);
        diamondPanel.gameObject.SetActive(isShow);
        energyPanel.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Reparents the three panels under the given transform and moves them to its end. The flag it
    /// sets makes blockerShowMenu insert later menus below the coin panel; call it after init,
    /// which clears that flag.
    /// </summary>
    public void updateResourcePanelParent(Transform parent)
    {
        resourcePanelInMenuPanel = true;
        coinPanel.transform.SetParent(parent);
        diamondPanel.transform.SetParent(parent);
        energyPanel.transform.SetParent(parent);

        coinPanel.transform.SetAsLastSibling();
        diamondPanel.transform.SetAsLastSibling();
        energyPanel.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Pushes the current language to the blocker and every menu, so a menu added to the manager
    /// needs a line here to get localised text.
    /// </summary>
    public void updateLocale()
    {
        announcementMenu.updateLocale();
        askUpdateMenu.updateLocale();
        blocker.updateLocale();
        askEnjoyingMenu.updateLocale();
        askRatingMenu.updateLocale();
        askFeedBackMenu.updateLocale();
        buyCoinMenu.updateLocale();
        buyDiamondMenu.updateLocale();
        buyEnergyMenu.updateLocale();
        confirmMenu.updateLocale();
        friendsMenu.updateLocale();
        messageMenu.updateLocale();
        playMenu.updateLocale();
        resultsMenu.updateLocale();
        errorMenu.updateLocale();
        saveDataMenu.updateLocale();
        settingsMenu.updateLocale();
        rankingWinMenu.updateLocale();
        gachaMenu.updateLocale();
        gachaResultMenu.updateLocale();
        gachaRefundMenu.updateLocale();
        calbeviaRewardMenu.updateLocale();
        videoRewardMenu.updateLocale();
        confirmExitMenu.updateLocale();
        promoConfirmExitMenu.updateLocale();
        pauseMenu.updateLocale();
        characterInfoMenu.updateLocale();
        rankingNotificationMenu.updateLocale();
        thanksMenu.updateLocale();
        removeAdsMenu.updateLocale();
        languageMenu.updateLocale();
        loadingMenu.updateLocale();
    }
}
