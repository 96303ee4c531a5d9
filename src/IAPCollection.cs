/*
 * Maps each store item to the store id it is sold under and the diamonds it grants.
 */
using System.Collections.Generic;

public static class IAPCollection
{
	public static Dictionary<IAPConfigId, IAPConfig> iapConfigs = new Dictionary<IAPConfigId, IAPConfig> {
		{ IAPConfigId.Diamond100, new IAPConfig { itemId = "diamond_100", diamondValue = 100 } },
		{ IAPConfigId.Diamond550, new IAPConfig { itemId = "diamond_550", diamondValue = 550 } },
		{ IAPConfigId.Diamond1200, new IAPConfig { itemId = "diamond_1200", diamondValue = 1200 } },
		{ IAPConfigId.Diamond2500, new IAPConfig { itemId = "diamond_2500", diamondValue = 2500 } },
		{ IAPConfigId.Diamond6500, new IAPConfig { itemId = "diamond_6500", diamondValue = 6500 } },
		{ IAPConfigId.RemoveAds, new IAPConfig { itemId = "remove_ads", diamondValue = 0 } }
	};

	/// <summary>
	/// Searches the entries one by one for a matching store id and throws KeyNotFoundException when
	/// none matches. IAPManager.onPurchaseResult calls this for every paid purchase, so each id the
	/// store can sell must have an entry here.
	/// </summary>
	public static IAPConfigId GetIAPConfigId(string itemId)
	{
		foreach (KeyValuePair<IAPConfigId, IAPConfig> kvp in iapConfigs)
		{
			if (kvp.Value.itemId == itemId)
			{
				return kvp.Key;
			}
		}
		throw new KeyNotFoundException(itemId);
	}
}
