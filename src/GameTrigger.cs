/*
 * Reports when an object named Ball enters or hits this collider. It raises one static event,
 * shared by all triggers, and passes this trigger's Type.
 */
using UnityEngine;

public class GameTrigger : MonoBehaviour
{
	
	public enum Type {
		Miss,
		Gate,
		Keeper,
		Goal
	}

	public Type type;

	public delegate void TriggerFired(Type type);
	public static event TriggerFired TriggerFiredEvent;

	void Start () {
	}
	void OnTriggerEnter (Collider collider) 
	{


		// The null check skips raising the event when nothing has subscribed.
		if (TriggerFiredEvent != null && collider.gameObject.name == "Ball")
		{
			TriggerFiredEvent(type);
		}
		

	}
	void OnCollisionEnter (Collision collision) 
	{
		if (TriggerFiredEvent != null && collision.collider.gameObject.name == "Ball")
		{
			TriggerFiredEvent(type);
		}


	}
}
