/*
 * Static helpers that parse an int string into an enum and interpolate Euler angles per axis the
 * short way around 360 degrees.
 */
using UnityEngine;

public class Helper
{
	public static T ParseIntToEnum<T>(string numString)
	{
		// The unboxing succeeds only when T is int or an enum whose underlying type is int; any
		// other T throws InvalidCastException.
		return (T)(object)int.Parse(numString);
	}
	
	public static Vector3 RotLerp(Vector3 oldRot, Vector3 newRot, float t)
	{
		float xRotCurr = Mathf.LerpAngle(oldRot.x, newRot.x, t);
		float yRotCurr = Mathf.LerpAngle(oldRot.y, newRot.y, t);
		float zRotCurr = Mathf.LerpAngle(oldRot.z, newRot.z, t);
		Vector3 ret = new Vector3(xRotCurr, yRotCurr, zRotCurr);
		return ret;
	}
}
