using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/*
 * The ranking among the player and their Facebook friends by coins gained in one game, for a
 * period, kept on the server.
 */
public class RankingManager : MonoBehaviour
{
	private static RankingManager _instance;
	public static RankingManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<RankingManager>();
				if (_instance != null)
					DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	public bool isRankingDropped;
	public bool isRankingIncreased;
	public bool hasShownRankingThisSession;
	// seconds left in the current ranking period; negative when there is none
	public int tempRankingTimeLeft = -1;

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
	}

	// Joins the ranking with the friends; the answer is the ranking of the player and the friends who
	// joined, and the seconds left in the period.
	public void initRanking(Dictionary<string, FBFriend> friends, NetworkErrorRes onError)
	{
		WWWForm form = new WWWForm();
		form.AddField("portal_id", GameState.instance.me.portalId);
		// the player's id stands for its name
		form.AddField("name", GameState.instance.me.portalId);
		form.AddField("friend_ids", string.Join(",", friends.Keys));
		NetworkManager.callServerPost("ranking/join", form, (string res) => {
			MenuManager.instance.blockerHideAll(false, true);
			if (!onRankingReceived(res))
			{
				onError();
			}
		}, onError);
	}

	// Sends the best score of the period (MenuManager, when a menu opens outside the game); the
	// answer is the new ranking, or that the period has ended.
	public void saveRankingScore(int score)
	{
		WWWForm form = new WWWForm();
		form.AddField("portal_id", GameState.instance.me.rankingPortalId);
		form.AddField("score", score);
		NetworkManager.callServerPost("ranking/score", form, (string res) => onRankingReceived(res), null);
	}

	// After a game: a better score than the period's best is kept until it is sent.
	public void updateRankingScore(int coinsGained)
	{
		PlayerData me = GameState.instance.me;
		if (me.rankingPortalId != "201" && coinsGained > me.rankingScore)
		{
			me.rankingScore = coinsGained;
			me.hasUnsavedRankingScore = true;
			GameState.instance.saveDataToServer();
		}
	}

	// False for an error answer. A changed place of the player raises the dropped or increased notice.
	private bool onRankingReceived(string res)
	{
		JSONNode json = JSON.Parse(res);
		if (NetworkManager.checkError(json) != null)
		{
			return false;
		}
		PlayerData me = GameState.instance.me;
		if (json["ended"] != null)
		{
			// the player is out until connecting again; the main screen tells it once
			me.rankingPortalId = "201";
			me.hasUnsavedRankingScore = false;
			me.rankingScore = 0;
			tempRankingTimeLeft = -1;
			GameState.instance.showRankingEndedError = true;
			GameState.instance.mainScene.rankingMenu.displayRankingStatus();
		}
		else
		{
			int oldPlace = me.rankingPortalId == "201" ? -1 : me.rankingSorted.IndexOf(me.rankingPortalId);
			me.rankingPortalId = me.portalId;
			me.rankingSorted.Clear();
			me.rankingDatas.Clear();
			foreach (JSONNode node in json["ranking"].Children)
			{
				RankingData data = new RankingData { id = node["portal_id"].Value, name = node["name"].Value, score = node["score"].AsInt };
				me.rankingSorted.Add(data.id);
				me.rankingDatas[data.id] = data;
			}
			int place = me.rankingSorted.IndexOf(me.rankingPortalId);
			if (oldPlace >= 0 && place != oldPlace)
			{
				isRankingDropped = place > oldPlace;
				isRankingIncreased = place < oldPlace;
			}
			// a better score than the server's stays pending
			if (me.getRankingData(me.rankingPortalId).score >= me.rankingScore)
			{
				me.rankingScore = me.getRankingData(me.rankingPortalId).score;
				me.hasUnsavedRankingScore = false;
			}
			me.rankingReceivedTime = GameUtil.currentTimestamp();
			tempRankingTimeLeft = json["time_left"].AsInt;
			GameState.instance.mainScene.rankingMenu.init();
		}
		GameState.instance.saveDataToServer();
		return true;
	}
}
