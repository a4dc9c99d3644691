/*
 * Keeps a minimap camera on the line from the game camera to the aircraft's center-of-gravity
 * pivot, at a set distance from the pivot. Start places its viewport over a UI background once;
 * LateUpdate then tracks the pivot each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMinimapFollowAircraft : MonoBehaviour {

	TGAircraftCreator tgAircraftCreator;
	float distance;

	GameCamera gameCamera;
	Transform cgPlane;

	public RectTransform miniCameraBG;
	public Camera cameraJoystick;

	// Use this for initialization
	public void Start () {

		gameCamera = FindObjectOfType<GameCamera>();
		tgAircraftCreator = FindObjectOfType<TGAircraftCreator>();
		cgPlane = GameObject.Find ("[PIVOT_CENTER_OF_GRAVITY]").transform;

		// Axis distance 20 gives 24, while 10 gives 16.
		if (tgAircraftCreator.eixoDistancia > 15){
			distance = tgAircraftCreator.eixoDistancia * 1.2f;
		} else {
			distance = tgAircraftCreator.eixoDistancia * 1.6f;
		}

		Camera cameraSelfObj = GetComponent<Camera> ();

		cameraSelfObj.nearClipPlane = 0.01f;
		// SetNear restores the near plane to 0.3 a hundredth of a second later.
		Invoke("SetNear",0.01f);	

		Vector2 pos = cameraJoystick.WorldToScreenPoint(miniCameraBG.position); 
		Rect camRec = cameraSelfObj.pixelRect;
		camRec.x = pos.x - (camRec.width/2);
		camRec.y = pos.y - (camRec.height/2);
		cameraSelfObj.pixelRect = camRec;

		camRec = cameraSelfObj.rect;
		camRec.height = miniCameraBG.GetComponent<RectTransform>().sizeDelta.y / 1536 - 0.03f;
		cameraSelfObj.rect = camRec;

		Debug.Log (miniCameraBG.GetComponent<RectTransform>().rect);
		Debug.Log (miniCameraBG.GetComponent<RectTransform>().sizeDelta);

	}

	void SetNear (){
		GetComponent<Camera> ().nearClipPlane = 0.3f;
	}
	
	// Update is called once per frame
	void LateUpdate () {

		if (cgPlane != null){
			transform.position = gameCamera.transform.position;
			transform.LookAt(cgPlane);
			// Moving forward by the camera-to-pivot gap minus distance leaves the camera exactly
			// distance from the pivot: 50 away with distance 24 moves 26.
			transform.Translate(0,0, Vector3.Distance(cgPlane.position,gameCamera.transform.position) - distance,Space.Self);
		}

	}

}
