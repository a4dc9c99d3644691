/*
 * Runs the game's flight scripts on the scene that Program.Flight builds. Frames are stepped with
 * Engine.Frame and Input is set directly, then the tests check the transforms, PlayerPrefs, time
 * scale and active states that the scripts leave behind. Each test starts from the scene that the
 * constructor builds. The aircraft in play is found through its TGAircraftCreator, and only the
 * spawned copy has one in the scene, because the built aircraft was made a prefab.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class FlightTests : SceneTest {

	public FlightTests () {
		Program.Flight ();
	}

	/// <summary>
	/// FindObjectOfType looks only at active objects in the scene, so this returns the spawned copy
	/// and never the prefab.
	/// </summary>
	static GameObject Aircraft () => Object.FindObjectOfType<TGAircraftCreator> ().gameObject;

	[Fact]
	public void CalibrationTakesTheCurrentTiltAsTheBottom () {
		// This tilt has length 2 and points along negative Y. After calibration the reading must
		// come back as the unit vector (0, 0, -1), and a later tilt of (0, 0, -1) must come back
		// as (0, 1, 0).
		Input.acceleration = new Vector3 (0, -2, 0);
		Play (0.5f);
		CalibrationManager.Calibrate ();
		Near (new Vector3 (0, 0, -1), CalibrationManager.FixedAcceleration ());
		Input.acceleration = new Vector3 (0, 0, -1);
		Play (0.5f);
		Near (new Vector3 (0, 1, 0), CalibrationManager.FixedAcceleration ());
	}

	[Theory]
	[InlineData (20f, 24f)]
	[InlineData (10f, 16f)]
	public void MinimapCameraLooksAtThePivotFromTheGameCamerasSide (float eixoDistancia, float distance) {
		Object.FindObjectOfType<DebugSceneScript> ().prefabToInstall.GetComponent<TGAircraftCreator> ().eixoDistancia = eixoDistancia;
		Camera minimap = Named ("MinimapCamera").GetComponent<Camera> ();
		Vector3 background = Named ("MinimapBG").transform.position, gameCamera = Named ("GameCamera").transform.position;
		Engine.Frame (1 / 60f);
		Assert.Equal (0.01f, minimap.nearClipPlane);
		// UICamera is at (0, 0, -10), so the background at (3, -2, 0) lies at (3, -2, 10) from it.
		// The focal length is 768 / tan 30° ≈ 1330.2, so x ≈ 1024 + 3 × 1330.2 / 10 ≈ 1423.1
		// pixels, which is where the minimap's centre must land.
		Assert.Equal (Named ("UICamera").GetComponent<Camera> ().WorldToScreenPoint (background).x, minimap.pixelRect.x + minimap.pixelRect.width / 2, 2);
		// 300 / 1536 ≈ 0.1953, less 0.03, gives a height of about 0.1653 of the screen.
		Assert.Equal (300f / 1536 - 0.03f, minimap.rect.height, 4);
		Vector3 pivot = GameObject.Find ("[PIVOT_CENTER_OF_GRAVITY]").transform.position, at = minimap.transform.position;
		Assert.Equal (distance, Vector3.Distance (at, pivot), 3);
		Near ((gameCamera - pivot).normalized, (at - pivot).normalized);
		// rotation × (0, 0, 1) is the camera's forward direction, which must point straight at the
		// pivot.
		Near ((pivot - at) * (1 / distance), minimap.transform.rotation * new Vector3 (0, 0, 1));
		Engine.Frame (1 / 60f);
		Assert.Equal (0.3f, minimap.nearClipPlane);
	}

	[Fact]
	public void FreeCameraMovesInItsOwnFrameAndAClickTogglesMouseLook () {
		Transform free = Named ("FreeCamera").transform;
		// A yaw of 90 turns local forward to world +x, so Vertical 1 held for 0.5 s moves the
		// camera from (0, 10, 0) to (100, 10, 0).
		free.localEulerAngles = new Vector3 (0, 90, 0);
		Input.axes["Vertical"] = 1;
		Engine.Frame (0.5f);
		Near (new Vector3 (100, 10, 0), free.position);
		Input.axes["Vertical"] = 0;
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = 3;
		Engine.Frame (0.1f);
		Near (new Vector3 (0, 90, 0), free.localEulerAngles);
		// The click lasts one frame, yet mouse look stays on for the frame after it. The value 315
		// is a pitch of -45, read back in the range 0 to 360.
		Input.mouseUp = true;
		Engine.Frame (0.1f);
		Near (new Vector3 (315, 105, 0), free.localEulerAngles);
		Engine.Frame (0.1f);
		Near (new Vector3 (300, 120, 0), free.localEulerAngles);
	}

	[Fact]
	public void InternetCheckIsTrueOnlyWhenAPageOpens () {
		// Port 0 lets the system pick a free port. Setting DefaultWebProxy sends WebRequest
		// traffic that uses the default proxy to this listener instead of the network.
		TcpListener proxy = new TcpListener (IPAddress.Loopback, 0);
		proxy.Start ();
		WebRequest.DefaultWebProxy = new WebProxy ("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port);
		Task serve = Task.Run (() => {
			using TcpClient client = proxy.AcceptTcpClient ();
			NetworkStream stream = client.GetStream ();
			StreamReader request = new StreamReader (stream);
			while (!string.IsNullOrEmpty (request.ReadLine ())) { }
			stream.Write (Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
		});
		Assert.True (CheckInternetConnection.CheckNow ());
		serve.Wait ();
		proxy.Stop ();
		Assert.False (CheckInternetConnection.CheckNow ());
	}

	[Fact]
	public void SpawnedAircraftIsACopyAtTheOriginWithItsPivot () {
		Engine.Frame (1 / 60f);
		Near (Vector3.zero, Aircraft ().transform.position);
		Assert.Equal (Aircraft ().transform, GameObject.Find ("[PIVOT_CENTER_OF_GRAVITY]").transform.parent);
		// Instantiate repoints the copy's field from the prefab to the copy, so the rig follows
		// the aircraft in play.
		Assert.Same (Aircraft (), GameObject.Find ("CameraRig").GetComponent<FollowAircraft> ().objeto);
	}

	[Fact]
	public void ColliderCopiesTheAircraftsPositionAndRotation () {
		Engine.Frame (1 / 60f);
		Aircraft ().transform.position = new Vector3 (1, 2, 3);
		Aircraft ().transform.localEulerAngles = new Vector3 (10, 20, 30);
		Engine.Frame (1 / 60f);
		Transform collider = GameObject.Find ("AircraftCollider").transform;
		Near (new Vector3 (1, 2, 3), collider.position);
		Near (new Vector3 (10, 20, 30), collider.rotation.eulerAngles);
	}

	[Fact]
	public void CameraRigLeavesTheAircraftAndKeepsItsFirstOffset () {
		Play (2 / 60f);
		Transform rig = GameObject.Find ("CameraRig").transform;
		Assert.Null (rig.parent);
		Aircraft ().transform.position = new Vector3 (10, 20, 30);
		Aircraft ().transform.localEulerAngles = new Vector3 (0, 90, 0);
		Engine.Frame (1 / 60f);
		// The build offset (0, 2, -8) is kept in world axes: (10, 20, 30) + (0, 2, -8) = (10, 22,
		// 22). The offset is not turned by the aircraft's 90 degree yaw, although the rig's angles
		// do follow the aircraft.
		Near (new Vector3 (10, 22, 22), rig.position);
		Near (new Vector3 (0, 90, 0), rig.localEulerAngles);
	}

	// The control panel lives in the pause menu: it starts when the menu opens, with time stopped.
	static ControlPanelScript ControlPanel () {
		// AbrirPause sets timeScale to 0, so the panel, now active, gets its Start in this frame
		// with a deltaTime of 0.
		Object.FindObjectOfType<HUDInfoMinimap> ().AbrirPause ();
		Engine.Frame (1 / 60f);
		return Object.FindObjectOfType<ControlPanelScript> ();
	}

	[Fact]
	public void RightArrowStepsTheModeSwapsTheSticksAndSlidesThePanel () {
		ControlPanelScript panel = ControlPanel ();
		Assert.False (panel.leftArrow.activeSelf);
		Assert.Equal ("1", panel.numberMode.text);
		Near (new Vector3 (-100, 100, 0), panel.Elevator.position);
		panel.RightArrow ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Control"));
		Assert.Equal (MissionController.ControlMode.DefaultMode, MissionController.controlMode);
		Near (new Vector3 (100, 100, 0), panel.Elevator.position);
		Near (new Vector3 (-100, 100, 0), panel.Trote.position);
		Assert.True (panel.leftArrow.activeSelf);
		Play (0.15f);
		Assert.Equal (10f, panel.ControlBG.transform.position.x, 0);
		Assert.Equal ("1", panel.numberMode.text);
		Play (0.5f);
		Assert.Equal ("2", panel.numberMode.text);
		Assert.Equal (0f, panel.ControlBG.transform.position.x);
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void ArrowsHideAtTheEndsAndKeepTheModeInRange () {
		// Mode 3 is the last one, so the right arrow starts hidden and RightArrow leaves Modes at
		// 3. The four LeftArrow calls must then stop at 0.
		PlayerPrefs.SetInt ("Control", 3);
		ControlPanelScript panel = ControlPanel ();
		Assert.False (panel.rightArrow.activeSelf);
		panel.RightArrow ();
		Assert.Equal (3, panel.Modes);
		for (int i = 0; i < 4; i++) panel.LeftArrow ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Control"));
		Assert.Equal (MissionController.ControlMode.MirrorDefaultVariation, MissionController.controlMode);
		Assert.False (panel.leftArrow.activeSelf);
		Assert.True (panel.rightArrow.activeSelf);
	}

	[Fact]
	public void ShortLivedObjectIsGoneAfterItsTime () {
		// TimeToDestroy is 1 s, so the object is still there after one second and gone 0.05 s
		// later.
		Play (1f);
		Assert.NotNull (GameObject.Find ("Explosion"));
		Play (0.05f);
		Assert.Null (GameObject.Find ("Explosion"));
	}

	[Theory]
	[InlineData ("Ground", "OnTriggerEnter", true)]
	[InlineData ("Obstacle", "OnTriggerStay", true)]
	[InlineData ("Water", "OnTriggerEnter", false)]
	public void TouchingGroundOrObstacleDestroysTheAircraft (string tag, string touch, bool destroyed) {
		// Plays two frames so that the spawned aircraft and its collider are in play.
		Play (2 / 60f);
		GameObject ground = GameObject.Find ("Ground");
		ground.tag = tag;
		TGDestroyAircraft aircraft = Object.FindObjectOfType<TGDestroyAircraft> ();
		GameObject.Find ("AircraftCollider").SendMessage (touch, ground.GetComponent<Collider> ());
		Assert.Equal (destroyed, aircraft.isDestroyed);
		Assert.Equal (!destroyed, aircraft.gameObject.activeSelf);
	}

	[Fact]
	public void BackButtonInFlightClosesTheDescriptionThenTheLeavePanelThenPausesAndResumes () {
		GameObject pause = Named ("PauseMenu"), leave = Named ("LeaveGamePanel");
		Escape ();
		Assert.False (Named ("MissionDescription").activeSelf);
		leave.SetActive (true);
		Escape ();
		Assert.False (leave.activeSelf);
		Assert.False (pause.activeSelf);
		Escape ();
		Assert.True (pause.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Escape ();
		Assert.False (pause.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}
}
