/*
 * Awake copies the assigned platform into a static field, so platform must be set before Awake
 * runs.
 */
using UnityEngine;

public class PublishSettingsController : MonoBehaviour {

	public static PublishingPlatform publishingPlatform;

	public PublishingPlatform platform;

	void Awake () {

		publishingPlatform = platform;

	}
}
