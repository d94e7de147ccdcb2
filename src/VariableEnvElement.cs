/*
 * Routes keeper and shooter view changes into one overridable method that does nothing here.
 */
using UnityEngine;

public class VariableEnvElement : MonoBehaviour {
	
	public void EnvChangeForKeeper ()
	{
		EnvChange(true);
	}

	public void EnvChangeForShooter ()
	{
		EnvChange(false);
	}

	protected virtual void EnvChange (bool forKeeper)
	{
		
	}
}
