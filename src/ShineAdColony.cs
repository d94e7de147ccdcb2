using UnityEngine;

/// <summary>
/// The shine on the rewarded-video button: once started, the shine sweeps across the button again
/// and again.
/// </summary>
public class ShineAdColony : MonoBehaviour
{
	public Transform shine;
	/// <summary>How far the shine travels across the button, in its local units.</summary>
	public float distance = 3f;
	public float sweepTime = 0.8f;
	/// <summary>Pause before each sweep.</summary>
	public float delay = 2f;
	public bool started;

	public void StartShining()
	{
		started = true;
		iTween.MoveBy(shine.gameObject, iTween.Hash("x", distance, "time", sweepTime, "delay", delay, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	}
}
