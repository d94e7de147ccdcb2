using UnityEngine;

public class TimescaleInterpolator : MonoBehaviour
{
	private float currentFrame;
	private bool isInterpolating;
	private void Awake()
	{
		this.enabled = false;
	}

	public static TimescaleInterpolator Create()
	{
		var obj = new GameObject("_TimescaleInterpolator");
		return obj.AddComponent<TimescaleInterpolator>();
	}

	public void BringTimescaleToNormal()
	{
		this.enabled = true;
		isInterpolating = true;
		currentFrame = 10;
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
		var frame = Mathf.Tan(Mathf.Deg2Rad * (currentFrame += 0.8f));
		var currTimeScale = frame * frame * frame;
		if(currentFrame >= 45f || currTimeScale >= 1f)
		{
			currTimeScale = 1;
			Stop();
		}
		Time.timeScale = currTimeScale;
	}
}
