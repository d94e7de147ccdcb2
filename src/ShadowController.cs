/*
 * Keeps a flat shadow under each tracked transform by copying its x and z every frame at floor
 * height. Shadows and tracked objects are paired by list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowController : MonoBehaviour {

	public List<Transform> shadowedObjects;
	public List<Transform> shadows;
	
	public Transform ballShadow;
	public Transform playerShadow;
	
	private int shadowNum;
	public float floorY;

	private bool isInitialized = false;
	
	private void Init() {
		shadowNum = 0;

		enabled = false;
		isInitialized = true;
	}
	
	void Start() {
		// If nothing called AddShadow before Start, the first three entries filled in the
		// inspector lists are tracked.
		if (!isInitialized) {
			Init();
			shadowNum = 3;
			enabled = true;
		}
	}
	
	void Update() {
		Vector3 objectPos;
		for (int i = 0; i < shadowNum; i++) {
			objectPos = shadowedObjects[i].position;
			shadows[i].position = new Vector3(objectPos.x, floorY, objectPos.z);
		}
	}
	
	public void AddShadow(Transform tf, bool largeShadow) {
		if (!isInitialized) {
			Init();
		}
		
		shadowedObjects.Add(tf);
		
		// Large shadows are for players and small ones for the ball, and each is parented under
		// this controller.
		Transform shadow = Instantiate(largeShadow ? playerShadow : ballShadow) as Transform;
		shadow.parent = transform;
		shadows.Add(shadow);
		
		shadowNum = shadowedObjects.Count;
		enabled = true;
	}
	
	public void ToggleShadowFor(Transform shadowedObject, bool enable) {
		int index = shadowedObjects.IndexOf(shadowedObject);
		if (index != -1) {
			shadows[index].gameObject.SetActive(enable);
		}
	}

}
