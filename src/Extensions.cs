using UnityEngine;

/// <summary>
/// Small helpers the scripts call on engine types.
/// </summary>
public static class Extensions
{
	/// <summary>
	/// Cancels a pending call of the method, then schedules it again.
	/// </summary>
	public static void Reinvoke(this MonoBehaviour behaviour, string methodName, float time)
	{
		behaviour.CancelInvoke(methodName);
		behaviour.Invoke(methodName, time);
	}

	public static void SetAlpha(this Material material, float alpha)
	{
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}

	/// <summary>
	/// Sets the colour to a grey of the given brightness, keeping the alpha.
	/// </summary>
	public static void SetGray(this Material material, float gray)
	{
		material.color = new Color(gray, gray, gray, material.color.a);
	}

	/// <summary>
	/// Local position in millimetres, "x,y,z", with no '.' so callers can split on it.
	/// </summary>
	public static string SerializePositionLocal(this Transform transform)
	{
		Vector3 p = transform.localPosition;
		return Mathf.RoundToInt(p.x * 1000) + "," + Mathf.RoundToInt(p.y * 1000) + "," + Mathf.RoundToInt(p.z * 1000);
	}

	/// <summary>
	/// Moves the transform to the x and y of the position, keeping its own z.
	/// </summary>
	public static void SetPositionXY(this Transform transform, Vector3 position)
	{
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}

	public static int ToBit(this bool value)
	{
		return value ? 1 : 0;
	}
}
