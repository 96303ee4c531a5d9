/*
 * Holds all of the player's saved values and turns them into one JSON text and back. Most values
 * have private setters and change only through their set methods. setCoins and setDiamond also
 * refresh the menu displays, while setTutorial and setLocale also save at once. save writes
 * toJSON's text to ObscuredPrefs under a single key, and load rebuilds the data from it through
 * fromJSON; GameState posts the same text to the server. A new field has to be written in toJSON
 * and read in fromJSON, or it is lost on the next load.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's values (GameState.me), kept as one JSON text locally and on the server.
/// </summary>
public class PlayerData
{
	public int coins { get; private set; }
	public int diamond { get; private set; }
	public int energy { get; private set; }
	/// <summary>
	/// GameState.Update adds one energy every ENERGY_REGEN seconds while energy is below this cap.
	/// </summary>
	public int energyCapacity = 5;
	/// <summary>
	/// The Unix second, from GameUtil.currentTimestamp, when the next energy is due. While energy
	/// is full, GameState.Update keeps pushing it to now plus one period.
	/// </summary>
	public int nextEnergyRegenTimestamp;
	public int isAskRating { get; private set; }
	public int showRewardMsgForRating { get; private set; }
	public bool hasAskedToSeeCalbeviaReward { get; private set; }
	public bool hasRemovedAds { get; private set; }
	public bool hasShownRemoveAdsMenu { get; private set; }
	public bool hasLoginToGoogle { get; private set; }
	public LocaleConfigId localeConfigId { get; private set; }
	public bool hasSelectedLocale;
	public int playCount;
	public string portalId;
	public string calbeviaAccessToken;
	// the revision of the server's copy this data is based on (a save from an older one conflicts)
	public int serverRevision;
	// null while the inbox is loading; not saved
	public Dictionary<int, MessageData> messageDatas;

	/// <summary>
	/// GameState.retrieveFBFriendsCB skips fetching the ranking while this still holds its starting
	/// value.
	/// </summary>
	public string rankingPortalId = "201";
	public List<string> rankingSorted = new List<string>();
	public Dictionary<string, RankingData> rankingDatas = new Dictionary<string, RankingData>();
	public int rankingReceivedTime;
	public bool hasUnsavedRankingScore;
	public int rankingScore;

	/// <summary>
	/// When the server's copy is loaded with a non-zero value here, GameState.overwriteLocalData
	/// turns off an active tutorial.
	/// </summary>
	private int tutorialState;
	/// <summary>
	/// A UTC day number, meaning Unix seconds divided by 86400.
	/// </summary>
	private int firstLoginVideoGachaDay;
	private Dictionary<AbilityConfigId, int> abilities = new Dictionary<AbilityConfigId, int>();
	private Dictionary<string, int> gachaLevels = new Dictionary<string, int>();
	// an achievement is reached when it has an entry; the value says whether its reward was claimed
	private Dictionary<AchievementConfigId, bool> achievements = new Dictionary<AchievementConfigId, bool>();
	private List<AchievementConfigId> shownCalbeviaAchievements = new List<AchievementConfigId>();
	private List<string> invitedFriends = new List<string>();

	// a new player
	public PlayerData()
	{
		// A new player starts with 1000 coins, 50 diamonds and 5 energy, and with four gachas at
		// level 1, so getGachaUnlockedCount starts at 4.
		coins = 1000;
		diamond = 50;
		energy = 5;
		foreach (string id in new string[] { "G01", "G02", "G03", "G04" })
		{
			gachaLevels[id] = 1;
		}
	}

	// each refreshes its panel too (MainScene.onCalbeviaClose sets the same diamonds for that)
	public void setCoins(int value)
	{
		coins = value;
		MenuManager.instance.updateCoinsAmountDisplay();
	}
	public void setDiamond(int value)
	{
		diamond = value;
		MenuManager.instance.updateDiamondAmountDisplay();
	}
	public void setEnergy(int value) { energy = value; }
	public void setIsAskRating(int value) { isAskRating = value; }
	public void setShowRewardMsgForRating(int value) { showRewardMsgForRating = value; }
	public void setHasAskedToSeeCalbeviaReward(bool value) { hasAskedToSeeCalbeviaReward = value; }
	public void setHasRemovedAds(bool value) { hasRemovedAds = value; }
	public void setHasShownRemoveAdsMenu(bool value) { hasShownRemoveAdsMenu = value; }
	public void setHasLoginToGoogle(bool value) { hasLoginToGoogle = value; }
	public int getTutorialState() { return tutorialState; }
	// the tutorial's end is kept at once (TutorialManager.disableTutorial saves nothing itself)
	public void setTutorial(int value)
	{
		tutorialState = value;
		save();
	}

	public void setLocale(LocaleConfigId value)
	{
		localeConfigId = value;
		hasSelectedLocale = true;
		save();
	}

	public int getAbility(AbilityConfigId id)
	{
		int count;
		// An ability the player never set counts as 0.
		return abilities.TryGetValue(id, out count) ? count : 0;
	}

	public void setAbility(AbilityConfigId id, int count) { abilities[id] = count; }

	public int getGachaLevel(string gachaConfigId)
	{
		int level;
		// An unknown gacha reads as level 0, which getGachaUnlockedCount treats as locked.
		return gachaLevels.TryGetValue(gachaConfigId, out level) ? level : 0;
	}

	public void setGachaLevel(string gachaConfigId, int level) { gachaLevels[gachaConfigId] = level; }

	public int getGachaUnlockedCount()
	{
		int count = 0;
		foreach (int level in gachaLevels.Values)
		{
			if (level > 0) count++;
		}
		return count;
	}

	public bool hasAchievement(AchievementConfigId id) { return achievements.ContainsKey(id); }

	public bool getAchievementStatus(AchievementConfigId id)
	{
		bool claimed;
		// Returns false both when the achievement is missing and when it is unclaimed, so
		// hasAchievement is needed to tell the two apart.
		return achievements.TryGetValue(id, out claimed) && claimed;
	}

	// marks the achievement reached; claimed says whether its reward was taken
	public void setAchievement(AchievementConfigId id, bool claimed) { achievements[id] = claimed; }

	public bool hasShownCalbeviaAchievement(AchievementConfigId id) { return shownCalbeviaAchievements.Contains(id); }

	public void setShownCalbeviaAchievement(AchievementConfigId id)
	{
		if (!shownCalbeviaAchievements.Contains(id)) shownCalbeviaAchievements.Add(id);
	}

	/// <summary>
	/// Returns the first Calbevia achievement, in AchievementCollection's order, that has been
	/// reached but not claimed, or AchievementConfigId.Empty when there is none.
	/// </summary>
	public AchievementConfigId getUnclaimedCalbeviaAchievement()
	{
		foreach (AchievementConfigId id in AchievementCollection.calbeviaAchievements)
		{
			if (hasAchievement(id) && !getAchievementStatus(id)) return id;
		}
		return AchievementConfigId.Empty;
	}

	/// <summary>
	/// Compares UTC days, so this flips back to false at midnight UTC. For example, timestamp
	/// 172800 falls on day 2.
	/// </summary>
	public bool getFirstLoginVideoGachaShownToday() { return firstLoginVideoGachaDay == GameUtil.currentTimestamp() / 86400; }
	public void setFirstLoginVideoGachaShownToday() { firstLoginVideoGachaDay = GameUtil.currentTimestamp() / 86400; }

	public void addInvitedFriend(string friendId)
	{
		if (!invitedFriends.Contains(friendId)) invitedFriends.Add(friendId);
	}

	public bool hasInvitedFriend(string friendId) { return invitedFriends.Contains(friendId); }
	public int getInvitedFriendsCount() { return invitedFriends.Count; }

	/// <summary>
	/// The id must already be in rankingDatas, or the dictionary lookup throws
	/// KeyNotFoundException.
	/// </summary>
	public RankingData getRankingData(string id) { return rankingDatas[id]; }

	public string toJSON()
	{
		JSONClass j = new JSONClass();
		j["coins"] = coins;
		j["diamond"] = diamond;
		j["energy"] = energy;
		j["energyCapacity"] = energyCapacity;
		j["nextEnergyRegenTimestamp"] = nextEnergyRegenTimestamp;
		j["isAskRating"] = isAskRating;
		j["showRewardMsgForRating"] = showRewardMsgForRating;
		j["hasAskedToSeeCalbeviaReward"] = hasAskedToSeeCalbeviaReward;
		j["hasRemovedAds"] = hasRemovedAds;
		j["hasShownRemoveAdsMenu"] = hasShownRemoveAdsMenu;
		j["hasLoginToGoogle"] = hasLoginToGoogle;
		j["localeConfigId"] = localeConfigId.ToString();
		j["hasSelectedLocale"] = hasSelectedLocale;
		j["playCount"] = playCount;
		// Null strings are left out of the text rather than written.
		if (portalId != null) j["portalId"] = portalId;
		if (calbeviaAccessToken != null) j["calbeviaAccessToken"] = calbeviaAccessToken;
		j["serverRevision"] = serverRevision;
		j["tutorialState"] = tutorialState;
		j["firstLoginVideoGachaDay"] = firstLoginVideoGachaDay;
		j["abilities"] = toNode(abilities, v => v);
		j["gachaLevels"] = toNode(gachaLevels, v => v);
		j["achievements"] = toNode(achievements, v => v);
		// Enum values, both here and as dictionary keys in toNode, are written by their names, and
		// fromJSON parses those names back.
		j["shownCalbeviaAchievements"] = toArray(shownCalbeviaAchievements);
		j["invitedFriends"] = toArray(invitedFriends);
		j["rankingPortalId"] = rankingPortalId;
		j["rankingSorted"] = toArray(rankingSorted);
		j["rankingDatas"] = toNode(rankingDatas, r => {
			JSONClass n = new JSONClass();
			// A null name or picture is written as an empty string.
			n["name"] = r.name ?? "";
			n["score"] = r.score;
			n["pictureURL"] = r.pictureURL ?? "";
			return n;
		});
		j["rankingReceivedTime"] = rankingReceivedTime;
		j["hasUnsavedRankingScore"] = hasUnsavedRankingScore;
		j["rankingScore"] = rankingScore;
		return j.ToString();
	}

	public static PlayerData fromJSON(string json)
	{
		JSONNode j = JSON.Parse(json);
		// Starts from a new player, so the constructor's values are overwritten field by field.
		PlayerData p = new PlayerData();
		p.coins = j["coins"].AsInt;
		p.diamond = j["diamond"].AsInt;
		p.energy = j["energy"].AsInt;
		p.energyCapacity = j["energyCapacity"].AsInt;
		p.nextEnergyRegenTimestamp = j["nextEnergyRegenTimestamp"].AsInt;
		p.isAskRating = j["isAskRating"].AsInt;
		p.showRewardMsgForRating = j["showRewardMsgForRating"].AsInt;
		p.hasAskedToSeeCalbeviaReward = j["hasAskedToSeeCalbeviaReward"].AsBool;
		p.hasRemovedAds = j["hasRemovedAds"].AsBool;
		p.hasShownRemoveAdsMenu = j["hasShownRemoveAdsMenu"].AsBool;
		p.hasLoginToGoogle = j["hasLoginToGoogle"].AsBool;
		// Enum.Parse throws ArgumentException for a name the enum lacks, such as a locale that has
		// been removed.
		p.localeConfigId = parse<LocaleConfigId>(j["localeConfigId"].Value);
		p.hasSelectedLocale = j["hasSelectedLocale"].AsBool;
		p.playCount = j["playCount"].AsInt;
		p.portalId = j["portalId"];
		p.calbeviaAccessToken = j["calbeviaAccessToken"];
		p.serverRevision = j["serverRevision"].AsInt;
		p.tutorialState = j["tutorialState"].AsInt;
		p.firstLoginVideoGachaDay = j["firstLoginVideoGachaDay"].AsInt;
		// Clears the four default gacha levels so that only the saved levels remain.
		p.gachaLevels.Clear();
		JSONNode n = j["abilities"];
		foreach (string key in n.Keys) p.abilities[parse<AbilityConfigId>(key)] = n[key].AsInt;
		n = j["gachaLevels"];
		foreach (string key in n.Keys) p.gachaLevels[key] = n[key].AsInt;
		n = j["achievements"];
		foreach (string key in n.Keys) p.achievements[parse<AchievementConfigId>(key)] = n[key].AsBool;
		foreach (JSONNode c in j["shownCalbeviaAchievements"].Children) p.shownCalbeviaAchievements.Add(parse<AchievementConfigId>(c.Value));
		foreach (JSONNode c in j["invitedFriends"].Children) p.invitedFriends.Add(c.Value);
		p.rankingPortalId = j["rankingPortalId"].Value;
		foreach (JSONNode c in j["rankingSorted"].Children) p.rankingSorted.Add(c.Value);
		n = j["rankingDatas"];
		foreach (string key in n.Keys)
		{
			// Each entry's id comes from its key, since toJSON writes only the name, score and
			// picture.
			p.rankingDatas[key] = new RankingData { id = key, name = n[key]["name"].Value, score = n[key]["score"].AsInt, pictureURL = n[key]["pictureURL"].Value };
		}
		p.rankingReceivedTime = j["rankingReceivedTime"].AsInt;
		p.hasUnsavedRankingScore = j["hasUnsavedRankingScore"].AsBool;
		p.rankingScore = j["rankingScore"].AsInt;
		return p;
	}

	/// <summary>
	/// Keys become strings through ToString, and each value goes through the given converter.
	/// </summary>
	private static JSONClass toNode<K, V>(Dictionary<K, V> d, Func<V, JSONNode> value)
	{
		JSONClass n = new JSONClass();
		foreach (KeyValuePair<K, V> kvp in d) n[kvp.Key.ToString()] = value(kvp.Value);
		return n;
	}

	private static JSONArray toArray<T>(List<T> list)
	{
		JSONArray a = new JSONArray();
		foreach (T x in list) a.Add(x.ToString());
		return a;
	}

	private static T parse<T>(string name) { return (T) Enum.Parse(typeof(T), name); }

	public void save()
	{
		// The whole data is stored as one text under a single key, and Save writes it out at once.
		ObscuredPrefs.SetString("playerData", toJSON());
		ObscuredPrefs.Save();
	}

	public static PlayerData load()
	{
		string json = ObscuredPrefs.GetString("playerData");
		// An empty stored text gives a new player. Anything else is parsed, and fromJSON's
		// exceptions are passed on to the caller.
		return json == "" ? new PlayerData() : fromJSON(json);
	}
}
