/*
 * install adds an empty child at this object's own position, named as the centre-of-gravity pivot.
 */
using UnityEngine;

public class TGAircraftCreator : MonoBehaviour {

	public float eixoDistancia;

	public void install () {

		GameObject pivot = new GameObject ("[PIVOT_CENTER_OF_GRAVITY]");
		pivot.transform.position = transform.position;
		pivot.transform.parent = transform;

	}
}
