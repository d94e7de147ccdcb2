using UnityEngine;

public class KillApp : MonoBehaviour {
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Unity reports the Android back key as Escape; this quits on release.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
