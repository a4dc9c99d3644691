// Stand-in for the Unibill billing plug-in. Its catalogue is the plain inventory file beside it,
// unibill-inventory.txt: one "bundleid.productid price" a line. It answers unpaid: no purchase or restore
// ever completes by itself; only a test's own ReportPaid call reports a product as paid.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class PurchasableItem {
	public string Id;
	public string localizedPriceString;
}

public static class Unibiller {
	// raised with the product's bundle id and a receipt when a purchase or a restore completes
	public static Action<string, string> onPurchaseCompleted;

	public static PurchasableItem[] AllPurchasableItems = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "unibill-inventory.txt"))
		.Select (line => line.Split (' ')).Select (f => new PurchasableItem { Id = f[0], localizedPriceString = f[1] }).ToArray ();

	public static PurchasableItem GetPurchasableItemById (string id) => AllPurchasableItems.FirstOrDefault (item => item.Id == id);

	public static void initiatePurchase (string id, string developerPayload) {
		Debug.Log ("Unibill stand-in: " + id + " is not paid");
	}

	public static void restoreTransactions () {
		Debug.Log ("Unibill stand-in: nothing paid to restore");
	}

	public static void ReportPaid (string id) {
		onPurchaseCompleted?.Invoke (id, "stand-in receipt " + id);
	}
}
