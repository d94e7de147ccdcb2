using UnityEngine;

/// <summary>
/// The match ball, on the object named "Ball". It rests on the spot until fired; a shot that stops
/// or runs out of time without reaching any goal trigger is reported to the penalty controller.
/// </summary>
public class Ball : MonoBehaviour
{
	public GameControllerBase control;

	private const float maxFlightTime = 3f;
	private const float restCheckDelay = 0.5f;
	private const float restSpeed = 0.1f;

	private Vector3 spot;
	private bool shotInFlight;
	private float flightTime;

	void Awake()
	{
		spot = transform.position;
		Reset();
	}

	void OnEnable()
	{
		GameTrigger.TriggerFiredEvent += TriggerFired;
	}

	void OnDisable()
	{
		GameTrigger.TriggerFiredEvent -= TriggerFired;
	}

	/// <summary>
	/// Kicks the ball: shotInfo.direction is the impulse, so the ball's mass sets the speed.
	/// </summary>
	public void Fire(ShotInfo shotInfo)
	{
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.AddForce(shotInfo.direction, ForceMode.Impulse);
		shotInFlight = true;
		flightTime = 0;
	}

	/// <summary>
	/// Back on the spot, at rest and kinematic, with no shot being watched.
	/// </summary>
	public void Reset()
	{
		shotInFlight = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		transform.position = spot;
	}

	void TriggerFired(GameTrigger.Type type)
	{
		// A trigger reached decides the turn, so the shot is no longer watched.
		shotInFlight = false;
	}

	void Update()
	{
		if (!shotInFlight)
		{
			return;
		}

		flightTime += Time.deltaTime;
		bool atRest = flightTime >= restCheckDelay && rigidbody.velocity.magnitude < restSpeed;
		if (atRest || flightTime >= maxFlightTime)
		{
			shotInFlight = false;
			GameControllerPenalty penalty = control as GameControllerPenalty;
			if (penalty != null)
			{
				penalty.BallStopped();
			}
		}
	}
}
