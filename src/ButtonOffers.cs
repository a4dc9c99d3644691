using UnityEngine;

public class ButtonOffers : MonoBehaviour {

	// each check is named by the product id of its offer
	public GameObject[] offerChecks;

	public void UpdateOfferChecks () {

		foreach (GameObject check in offerChecks) {
			check.SetActive (InAppManager.instance.CheckOwnsItem (check.name));
		}

	}
}
