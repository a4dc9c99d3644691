using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour {

	public float TimeToDestroy=1.0f;

	// Use this for initialization
	void Start () {

		// The countdown starts in Start, so an object that is never enabled is never scheduled.
		Destroy(this.gameObject, TimeToDestroy);

	}
}
