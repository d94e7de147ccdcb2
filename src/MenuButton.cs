/*
 * Forwards a touch to UIControl by invoking the method named in methodToCall.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{
	private void OnTouchDown()
	{
		this.control.Invoke(this.methodToCall, 0f);
	}

	public UIControl control;

	public string methodToCall;
}
