/*
 * Eases Time.timeScale back to 1 along a tan³ curve. BringTimescaleToNormal starts at 10 degrees
 * and each Update adds 0.8, so the ramp is counted in frames, not seconds, and takes 44 frames.
 * Pause and Resume suspend it without losing progress, and after Stop or completion Resume does
 * nothing.
 */
using UnityEngine;

public class TimescaleInterpolator : MonoBehaviour
{
	private float currentAngle;
	private bool isInterpolating;
	private void Awake()
	{
		// Starting disabled keeps Update from touching the time scale before
		// BringTimescaleToNormal.
		this.enabled = false;
	}

	public static TimescaleInterpolator Create()
	{
		return new GameObject("_TimescaleInterpolator").AddComponent<TimescaleInterpolator>();
	}

	public void BringTimescaleToNormal()
	{
		this.enabled = true;
		isInterpolating = true;
		currentAngle = 10;
	}

	public void Stop()
	{
		isInterpolating = false;
		this.enabled = false;
	}
	
	public void Pause()
	{
		this.enabled = false;
	}
	
	public void Resume()
	{
		if(isInterpolating)
		{
			this.enabled = true;
		}
	}

	private void Update()
	{
		// On the first frame tan(10.8°) ≈ 0.191, cubed ≈ 0.007; at 45 degrees tan is 1, so the
		// scale reaches 1.
		var tangent = Mathf.Tan(Mathf.Deg2Rad * (currentAngle += 0.8f));
		var currTimeScale = tangent * tangent * tangent;
		if(currentAngle >= 45f || currTimeScale >= 1f)
		{
			currTimeScale = 1;
			// Stop only disables the component, so the line below still sets the time scale to
			// exactly 1.
			Stop();
		}
		Time.timeScale = currTimeScale;
	}
}
