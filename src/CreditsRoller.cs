/*
 * Scrolls the credits with touch flicks and, after a pause, a slow automatic crawl, keeping the
 * position between 0 and endY. Touch input adds to ySpeed; Update applies it each frame and damps
 * it unless auto-scrolling.
 */
using UnityEngine;

/// <summary>
/// Just makes credits labels slide up and let them stop eventually
/// </summary>
public class CreditsRoller : MonoBehaviour
{
    public float endY;

    private float ySpeedSleepTreshold = 0.1f;
    private float normalizeVert = 1.0f;
	
    private float ySpeed;

	Transform cachedTransform;

    private Vector3 currentPos = Vector3.zero;
    private float lastMouseY;

    private bool isHeld;
    private bool isAutoScrolling;
	private bool isInitialized = false;

    void Awake()
    {
		Init();
    }

	void Init()
	{
		if( !isInitialized)
		{
			// Update stays off until a touch or AutoScroll turns the component on.
			enabled = false;
			// Turns pixels into scroll units: on a 1000-pixel-high screen a 100-pixel drag adds 1
			// to ySpeed.
			normalizeVert = 10.0f / Screen.height;
            cachedTransform = transform;

			isInitialized = true;
		}
	}
	
	public void Reset()
	{
		if(!isInitialized) Init();
		ySpeed = 0f;
		currentPos = Vector3.zero;
		cachedTransform.localPosition = currentPos;
		enabled = false;
		isHeld = false;

		this.Reinvoke("AutoScroll",1.0f);
	}

    void OnTouchDown()
    {
        enabled = true;
        isHeld = true;
        isAutoScrolling = false;

        // A touch cancels the pending automatic start.
        this.CancelInvoke("AutoScroll");
        lastMouseY = Input.mousePosition.y;
    }

    void OnTouchDrag()
    {
        ySpeed += (Input.mousePosition.y - lastMouseY) * normalizeVert;
        lastMouseY = Input.mousePosition.y;
    }

    void OnTouchUp()
    {
        isHeld = false;
    }

    void AutoScroll()
    {
        isAutoScrolling = true;
		
        ySpeed = 0.1f;
		enabled = true;
    }

    void Update()
    {
        currentPos.y += ySpeed;
		
        if (currentPos.y >= endY)
        {
            currentPos.y = endY;
            ySpeed = 0f;
        }
        else if (currentPos.y <= 0f)
        {
            currentPos.y = 0f;
            ySpeed = 0f;
        }
        else if (!isAutoScrolling)
        { 
            // Damping is stronger while held; released at speed 1, the speed falls under 0.1 after
            // 22 frames (0.9^22 ≈ 0.098) and then stops.
            ySpeed *= isHeld ? 0.75f : 0.9f;

            if (Mathf.Abs(ySpeed) < ySpeedSleepTreshold)
            {
                ySpeed = 0f;
            }
        }

        cachedTransform.localPosition = currentPos;
    }
}
