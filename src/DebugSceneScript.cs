using UnityEngine;

public class DebugSceneScript : MonoBehaviour {

	public GameObject prefabToInstall;

	// Use this for initialization
	void Start () {

		// install runs first, so the position set below always wins.
		GameObject prefab = Instantiate (prefabToInstall);

		prefab.GetComponent<TGAircraftCreator>().install();
		prefab.transform.position = new Vector3 (0,0,0);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
