// Stand-in for the app store's in-app billing: a purchase answers unpaid unless test code sets Paid.
using System;
using UnityEngine;

public static class Store {
	public static bool Paid;

	public static void Purchase(string itemId, Action<string, bool> onResult) {
		bool paid = Paid;
		Engine.Print("store: purchase " + itemId + (paid ? " paid" : " unpaid"));
		Engine.Post(() => onResult(itemId, paid));
	}
}
