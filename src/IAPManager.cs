using UnityEngine;

/*
 * Buys store items through the billing service. A paid remove-ads pack removes the ads; any
 * other paid pack is handed to whoever set onBoughtFunc (the scene adds its diamonds).
 */
public class IAPManager : MonoBehaviour
{
	public delegate void OnBought(string itemId);
	public OnBought onBoughtFunc;

	private static IAPManager _instance;
	public static IAPManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<IAPManager>();
				if (_instance != null)
					DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
	}

	public void purchase(string itemId)
	{
		Store.Purchase(itemId, onPurchaseResult);
	}

	private void onPurchaseResult(string itemId, bool paid)
	{
		if (!paid)
		{
			return;
		}
		if (IAPCollection.GetIAPConfigId(itemId) == IAPConfigId.RemoveAds)
		{
			GameState.instance.me.setHasRemovedAds(true);
			GameState.instance.saveDataToServer(SaveType.Transaction, true);
			GameState.instance.mainScene.onRemoveAds();
			MenuManager.instance.buyDiamondMenu.updateAdsText();
		}
		else if (onBoughtFunc != null)
		{
			onBoughtFunc(itemId);
		}
	}
}
