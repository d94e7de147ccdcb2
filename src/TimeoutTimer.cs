using UnityEngine;

public class TimeoutTimer : MonoBehaviour
{
	/// <summary>
	/// Shows a countdown number. Tick activates the object, tints the number from red toward yellow
	/// and pops it in from 1.8 times its size. Toggle(false) hides it and stops its iTween
	/// animation.
	/// </summary>
	private void Awake()
	{
		this.timerTransform = this.timerTM.transform;
		this.initialScale = this.timerTransform.localScale;
		this.fromScale = 1.8f * this.initialScale;
	}

	private void Start()
	{
	}

	public void Toggle(bool enable)
	{
		base.gameObject.SetActive(enable);
		if (enable)
		{
			// Restores the normal scale in case an earlier ScaleFrom was stopped part way.
			this.timerTransform.localScale = this.initialScale;
		}
		else
		{
			iTween.Stop(this.timerTM.gameObject);
		}
	}

	public void Tick(int count)
	{
		this.Toggle(true);
		// Count 1 is red, 6 is halfway, and 11 and above are yellow, since Lerp clamps its factor
		// to 0..1.
		this.timerMat.color = Color.Lerp(Color.red, this.yellow, (count - 1) * 0.1f);
		this.timerTM.text = count.ToString();
		iTween.ScaleFrom(this.timerTM.gameObject, this.fromScale, 0.6f);
	}

	public TextMesh timerTM;

	public Material timerMat;

	private Transform timerTransform;

	private Vector3 initialScale;

	private Vector3 fromScale;

	private Color yellow = new Color(1f, 1f, 0f);
}
