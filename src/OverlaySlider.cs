using UnityEngine;

public class OverlaySlider : MonoBehaviour
{
	/// <summary>
	/// Slides a message panel in and out with iTween. isPlaying blocks any new slide until
	/// SlideEnded clears it. Slide runs the whole in-hold-out cycle from one call. The
	/// SlideAndPause overloads slide in and stay until SlideBack, which reuses the slideTime they
	/// stored. ShowText fades in new text with that same slideTime.
	/// </summary>
	private void Awake()
	{
		this.isPlaying = false;
		this.textMaterial = this.messageTM.renderer.material;
		this.textColor = this.textMaterial.color;
		// Only this copy gets alpha 0. Each show resets the material to it, so the text always
		// fades in from transparent.
		this.textColor.a = 0f;
	}

	public void Slide(string text, float time, float delay)
	{
		if (!this.isPlaying)
		{
			this.isPlaying = true;
			base.gameObject.SetActive(true);
			this.messageTM.text = text;
			this.textMaterial.color = this.textColor;
			// With time 2 and delay 1: the panel moves in over 1 s and the text fades in over 0.5
			// s. The fade-out starts at 1.5 s, and the move out starts at 2 s and ends at 3 s,
			// which triggers SlideEnded.
			iTween.MoveTo(this.slider, iTween.Hash(new object[]
			{
				"x",
				0,
				"time",
				time / 2f
			}));
			iTween.FadeTo(this.messageTM.gameObject, iTween.Hash(new object[]
			{
				"amount",
				1f,
				"time",
				time / 4f
			}));
			iTween.FadeTo(this.messageTM.gameObject, iTween.Hash(new object[]
			{
				"amount",
				0f,
				"delay",
				delay + time / 4f,
				"time",
				time / 4f
			}));
			iTween.MoveTo(this.slider, iTween.Hash(new object[]
			{
				"x",
				-5,
				"time",
				time / 2f,
				"delay",
				delay + time / 2f,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"SlideEnded"
			}));
		}
	}

	public void SlideAndPause(string text, float time)
	{
		if (!this.isPlaying)
		{
			this.slideTime = time;
			this.isPlaying = true;
			base.gameObject.SetActive(true);
			this.messageTM.text = text;
			this.textMaterial.color = this.textColor;
			iTween.MoveTo(this.slider, iTween.Hash(new object[]
			{
				"x",
				0,
				"time",
				this.slideTime / 2f
			}));
			iTween.FadeTo(this.messageTM.gameObject, iTween.Hash(new object[]
			{
				"amount",
				1f,
				"time",
				this.slideTime / 4f
			}));
			// SlideBack only acts while this is set, so it runs once per pause.
			this.slidOut = true;
		}
	}

	/// <summary>
	/// Leaves messageTM's text as it was; ShowText can set and fade it in later.
	/// </summary>
	public void SlideAndPause(float time)
	{
		if (!this.isPlaying)
		{
			this.slideTime = time;
			this.isPlaying = true;
			base.gameObject.SetActive(true);
			this.textMaterial.color = this.textColor;
			iTween.MoveTo(this.slider, iTween.Hash(new object[]
			{
				"x",
				0,
				"time",
				this.slideTime / 4f
			}));
			this.slidOut = true;
		}
	}

	public void ShowText(string text)
	{
		this.messageTM.text = text;
		iTween.FadeTo(this.messageTM.gameObject, iTween.Hash(new object[]
		{
			"amount",
			1f,
			"time",
			this.slideTime / 4f
		}));
	}

	public void SlideBack(float delay)
	{
		// Does nothing unless a SlideAndPause is showing.
		if (this.slidOut)
		{
			iTween.FadeTo(this.messageTM.gameObject, iTween.Hash(new object[]
			{
				"amount",
				0f,
				"delay",
				delay,
				"time",
				this.slideTime / 6f
			}));
			iTween.MoveTo(this.slider, iTween.Hash(new object[]
			{
				"x",
				-5,
				"time",
				this.slideTime / 4f,
				"delay",
				delay,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"SlideEnded"
			}));
			this.slidOut = false;
		}
	}

	/// <summary>
	/// Parks the slider at local x 5 and deactivates the object, then clears the busy flag for the
	/// next slide.
	/// </summary>
	private void SlideEnded()
	{
		this.isPlaying = false;
		this.slider.transform.localPosition = new Vector3(5f, 0f, 0f);
		base.gameObject.SetActive(false);
	}

	public GameObject slider;

	public TextMesh messageTM;

	private bool isPlaying;

	private bool slidOut;

	private float slideTime;

	private Material textMaterial;

	private Color textColor;
}
