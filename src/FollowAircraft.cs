/*
 * Makes this object trail objeto by adding its own starting world position and local rotation to
 * the target's each frame, after detaching from its parent.
 */
using UnityEngine;

public class FollowAircraft : MonoBehaviour {
	public GameObject objeto;

		private Vector3 firstPosition;
		private Vector3 firstRotation;
		private Vector3 deslocPosition = Vector3.zero;
		private Vector3 deslocRotation = Vector3.zero;

		void Start () {
		firstPosition = this.transform.position;
		firstRotation = this.transform.localEulerAngles; 

		this.gameObject.transform.parent = null;
	
	}
	
	// Update is called once per frame
	void Update () {
		if (objeto != null) {
			
			// Offsets are added per axis and not rotated with the target: start (0,5,-10) with the
			// target at (100,0,0) gives (100,5,-10).
			deslocPosition.x = firstPosition.x + objeto.transform.position.x;
			deslocPosition.y = firstPosition.y + objeto.transform.position.y;
			deslocPosition.z = firstPosition.z + objeto.transform.position.z;
			
			deslocRotation.x = firstRotation.x + objeto.transform.localEulerAngles.x;
			deslocRotation.y = firstRotation.y + objeto.transform.localEulerAngles.y;
			deslocRotation.z = firstRotation.z + objeto.transform.localEulerAngles.z;
			
			this.transform.position = deslocPosition;
			this.transform.localEulerAngles = deslocRotation;

		}

	}
}
