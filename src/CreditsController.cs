/*
 * Shows the credits after resetting the roller to its start, or hides them.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour
{
    public CreditsRoller roller;

	public void Toggle( bool enabled )
	{
		if( enabled )
		{
			roller.Reset();
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
