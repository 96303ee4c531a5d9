/// <summary>
/// The keys of IAPCollection.iapConfigs, one for each store item.
/// </summary>
public enum IAPConfigId
{
	Diamond100,
	Diamond550,
	Diamond1200,
	Diamond2500,
	Diamond6500,
	RemoveAds
}
