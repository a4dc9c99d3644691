// Plays Unity's part for the game's scripts on the engine stand-in: builds the menu or the flight scene with
// the values a scene would set, then plays one frame (1/60 s) per line of input, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the world position before parenting, and the parent setter keeps world position, so x, y
/// and z stay world coordinates under any parent. Components added to an inactive object get no
/// Awake until it or its parent turns active.
/// </summary>
public static class Program {

	static GameObject New (string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, z);
		g.transform.parent = parent?.transform;
		g.SetActive (active);
		return g;
	}

	public static void Menu () {
		// Made inactive so that AddComponent runs no Awake yet. Awake copies platform into the
		// static field, so platform is assigned first and the object is activated only after that.
		GameObject settings = New ("PublishSettings", active: false);
		settings.AddComponent<PublishSettingsController> ().platform = new PublishingPlatform { bundleID = "com.rcflight.sim", platformType = PublishingPlatform.PlatformType.Paid };
		settings.SetActive (true);
		InAppManager store = New ("Store").AddComponent<InAppManager> ();
		store.includedOnFree = new string[0];
		store.includedOnPaid = new[] { "packsmall" };
		store.includedOnPremium = new[] { "premiumsubscribe" };
		MenuController menu = New ("Menu").AddComponent<MenuController> ();
		menu.buttonFuelImg = New ("FuelButtonImage");
		menu.offerButton = New ("OfferButton");
		// The locks are children of the menu object, so they share its active state.
		menu.productLocks = new[] { "cezna_172", "spitfire_super_world_war_2", "winterpark" }.Select (id => New (id, menu.gameObject)).ToArray ();
		GameObject fuel = New ("FuelButton");
		fuel.AddComponent<ButtonFuel> ().fuelText = fuel.AddComponent<Text> ();
		ButtonOffers offers = New ("OfferChecks").AddComponent<ButtonOffers> ();
		offers.offerChecks = new[] { "packsmall", "packmilitary", "packcommercial", "europepack", "northamericapack" }.Select (id => New (id, offers.gameObject, false)).ToArray ();
		DeviceBackButton back = New ("BackButton").AddComponent<DeviceBackButton> ();
		back.OffersScreen = New ("Offers", active: false);
		back.FuelScreen = New ("Fuel", active: false);
		back.CloseGameScreen = New ("CloseGame", active: false);
		back.ErrorDialogPanel = New ("ErrorDialog", active: false);
	}

	public static void Flight () {
		// Built at y 50 with the rig and the collider as children, then made a prefab, which takes
		// the whole tree out of the scene; DebugSceneScript receives it as prefabToInstall.
		GameObject aircraft = New ("Aircraft", y: 50);
		aircraft.AddComponent<TGAircraftCreator> ().eixoDistancia = 10;
		aircraft.AddComponent<TGDestroyAircraft> ();
		// World (0, 52, -8) under the aircraft at y 50 gives the rig a local offset of (0, 2, -8).
		New ("CameraRig", aircraft, y: 52, z: -8).AddComponent<FollowAircraft> ().objeto = aircraft;
		GameObject collider = New ("AircraftCollider", aircraft, y: 51);
		// A 45 degree yaw of its own, which differs from the aircraft's zero rotation.
		collider.transform.localEulerAngles = new Vector3 (0, 45, 0);
		collider.AddComponent<ColiderFollowAircraft> ().objeto = aircraft;
		collider.AddComponent<DetectCollision> ();
		Engine.Prefab (aircraft);
		New ("DebugScene").AddComponent<DebugSceneScript> ().prefabToInstall = aircraft;

		New ("GameCamera", y: 3, z: -20).AddComponent<GameCamera> ();
		New ("UICamera", z: -10).AddComponent<Camera> ();
		RectTransform background = new GameObject ("MinimapBG", typeof (RectTransform)).GetComponent<RectTransform> ();
		background.position = new Vector3 (3, -2, 0);
		background.sizeDelta = new Vector2 (300, 300);
		GameObject minimap = New ("MinimapCamera");
		minimap.AddComponent<Camera> ().rect = new Rect (0.8f, 0.7f, 0.15f, 0.2f);
		CameraMinimapFollowAircraft follow = minimap.AddComponent<CameraMinimapFollowAircraft> ();
		follow.miniCameraBG = background;
		// GameObject.Find sees only active objects, so UICamera must already exist and be active
		// here.
		follow.cameraJoystick = GameObject.Find ("UICamera").GetComponent<Camera> ();
		GameObject ground = New ("Ground");
		ground.tag = "Ground";
		ground.AddComponent<Collider> ();

		// Inactive, so the control panel, its buttons and text, and the PauseScript added below
		// get no Awake or Start until the pause menu opens.
		GameObject pause = New ("PauseMenu", active: false);
		New ("HUD").AddComponent<HUDInfoMinimap> ().PauseMenu = pause;
		ControlPanelScript panel = New ("ControlPanel", pause).AddComponent<ControlPanelScript> ();
		RectTransform[] sticks = new[] { "Aileron", "Elevator", "Trote", "Rudder" }.Select (name => new GameObject (name, typeof (RectTransform)).GetComponent<RectTransform> ()).ToArray ();
		for (int i = 0; i < 4; i++) {
			// Gives Aileron (100, 0), Elevator (100, 100), Trote (-100, 100) and Rudder (-100, 0).
			// They are placed before parenting, which keeps these world positions.
			sticks[i].position = new Vector3 (i < 2 ? 100 : -100, i == 1 || i == 2 ? 100 : 0, 0);
			sticks[i].parent = pause.transform;
		}
		(panel.Aileron, panel.Elevator, panel.Trote, panel.Rudder) = (sticks[0], sticks[1], sticks[2], sticks[3]);
		panel.rightArrow = New ("RightArrow", pause);
		panel.rightArrow.AddComponent<Button> ();
		panel.leftArrow = New ("LeftArrow", pause);
		panel.leftArrow.AddComponent<Button> ();
		panel.ControlBG = New ("ControlBG", pause);
		panel.numberMode = New ("ModeNumber", pause).AddComponent<Text> ();

		GameObject description = New ("MissionDescription");
		New ("Mission").AddComponent<MissionController> ().panelDescription = description;
		DeviceBackButtonInGame back = New ("BackButton").AddComponent<DeviceBackButtonInGame> ();
		back.pauseSC = pause.AddComponent<PauseScript> ();
		back.panelDescription = description;
		back.leaveGamePanel = New ("LeaveGamePanel", active: false);
		New ("Calibration").AddComponent<CalibrationManager> ();
		New ("FreeCamera", y: 10).AddComponent<CameraTest> ();
		New ("Explosion").AddComponent<DestroyAfterSeconds> ().TimeToDestroy = 1f;
	}

	/// <summary>
	/// Uses the invariant culture, so 0.5 parses the same whatever the machine's locale.
	/// </summary>
	static float Number (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Searches inactive objects too, unlike GameObject.Find. A missing name throws, and Main
	/// prints the message.
	/// </summary>
	static GameObject Named (string name) => Engine.scene.FirstOrDefault (g => g.name == name) ?? throw new ArgumentException ("no object " + name);

	// A UI button as a scene wires it: that method of the object or of one of its components, static ones too.
	static void Press (GameObject target, string method, string[] args) {
		// The object itself is tried first, then its components in the order they were added,
		// Transform first. The first method with that name and argument count wins, and each
		// string is converted to its parameter's type.
		foreach (object o in new object[] { target }.Concat (target.GetComponents<Component> ())) {
			MethodInfo m = o.GetType ().GetMethods ().FirstOrDefault (i => i.Name == method && i.GetParameters ().Length == args.Length);
			if (m == null) continue;
			object result = m.Invoke (o, m.GetParameters ().Select ((p, i) => Convert.ChangeType (args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ());
			if (m.ReturnType != typeof (void)) Console.WriteLine (result);
			return;
		}
		throw new ArgumentException ("no method " + method + " on " + target.name);
	}

	static void Main (string[] args) {
		if (args.FirstOrDefault () == "menu") Menu ();
		else if (args.FirstOrDefault () == "flight") Flight ();
		else {
			Console.WriteLine ("usage: dotnet run --project example -- menu|flight");
			return;
		}
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			try {
				switch (w.FirstOrDefault ()) {
				case null: break;
				// The key counts as down for the next frame only, since Frame clears keysDown. The
				// word must name a KeyCode member.
				case "key": Input.keysDown.Add (Enum.Parse<KeyCode> (w[1])); break;
				// All words between the command and the last one form the axis name: "axis Mouse X
				// 1" sets Mouse X to 1. The value stays until it is set again, because Frame never
				// clears axes.
				case "axis": Input.axes[string.Join (" ", w[1..^1])] = Number (w[^1]); break;
				case "click": Input.mouseUp = true; break;
				case "tilt": Input.acceleration = new Vector3 (Number (w[1]), Number (w[2]), Number (w[3])); break;
				case "press": Press (Named (w[1]), w[2], w[3..]); break;
				case "hit": Named (w[1]).SendMessage ("OnTriggerEnter", Named (w[2]).GetComponent<Collider> ()); break;
				// "wait 0.5" plays MathF.Round (30) = 30 frames; "wait 0" plays none.
				case "wait": frames = (int)MathF.Round (Number (w[1]) * 60); break;
				case "show":
					foreach (GameObject g in Engine.scene.Where (g => g.activeInHierarchy))
						Console.WriteLine ($"{g.name} {g.transform.position} {g.transform.localEulerAngles} {g.GetComponent<Text> ()?.text}");
					Console.WriteLine ("timeScale " + Time.timeScale);
					break;
				default: throw new ArgumentException ("unknown line: " + line);
				}
			} catch (Exception e) {
				// A bad line prints its error and plays no frame.
				Console.WriteLine (e.Message);
				continue;
			}
			// Each frame is 1/60 s of real time. Frame scales it by timeScale, so game time stands
			// still while the pause menu holds timeScale at 0.
			for (int i = 0; i < frames; i++) Engine.Frame (1 / 60f);
		}
	}
}
