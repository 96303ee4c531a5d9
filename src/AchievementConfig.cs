/// <summary>
/// One achievement: the requirement key and threshold value, its achievement key and the gcoin
/// amount it rewards.
/// </summary>
public class AchievementConfig
{
	public AchievementRequireKey requireKey;
	public int requireValue;
	public string achievementKey;
	public int gcoinAmount;
}
