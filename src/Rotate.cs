/*
 * Spins the object around its forward axis, one full turn every duration seconds.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	private void Update()
	{
		base.transform.Rotate(Vector3.forward, 360f / this.duration * Time.deltaTime);
	}

	public float duration = 100f;
}
