/// <summary>
/// Reward kinds for a watched video; GachaReward is the only one.
/// </summary>
public enum VideoRewardType
{
	GachaReward
}
