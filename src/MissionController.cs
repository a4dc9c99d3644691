/*
 * Keeps the control mode in a static field shared by all scripts, and BtnClose hides the mission
 * description panel.
 */
using UnityEngine;

public class MissionController : MonoBehaviour {

	public enum ControlMode { DefaultMode, MirrorDefault, DefaultVariation, MirrorDefaultVariation }

	public static ControlMode controlMode;

	public GameObject panelDescription;

	public void BtnClose () {

		panelDescription.SetActive (false);

	}
}
