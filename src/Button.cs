/*
 * Forwards a touch on this object to the method named methodToCall on control.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	public MonoBehaviour control;
	public string methodToCall;
	
	private void OnTouchDown () {
		// Invoke looks the method up by name, so a private method on control can be the target,
		// and a typo in methodToCall fails only at run time.
		control.Invoke(methodToCall, 0);
	}
}
