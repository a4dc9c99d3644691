/*
 * Writes TGMediation's reward count as text into fuelText.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFuel : MonoBehaviour {

	public Text fuelText;

	public void UpdateFuel () {

		fuelText.text = TGMediation.GetRewardCount ().ToString ();

	}
}
