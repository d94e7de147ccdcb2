/*
 * Swaps the goal's materials: the keeper view uses the set without a net, and the shooter view
 * uses the set with a net.
 */
using UnityEngine;

public class StadiumEnvElement : VariableEnvElement {

	public Renderer goalRenderer;
	public Material[] withNetMaterial;
	public Material[] withoutNetMaterial;

	#region implemented abstract members of VariableEnvElement

	protected override void EnvChange (bool forKeeper)
	{
		goalRenderer.materials = forKeeper ? withoutNetMaterial : withNetMaterial;
	}

	#endregion
	
}
