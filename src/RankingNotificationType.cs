/// <summary>
/// Which change of the player's ranking place the notification menu tells.
/// </summary>
public enum RankingNotificationType
{
	RankingDropped,
	RankingIncreased
}
