/*
 * On wake, shrinks the object to 90 percent over one second and back, looping forever.
 */
using UnityEngine;

public class PingPongScale : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		iTween.ScaleBy(gameObject, iTween.Hash("amount", new Vector3(0.9f,0.9f,0.9f), "time", 1f, "looptype", iTween.LoopType.pingPong));
	}
	

}
