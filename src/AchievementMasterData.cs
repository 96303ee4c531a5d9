/*
 * Holds achievement ids, requirement keys and reward kinds as enums whose numbers are set by hand.
 */
using UnityEngine;

public enum AchievementConfigId
{
	Empty = -1,

OpenForBusiness = 9,
Millionaire = 10,
PeoplePerson =11,
/// <summary>
/// PrAssistant is 14 and PrDirector is 12, so listing order does not follow numeric order.
/// </summary>
PrAssistant =14,
PrDirector =12,
CelebrityChef =13,
Contender =15,
Recognized =16,
Number1 =17,

	GoogleCalbeviaSupporter = 1006,
	GoogleMillionaire = 1007,
	GooglePeoplePerson = 1008,
	GooglePrAssistant = 1011,
	GooglePrDirector = 1009,
	GoogleCelebrityChef = 1010,
	GoogleContender = 1012,
	GoogleRecognized = 1013,
	GoogleNumber1 = 1014,

}

public enum AchievementRequireKey
{
	STAGE = 1,
	SIGNUP = 2,
	GACHA = 3,
    COIN = 4,
    RANKING = 5,
}

public enum AchievementRewardType
{
	SyderexReward = 1,
    GoogleReward = 4,
}
