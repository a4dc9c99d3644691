/*
 * AbrirPause shows the pause menu and stops game time by setting timeScale to 0.
 */
using UnityEngine;

public class HUDInfoMinimap : MonoBehaviour {

	public GameObject PauseMenu;

	public void AbrirPause () {

		PauseMenu.SetActive (true);
		Time.timeScale = 0f;

	}
}
