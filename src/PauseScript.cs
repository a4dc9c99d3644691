/*
 * ResumeGame hides its own object and sets timeScale back to 1.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public void ResumeGame () {

		gameObject.SetActive (false);
		Time.timeScale = 1f;

	}
}
