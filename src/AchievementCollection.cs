/*
 * The static constructor builds a table of achievement settings. Each add call registers a pair
 * with the same requirement: a Calbevia entry that pays G-coins, and a Google entry that carries a
 * Play achievement key. The two id lists keep the pairs in registration order.
 * canClaimOnThisPlatform tells the two kinds apart by the id's number alone.
 */
using System.Collections.Generic;

/// <summary>
/// Calbevia achievements (ids below 1000) pay G-coins; Google ones unlock a Google Play achievement (achievementKey).
/// </summary>
public static class AchievementCollection
{
	public static Dictionary<AchievementConfigId, AchievementConfig> achievementConfigs = new Dictionary<AchievementConfigId, AchievementConfig>();
	public static List<AchievementConfigId> calbeviaAchievements = new List<AchievementConfigId>();
	public static List<AchievementConfigId> googleAchievements = new List<AchievementConfigId>();

	/// <summary>
	/// Nine pairs give eighteen table entries and nine ids in each list. An id used twice would
	/// make Dictionary.Add throw, and the first use of the class would then fail with
	/// TypeInitializationException.
	/// </summary>
	static AchievementCollection()
	{
		add(AchievementConfigId.OpenForBusiness, AchievementConfigId.GoogleCalbeviaSupporter, AchievementRequireKey.SIGNUP, 1, 100);
		add(AchievementConfigId.Millionaire, AchievementConfigId.GoogleMillionaire, AchievementRequireKey.COIN, 1000000, 300);
		add(AchievementConfigId.PeoplePerson, AchievementConfigId.GooglePeoplePerson, AchievementRequireKey.GACHA, 5, 100);
		add(AchievementConfigId.PrAssistant, AchievementConfigId.GooglePrAssistant, AchievementRequireKey.GACHA, 6, 120);
		add(AchievementConfigId.PrDirector, AchievementConfigId.GooglePrDirector, AchievementRequireKey.GACHA, 8, 150);
		add(AchievementConfigId.CelebrityChef, AchievementConfigId.GoogleCelebrityChef, AchievementRequireKey.GACHA, 10, 300);
		add(AchievementConfigId.Contender, AchievementConfigId.GoogleContender, AchievementRequireKey.RANKING, 3, 100);
		add(AchievementConfigId.Recognized, AchievementConfigId.GoogleRecognized, AchievementRequireKey.RANKING, 2, 150);
		add(AchievementConfigId.Number1, AchievementConfigId.GoogleNumber1, AchievementRequireKey.RANKING, 1, 200);
	}

	// a Calbevia achievement and its Google twin, reached the same way
	private static void add(AchievementConfigId calbeviaId, AchievementConfigId googleId, AchievementRequireKey requireKey, int requireValue, int gcoinAmount)
	{
		// The Calbevia entry gets gcoinAmount but no achievementKey. The Google entry gets the
		// reverse, so its gcoinAmount stays 0. Its key is the fixed prefix followed by the Google
		// id's enum number in decimal.
		achievementConfigs.Add(calbeviaId, new AchievementConfig { requireKey = requireKey, requireValue = requireValue, gcoinAmount = gcoinAmount });
		achievementConfigs.Add(googleId, new AchievementConfig { requireKey = requireKey, requireValue = requireValue, achievementKey = "CgkIgameEAIQ" + (int) googleId });
		calbeviaAchievements.Add(calbeviaId);
		googleAchievements.Add(googleId);
	}

	public static bool canClaimOnThisPlatform(AchievementConfigId achievementConfigId)
	{
		// The result comes from the number alone, not from which list holds the id. So it is right
		// only as long as the Calbevia enum values stay below 1000 and the Google ones do not.
		return (int) achievementConfigId < 1000;
	}
}
