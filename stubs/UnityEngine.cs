// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): a plain scene of objects and components, no
// rendering or physics. Only the members the game's scripts call, plus Engine: what a host needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { None, Escape }
	public enum Space { World, Self }

	// The host's side: the scene, one frame at a time in Unity's order, prefabs and a fresh start.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject> ();
		// kind orders the due work of a frame: 0 Invoke, 1 coroutine, 2 delayed Destroy
		internal static List<(int kind, float at, Action run)> timers = new List<(int, float, Action)> ();

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live (false)) {
				b.started = true;
				Send (b, "Start");
			}
			// FixedUpdate runs exactly once per frame here, whatever the frame's length; Unity
			// runs it on a fixed timestep, zero or more times a frame.
			foreach (MonoBehaviour b in Live (true)) Send (b, "FixedUpdate");
			foreach (MonoBehaviour b in Live (true)) Send (b, "Update");
			var due = timers.Where (t => t.at <= Time.time + 1e-4f).OrderBy (t => t.kind).ToList ();
			timers.RemoveAll (due.Contains);
			due.ForEach (t => t.run ());
			foreach (MonoBehaviour b in Live (true)) Send (b, "LateUpdate");
			Input.keysDown.Clear ();
			Input.mouseUp = false;
		}

		// A prefab takes no part in the scene; Object.Instantiate makes copies that do.
		public static void Prefab (GameObject g) => g.Leave ();

		public static void Clear () {
			scene.Clear ();
			timers.Clear ();
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.acceleration = Vector3.zero;
			Input.axes.Clear ();
			Input.keysDown.Clear ();
			Input.mouseUp = false;
		}

		internal static IEnumerable<Component> ActiveComponents () => scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components);

		static List<MonoBehaviour> Live (bool started) => ActiveComponents ().OfType<MonoBehaviour> ().Where (b => b.enabled && b.started == started).ToList ();

		// Unity's messages are methods found by name, private ones too; an exception is logged and play goes on.
		internal static void Send (MonoBehaviour b, string message, params object[] args) {
			try {
				b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?
					.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
			} catch (Exception e) {
				Debug.Log (e);
			}
		}

		internal static void Resume (IEnumerator routine) {
			// A yield of null is queued at the current time, so a coroutine that first yields in
			// Start or Update resumes later in that same frame; Unity resumes it on the next
			// frame.
			if (routine.MoveNext ())
				timers.Add ((1, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f), () => Resume (routine)));
		}
	}

	public class Object {
		public string name;

		public static void Destroy (Object obj, float t = 0f) {
			// Only a GameObject leaves the scene here, and no OnDestroy is sent; Unity also
			// removes a destroyed component.
			Engine.timers.Add ((2, Time.time + t, () => (obj as GameObject)?.Leave ()));
		}

		/// <summary>
		/// Does nothing here, since this stub loads no scenes; Unity keeps the object through a
		/// scene load.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
		}

		// A copy with its children and components; its references to parts of the original point at the copy's parts.
		public static T Instantiate<T> (T original) where T : Object {
			var map = new Dictionary<Object, Object> ();
			// Only a GameObject can be copied here, and the copy keeps the original's name; Unity
			// also accepts a component and adds "(Clone)" to the name.
			GameObject copy = (original as GameObject).Copy (map);
			foreach (MonoBehaviour c in map.Values.OfType<MonoBehaviour> ())
				for (Type t = c.GetType (); t != typeof (MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out Object part)) f.SetValue (c, part);
			copy.Wake ();
			return (T)(Object)copy;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.ActiveComponents ().OfType<T> ().FirstOrDefault ();
		}

		public override string ToString () => name;
	}

	public class GameObject : Object {
		/// <summary>
		/// Any tag is accepted here; Unity throws when a tag is not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, params Type[] components) {
			this.name = name;
			transform = (Transform)Attach (components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ());
			Engine.scene.Add (this);
			foreach (Type t in components.Where (t => t != typeof (RectTransform))) AddComponent (t);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Component AddComponent (Type type) {
			Component c = Attach ((Component)Activator.CreateInstance (type));
			Wake ();
			return c;
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		// An object that turns active gets the Awake it has not had yet, its children too.
		public void SetActive (bool value) {
			// Only Awake is sent here; Unity also sends OnEnable and OnDisable.
			activeSelf = value;
			Wake ();
		}

		public void SendMessage (string methodName, object value) {
			// Reaches inactive objects too, and stays silent when no behaviour has the method;
			// Unity skips inactive objects and by default logs an error for a missing receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) Engine.Send (b, methodName, value);
		}

		Component Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		IEnumerable<GameObject> Tree () => transform.children.SelectMany (c => c.gameObject.Tree ()).Prepend (this);

		internal void Leave () {
			List<GameObject> tree = Tree ().ToList ();
			Engine.scene.RemoveAll (tree.Contains);
		}

		internal void Wake () {
			foreach (MonoBehaviour b in Tree ().Where (g => g.activeInHierarchy).SelectMany (g => g.components)
				.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToList ()) {
				b.awoken = true;
				Engine.Send (b, "Awake");
			}
		}

		internal GameObject Copy (Dictionary<Object, Object> map) {
			GameObject g = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			map[this] = g;
			map[transform] = g.transform;
			foreach (Component c in components.Skip (1)) map[c] = g.Attach (c.Clone ());
			foreach (Transform child in transform.children) child.gameObject.Copy (map).transform.SetParent (g.transform, false);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal Component Clone () {
			Component c = (Component)MemberwiseClone ();
			if (c is MonoBehaviour b) b.awoken = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) {
			Engine.timers.Add ((0, Time.time + time, () => Engine.Send (this, methodName)));
		}

		public void StartCoroutine (IEnumerator routine) => Engine.Resume (routine);
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set => SetParent (value, true);
		}

		public void SetParent (Transform value, bool worldPositionStays) {
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler (value.x, value.y, value.z);
		}

		public void Translate (Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Translate (float x, float y, float z, Space relativeTo) => Translate (new Vector3 (x, y, z), relativeTo);

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Rect rect => new Rect (-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}

	// A camera on a fixed screen of 2048 x 1536 pixels, with Unity's default field of view of 60 degrees.
	public class Camera : Behaviour {
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect (0, 0, 1, 1);

		public Rect pixelRect {
			get => new Rect (rect.x * 2048, rect.y * 1536, rect.width * 2048, rect.height * 1536);
			set => rect = new Rect (value.x / 2048, value.y / 1536, value.width / 2048, value.height / 1536);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 p = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			Rect r = pixelRect;
			float focal = r.height / 2 / MathF.Tan (MathF.PI / 6);
			return new Vector3 (r.x + r.width / 2 + p.x * focal / p.z, r.y + r.height / 2 + p.y * focal / p.z, p.z);
		}
	}

	public class Collider : Component {
	}

	public class TextAsset : Object {
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1f;
	}

	// Set by the host: keys and the mouse button count for one frame.
	public static class Input {
		public static Vector3 acceleration;
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static bool mouseUp;

		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out float value) ? value : 0f;

		public static bool GetKeyDown (KeyCode key) => keysDown.Contains (key);

		public static bool GetMouseButtonUp (int button) => button == 0 && mouseUp;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value) => ints[key] = value;

		/// <summary>
		/// Values live only in memory and are lost with the process; Unity writes them to disk.
		/// </summary>
		public static void Save () {
		}

		public static void DeleteAll () => ints.Clear ();
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}
}

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text;
	}

	public class Button : MonoBehaviour {
	}
}
