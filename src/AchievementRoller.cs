/*
 * Scrolls the achievement rows vertically while a touch drags, moving by a tenth of the pointer
 * movement each frame.
 */
using UnityEngine;

public class AchievementRoller : MonoBehaviour
{
	public AchievementsController control;

	Vector2 position = Vector2.zero;
	Vector2 delta = Vector2.zero;

	bool touchedDown;

	void Update()
	{
		if(delta.y != 0 && control.ListCount > 1)
		{

			transform.Translate(0, delta.y, 0);
			// The range follows the 20-unit row spacing: with 5 rows, y stays within -20 to 60.
			transform.localPosition = new Vector3(0.0f,Mathf.Clamp(transform.localPosition.y,-20.0f,(20.0f)*(control.ListCount-2)),0.0f);
		}
	}

	void OnTouchDown()
	{
		touchedDown = true;
	}

	void OnTouchDrag()
	{
		// The first drag after a touch takes the current pointer as its reference, so delta can't
		// jump from a stale position.
		if( touchedDown )
		{
			position = Input.mousePosition;
			touchedDown = false;
		}

		delta = ((Vector2)Input.mousePosition - position) / 10f;
		position = Input.mousePosition;
	}

	void OnTouchUp()
	{
		touchedDown = false;
		delta = Vector2.zero;
	}
}
