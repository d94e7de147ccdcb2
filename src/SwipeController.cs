using UnityEngine;

public class SwipeController : MonoBehaviour
{
	/// <summary>
	/// Turns a press and release into a swipe for GameControllerBase. OnTouchDown records the start
	/// time and position and schedules Invalidate for after timeLimit. OnTouchUp, or Invalidate,
	/// measures the drag. A drag inside the dead zone cancels. Otherwise the drag is normalized and
	/// sent along with a clamped duration. Update fades alpha toward 0.7 while pressed and toward 0
	/// afterwards, disabling itself at either end.
	/// </summary>
	private void Awake()
	{
		Vector3 position = base.transform.position;
		float deadZoneByWidth = Screen.width * 0.05f;
		float deadZoneByHeight = Screen.height * 0.05f;
		// The dead zone is 5% of the smaller screen side, so 1920 × 1080 gives 54 pixels.
		this.inputDeadZone = ((deadZoneByWidth <= deadZoneByHeight) ? deadZoneByWidth : deadZoneByHeight);
		GameObject line = new GameObject("Line");
		line.transform.position = position;
		line.transform.parent = base.transform;
		line.layer = LayerMask.NameToLayer("UI");
		this.lineColor = this.lineMat.color;
	}

	private void OnTouchDown()
	{
		this.fadingOut = false;
		base.enabled = true;
		this.valid = true;
		this.startTime = Time.time;
		this.startPos = Input.mousePosition;
		// Holding longer than timeLimit ends the swipe at that moment through Invalidate.
		base.Invoke("Invalidate", this.timeLimit);
		this.control.SwipeStarted();
	}

	private void OnTouchDrag()
	{
	}

	private void OnTouchUp()
	{
		this.fadingOut = true;
		base.enabled = true;
		// valid makes only the first of Invalidate or the real release count. The second only
		// restarts the fade-out.
		if (this.valid)
		{
			this.valid = false;
			base.CancelInvoke("Invalidate");
			float duration = Time.time - this.startTime;
			Vector2 swipe = (Vector2)Input.mousePosition - this.startPos;
			if (Mathf.Abs(swipe.x) >= this.inputDeadZone || Mathf.Abs(swipe.y) >= this.inputDeadZone)
			{
				swipe = this.NormalizeSwipe(swipe);
				// The duration is clamped to 0.1–0.5 s, then doubled to 0.2–1.0 s.
				if (duration < 0.1f)
				{
					duration = 0.1f;
				}
				else if (duration > this.timeLimit)
				{
					duration = this.timeLimit;
				}
				duration *= 2f;
				this.control.Swipe(swipe, duration);
			}
			else
			{
				this.control.SwipeCancelled();
			}
		}
	}

	private Vector2 NormalizeSwipe(Vector2 swipe)
	{
		// A 300 px right swipe on a 1080 px wide screen gives 0.278 × 500 ≈ 139. x ends in
		// -250..250 and y in -60..240.
		swipe.x /= Screen.width;
		swipe.x = Mathf.Clamp(swipe.x, -0.5f, 0.5f);
		swipe.x *= 500f;
		swipe.y /= Screen.height;
		swipe.y = Mathf.Clamp(swipe.y, -0.1f, 0.4f);
		swipe.y *= 600f;
		return swipe;
	}

	public void Invalidate()
	{
		this.OnTouchUp();
	}

	private void Update()
	{
		if (this.fadingOut)
		{
			this.fadeProgress -= 2f * Time.deltaTime;
			if (this.fadeProgress <= 0f)
			{
				this.fadeProgress = 0f;
				base.enabled = false;
			}
		}
		else
		{
			this.fadeProgress += 4f * Time.deltaTime;
			if (this.fadeProgress >= 0.7f)
			{
				this.fadeProgress = 0.7f;
				base.enabled = false;
			}
		}
		this.startSpriteColor.a = this.fadeProgress;
		this.endSpriteColor.a = this.fadeProgress;
		// The line is drawn at half the sprites' alpha.
		this.lineColor.a = this.fadeProgress * 0.5f;
		this.lineMat.color = this.lineColor;
	}

	public GameControllerBase control;

	private float startTime;

	private bool valid;

	private Vector2 startPos;

	public Camera cam;

	private float inputDeadZone;

	public Material lineMat;

	private float fadeProgress;

	private Color startSpriteColor;

	private Color endSpriteColor;

	private Color lineColor;

	private float timeLimit = 0.5f;

	private bool fadingOut = true;
}
