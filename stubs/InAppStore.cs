// Stand-in for the app store's billing plug-in: a service, not rebuilt. It takes no payment, so a
// purchase answers unpaid and buys nothing, unless a test's own call has set it paid. Paid, it
// remembers the product and answers through the asking object's listener by message, as a store
// plug-in calls back into Unity; a restore answers once for each product it remembers.
using System.Collections.Generic;
using UnityEngine;

public static class InAppStore
{
	static bool paid;
	static readonly List<string> products = new List<string>();

	public static void SetPaid(bool value) { paid = value; }

	public static void Purchase(string productId, GameObject listener)
	{
		Debug.Log("Store: purchase " + productId + (paid ? " paid" : " not paid"));
		if (!paid) return;
		if (!products.Contains(productId)) products.Add(productId);
		listener.SendMessage("StoreSuccessfullPurchaseEventListener", productId);
	}

	public static void Restore(GameObject listener)
	{
		Debug.Log("Store: restore");
		foreach (string productId in products.ToArray()) listener.SendMessage("StoreSuccessRestoreEventListener", productId);
	}
}
