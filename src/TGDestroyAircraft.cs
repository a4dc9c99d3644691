/*
 * DestroyAirplane flags the aircraft as destroyed and deactivates its object, together with its
 * children.
 */
using UnityEngine;

public class TGDestroyAircraft : MonoBehaviour {

	public bool isDestroyed;

	public void DestroyAirplane () {

		isDestroyed = true;
		gameObject.SetActive (false);

	}
}
