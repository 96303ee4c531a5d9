/*
 * Builds the ranking list from the player's sorted ranking data and switches the header between a
 * connect button and a countdown. init reuses the prefab instance as the first row, clones it for
 * every later row, records the local player's row and scrolls to it. Connecting goes through
 * Facebook login when needed, then asks RankingManager to set up the ranking, with
 * onInitRankingError as the failure callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Facebook.MiniJSON;

public class RankingMenu : MonoBehaviour
{
	public Text titleText;
	
	public Text countdownText;
	public GameObject countdownBg;
	
	public GameObject connectButton;
	public Text connectButtonText;
	
	public Text noOfCust;
	public Text noOfFriends;
	
	public bool connectClicked;
	
	public ScrollRect scrollRect;
	public Transform rankingPanelContainer;
	public RankingPanel rankingPanelPrefab;
	
	private List<RankingPanel> rankingPanels;
	private RankingPanel myRankingPanel;
	
	public void init()
	{
		connectClicked = false;
		
		if (rankingPanels == null)
		{
			rankingPanels = new List<RankingPanel>();
		}
		else
		{
			// Index 0 is the prefab object itself, reused as the first row, so only the clones
			// from index 1 on are destroyed.
			for (int i = 1; i < rankingPanels.Count; ++i)
			{
				Destroy(rankingPanels[i].gameObject);
			}
			rankingPanels.Clear();
		}
		
		displayRankingStatus();
		
		for (int i = 0; i < GameState.instance.me.rankingSorted.Count; ++i)
		{
			RankingData rankingData = GameState.instance.me.getRankingData(GameState.instance.me.rankingSorted[i]);
			
			RankingPanel rankingPanel;
			// The first row uses the scene prefab directly, e.g. 5 entries give the prefab plus 4
			// clones.
			if (rankingPanels.Count == 0)
			{
				rankingPanel = rankingPanelPrefab;
			}
			else
			{
				rankingPanel = Instantiate(rankingPanelPrefab.gameObject).GetComponent<RankingPanel>();
				rankingPanel.transform.SetParent(rankingPanelContainer, false);
			}
			
			// Rankings are 1-based positions in rankingSorted.
			rankingPanel.init(rankingData, i + 1);
			rankingPanels.Add(rankingPanel);
			
			if (rankingData.id == GameState.instance.me.rankingPortalId)
			{
				myRankingPanel = rankingPanel;
			}
		}
		
		// A negative time left leaves the countdown text as it was.
		if (RankingManager.instance.tempRankingTimeLeft >= 0)
		{
			countdownText.text = string.Format(Language.Get("TIME_LEFT"), GameUtil.getTimeLeft(RankingManager.instance.tempRankingTimeLeft));
		}
		
		RankingManager.instance.hasShownRankingThisSession = true;
		refreshUniqueCustsDetails();
		centerOnPlayerPanel();
	}
	
	public void centerOnPlayerPanel()
	{
		//only applies for connected player
		if (myRankingPanel != null)
		{
			// Row 3 of 10 gives 0.3, which becomes 0.7 after the flip, because a normalized
			// position of 1 is the top of the scroll view.
			float normalizedPos = (float) myRankingPanel.ranking / GameState.instance.me.rankingSorted.Count;
			normalizedPos = 1f - normalizedPos;
			
			// Lays out the newly created rows first, so the scroll position is applied to the full
			// content height.
			Canvas.ForceUpdateCanvases();
			scrollRect.verticalNormalizedPosition = normalizedPos;
		}
	}
	
	public void onInitRankingError()
	{
		MenuManager.instance.errorMenu.showMenu(ErrorMsgType.ConnectionTimeout, string.Empty);
		MenuManager.instance.blockerHideAll(false, true);
	}
	
	public void onInitRankingErrorSilent()
	{
		displayRankingStatus();
	}

	public void refreshUniqueCustsDetails()
	{
		noOfCust.text = GameState.instance.me.getGachaUnlockedCount() + "/" + GachaCollection.gachaConfigs.Count;
	}
	
	public void refreshFriendsDetails()
	{
		noOfFriends.text = GameState.instance.me.getInvitedFriendsCount() + "/" + 100;
	}
	
	public void displayRankingStatus()
	{
		// The countdown shows only when rankingPortalId is not "201" and time left is zero or
		// more; in every other case the connect button shows.
		if (GameState.instance.me.rankingPortalId != "201")
		{
			if (RankingManager.instance.tempRankingTimeLeft >= 0)
			{
				connectButton.SetActive(false);
				countdownBg.SetActive(true);
			}
			else
			{
				connectButton.SetActive(true);
				countdownBg.SetActive(false);
			}
		}
		else
		{
			connectButton.SetActive(true);
			countdownBg.SetActive(false);
		}
	}
	
	public void onConnectClick()
	{
		connectClicked = true;
		MenuManager.instance.blockerHideAll(true, true);
		
		doConnectClick();
	}

	public void doConnectClick()
	{
		// When either condition fails, login starts with this method as its callback, so the check
		// runs again after login.
		if (FB.IsLoggedIn && GameState.instance.fbState == FacebookState.LoadedFbData)
		{
			RankingManager.instance.initRanking(GameState.instance.installedFriends, onInitRankingError);
		}
		else
		{
			GameState.instance.loginToFacebook(doConnectClick);
		}
	}
	
	public void updateLocale()
	{
		titleText.text = Language.Get("SUSHI_RANKING");
		connectButtonText.text = Language.Get("CONNECT");
		if (rankingPanels != null)
		{
			for (int i = 0; i < rankingPanels.Count; i++)
			{
				rankingPanels[i].updateLocale();
			}
		}
		
		displayRankingStatus();
	}
}
