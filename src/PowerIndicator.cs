/*
 * Drains a power bar over a shot's time limit. Init must run first to capture the bar's full
 * height and texture scale. StartShot resets the bar to full and enables Update. Update then
 * shrinks both the texture and the bar by the fraction of time left, until it reaches zero and
 * disables itself.
 */
using UnityEngine;

public class PowerIndicator : MonoBehaviour
{
	public void Init()
	{
		this.currentBarScale = this.bar.localScale;
		this.textureScale = this.barMat.mainTextureScale;
		this.startBarY = this.currentBarScale.y;
		// The bar never shrinks below 30% of its starting height.
		this.minBarY = this.startBarY * 0.3f;
		base.enabled = false;
	}

	public void StartShot(float time)
	{
		this.timeTotal = (this.timeToTake = time);
		this.currentBarScale.y = this.startBarY;
		this.textureScale.y = 1f;
		this.barMat.mainTextureScale = this.textureScale;
		base.enabled = true;
		base.gameObject.SetActive(true);
	}

	public void StopShot()
	{
		base.enabled = false;
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void Update()
	{
		// Clamping at 0 lets this frame draw the empty bar before updates stop.
		if (this.timeToTake <= 0f)
		{
			this.timeToTake = 0f;
			base.enabled = false;
		}
		this.textureScale.y = this.timeToTake / this.timeTotal;
		this.barMat.mainTextureScale = this.textureScale;
		// The remaining fraction maps onto the range 30% to 100%. A full bar gives 0.7 + 0.3 = 1.0
		// of the start height, a half-drained bar 0.35 + 0.3 = 0.65, and an empty one 0.3.
		this.currentBarScale.y = this.textureScale.y * this.startBarY * 0.7f + this.minBarY;
		this.bar.localScale = this.currentBarScale;
		this.timeToTake -= Time.deltaTime;
	}

	public Transform bar;

	public Material barMat;

	private Vector3 currentBarScale;

	private Vector2 textureScale;

	private float startBarY;

	private float minBarY;

	private float timeToTake;

	private float timeTotal;
}
