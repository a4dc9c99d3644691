using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Tests share the engine's static state: each starts from an empty scene and empty PlayerPrefs, then loads
// one of the example's scenes as the game joins its scripts.
public class SceneTest {

	public SceneTest () {
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
		TGMediation.onRewardedFinish = null;
		Unibiller.onPurchaseCompleted = null;
	}

	protected static GameObject Named (string name) => Engine.scene.First (g => g.name == name);

	protected static void Play (float seconds) {
		for (int i = 0; i < Math.Round (seconds * 60); i++) Engine.Frame (1 / 60f);
	}

	protected static void Escape () {
		Input.keysDown.Add (KeyCode.Escape);
		Engine.Frame (1 / 60f);
	}

	protected static void Near (Vector3 expected, Vector3 actual) {
		Assert.True (Vector3.Distance (expected, actual) < 1e-3f, $"expected {expected}, got {actual}");
	}
}
