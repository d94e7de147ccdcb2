/*
 * Shop entry that forwards its touch messages to the roller and treats a touch shorter than 0.15
 * seconds as a tap that buys item num.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour
{
	public StoreController control;
	public ShopRoller shop;
	public int num;
	
	float touchDownTime;
	
	void OnTouchDown()
	{
		touchDownTime = Time.time;
		shop.OnTouchDown();
	}
	
	void OnTouchUp()
	{
		shop.OnTouchUp();
		// Down at 2.00 and up at 2.10 lasts 0.10 seconds, so it buys; a longer touch only scrolls.
		if(Time.time-touchDownTime < 0.15f)
		{
			control.PurchaseItem(num);
		}
	}
	
	void OnTouchDrag()
	{
		shop.OnTouchDrag();
	}
}
