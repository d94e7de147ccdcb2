/*
 * Rotates the transform by speed degrees each frame in local space, so the rate depends on frame
 * rate.
 */
using UnityEngine;

public class RotateForever : MonoBehaviour
{
	public Vector3 speed;
	Transform tf;
	
	void Awake()
	{
		tf = transform;
	}
	
	void Update()
	{
		tf.Rotate(speed);
	}
}
