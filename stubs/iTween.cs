// Stand-in for the iTween tweening library: MoveTo slides an object's x to a value over a time, frame by
// frame, linearly whatever the ease type.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, spring }

	float from, to, time, elapsed;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween> () ?? target.AddComponent<iTween> ();
		tween.from = target.transform.position.x;
		tween.to = (float)args["x"];
		tween.time = (float)args["time"];
		tween.elapsed = 0f;
		tween.enabled = true;
	}

	void Update () {
		elapsed = Math.Min (elapsed + Time.deltaTime, time);
		Vector3 position = transform.position;
		position.x = from + (to - from) * elapsed / time;
		transform.position = position;
		enabled = elapsed < time;
	}
}
