/*
 * Handles Escape during a mission by acting on one screen in priority order: the description panel
 * closes through MissionController, then the leave panel hides, then the pause menu opens, or
 * resumes when already open.
 */
using UnityEngine;

public class DeviceBackButtonInGame : MonoBehaviour {


	private HUDInfoMinimap hudInfo;
	public PauseScript pauseSC;
	public GameObject panelDescription;
	public GameObject leaveGamePanel;
	private MissionController missionController;

	void Start(){
		hudInfo = FindObjectOfType<HUDInfoMinimap> ();
	}

	private void performAction()
    {
	        if(panelDescription.activeSelf){
				// Found lazily and skipped if absent.
				if (missionController == null) {
					missionController = FindObjectOfType<MissionController>();
				}
				if (missionController != null) {
					missionController.BtnClose ();
				}
	        } else if (leaveGamePanel.activeSelf) {
		        leaveGamePanel.SetActive(false);
	        } else if (!hudInfo.PauseMenu.activeSelf){
				hudInfo.AbrirPause ();
	        } else {
				pauseSC.ResumeGame ();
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
