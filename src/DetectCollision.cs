/*
 * Destroys the aircraft through TGDestroyAircraft the first time this trigger touches a collider
 * tagged Ground or Obstacle, guarded by a local flag and the destroyer's isDestroyed state.
 */
using UnityEngine;

public class DetectCollision : MonoBehaviour {

	bool onetime; TGDestroyAircraft tgDestroy;

	// Use this for initialization
	void Start () {
		
		tgDestroy = FindObjectOfType<TGDestroyAircraft> ();
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Looked up again if Start found none.
		if (tgDestroy == null) {
			tgDestroy = FindObjectOfType<TGDestroyAircraft> ();
		}
		if (other.gameObject.tag == "Ground" && onetime == false && tgDestroy.isDestroyed == false){
			tgDestroy.DestroyAirplane ();
			onetime = true;

		}
		if (other.gameObject.tag == "Obstacle" && onetime == false && tgDestroy.isDestroyed == false){
			tgDestroy.DestroyAirplane ();
			onetime = true;

		}
	

	}

	void OnTriggerStay(Collider other)
	{
		if (tgDestroy == null) {
			tgDestroy = FindObjectOfType<TGDestroyAircraft> ();
		}
		// Repeating the test each physics step while overlapping lets a contact that didn't
		// qualify on entry still trigger later.
		if (other.gameObject.tag == "Ground" && tgDestroy.isDestroyed == false && onetime == false ){
			tgDestroy.DestroyAirplane ();
			onetime = true;

		}
		if (other.gameObject.tag == "Obstacle" && tgDestroy.isDestroyed == false && onetime == false ){
			tgDestroy.DestroyAirplane ();
			onetime = true;
		}
	}

}
