using System.Collections.Generic;
using UnityEngine;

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

	public void initRanking(Dictionary<string, FBFriend> friends, NetworkErrorRes onError)
	{
	}

	public void saveRankingScore(int score)
	{
	}

	public void updateRankingScore(int coinsGained)
	{
	}
}
