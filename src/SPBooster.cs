using UnityEngine;

/// <summary>
/// The "Booster" child that doubles a shield's points while it sits under that shield. Between
/// levels it waits, hidden, under the level controller, so rebuilding the shields never destroys it.
/// </summary>
public class SPBooster : MonoBehaviour
{
	public Transform levelController;

	/// <summary>
	/// Moves onto the shield, centred on it, and shows.
	/// </summary>
	public void AttachTo(Transform shield)
	{
		transform.parent = shield;
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Goes back under the level controller and hides.
	/// </summary>
	public void Detach()
	{
		transform.parent = levelController;
		gameObject.SetActive(false);
	}
}
