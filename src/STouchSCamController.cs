/*
 * Turns the first touch into messages for the object it started on. On Began, a camera ray picks
 * the nearest collider within distance on the layer mask, and that object receives OnTouchDown. It
 * then receives OnTouchDrag on each move and OnTouchUp when the touch ends or is cancelled.
 * Objects on the mask need receivers for all three, because SendMessage's default options log an
 * error when none exists.
 */
using UnityEngine;

public class STouchSCamController : MonoBehaviour
{
    GameObject managedObject;
    public Camera cam;
    Touch touch;
    RaycastHit hit;
    Ray ray;
    public LayerMask layerMask;
	int layerMaskVal;

    public int distance = 100;

    void Awake()
    {
		Input.multiTouchEnabled = false;
		// The mask is copied once, so changing layerMask after Awake has no effect.
		layerMaskVal = layerMask.value;
    }

    void Start()
    {
        // Falls back to Camera.main when no camera was assigned in the inspector.
        if (!cam)
            cam = Camera.main;
    }

    void Update()
    {
        hit = new RaycastHit();

        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);

            // Ended and Canceled are handled first, and since neither is Moved or Began, the
            // branches below skip them.
            if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Canceled))
            {
                if (managedObject)
                    managedObject.SendMessage("OnTouchUp");
                // The touch is over, so a later touch that begins on no object manages none.
                managedObject = null;
            }

            if (touch.phase.Equals(TouchPhase.Moved))
            {
                if (managedObject)
                    managedObject.SendMessage("OnTouchDrag");
            }
            else if (touch.phase.Equals(TouchPhase.Began))
            {
                ray = cam.ScreenPointToRay(touch.position);

                if (Physics.Raycast(ray, out hit, distance, layerMaskVal))
                {
                    managedObject = hit.transform.gameObject;
                    managedObject.SendMessage("OnTouchDown");
                }
            }
        }

    }
}
