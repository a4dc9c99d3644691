using UnityEngine;

public class MenuController : MonoBehaviour {

	public GameObject buttonFuelImg;
	public GameObject offerButton;

	// each lock is named by the product id it locks
	public GameObject[] productLocks;

	public void UpdatePurchaseInfo (string bundleId, string receipt) {

		foreach (GameObject productLock in productLocks) {
			if (InAppManager.GetProductBundleId (productLock.name) == bundleId) {
				productLock.SetActive (false);
			}
		}

	}
}
