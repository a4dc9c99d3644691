/*
 * On Escape, which is also the Android back button, closes any open menu dialogs, or opens the
 * quit prompt when none is showing.
 */
using UnityEngine;

public class DeviceBackButton : MonoBehaviour {


	public GameObject OffersScreen;
	public GameObject FuelScreen;
	public GameObject CloseGameScreen;
	public GameObject ErrorDialogPanel;

	private void performAction() {
	
		// A prompt opened here isn't closed again below, since the later checks only cover the
		// other three screens.
		if (!CloseGameScreen.activeSelf && !OffersScreen.activeSelf && !FuelScreen.activeSelf && !ErrorDialogPanel.activeSelf) {
			CloseGameScreen.SetActive (true);
		} else if (CloseGameScreen.activeSelf) {
			CloseGameScreen.SetActive (false);
		}
		if (OffersScreen.activeSelf) {
			OffersScreen.SetActive (false);
		}
		if (FuelScreen.activeSelf) {
			FuelScreen.SetActive (false);
		}
		if (ErrorDialogPanel.activeSelf) {
			ErrorDialogPanel.SetActive (false);
		}


	}

	// Update is called once per frame
	void  Update (){
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			performAction();
		}
       
	}
}
