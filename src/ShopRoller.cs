/*
 * Scrolls its list vertically while a drag is in progress. OnTouchDrag turns pointer movement into
 * a per-frame delta, Update applies it and clamps local y, and OnTouchUp zeroes the delta to stop
 * the motion.
 */
using UnityEngine;

public class ShopRoller : MonoBehaviour
{
	public StoreController control;
	public Vector2 position;
	public Vector2 delta;
	bool touchedDown;
	public GameObject[] listG;
	
	void Update()
	{
	  	if(delta.y != 0 && listG.Length > 1)
		{
			transform.Translate(0,delta.y,0);
			// With 5 items, y stays between 6.147423 and 60; x and z are reset to 0 every frame.
			transform.localPosition = new Vector3(0, Mathf.Clamp(transform.localPosition.y, 6.147423f, 20f * (listG.Length-2)), 0);
		}
	}
	
	public void OnTouchDown()
	{
		touchedDown = true;
	}
	
	public void OnTouchDrag()
	{
		if(!control.swipeEnabled)
			return;
		
		if(touchedDown)
		{
			position = Input.mousePosition;
			touchedDown = false;
		}
		// A 50-pixel move gives a delta of 5 units per frame until the next drag message or
		// touch-up.
		delta = ((Vector2)Input.mousePosition-position)/10f;
		position = Input.mousePosition;
	}
	
	public void OnTouchUp()
	{
		touchedDown = false;
		delta = Vector2.zero;
	}
}
