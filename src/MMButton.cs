/*
 * On touch, calls the named method on MMControl through Invoke with zero delay.
 */
using UnityEngine;

public class MMButton : MonoBehaviour
{
	public MMControl control;
	public string methodToCall;

	void OnTouchDown()
	{
		control.Invoke(methodToCall,0);

	}
}
