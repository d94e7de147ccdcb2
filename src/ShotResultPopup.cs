using UnityEngine;

public class ShotResultPopup : MonoBehaviour
{
	/// <summary>
	/// Shows a popup for a shot result. Play picks a material from the result and the keeper flag,
	/// then grows the popup over 0.9 s. iTween then calls PoppedUp, which shrinks it over 0.2 s,
	/// and Finished, which hides it and clears isPlaying. Calls made while a popup is running are
	/// ignored.
	/// </summary>
	private void Awake()
	{
		this.initialScale = base.transform.localScale;
		this.go = base.gameObject;
		this.popupRenderer = base.renderer;
	}

	public void Play(ShotResult result, bool keeper)
	{
		if (!this.isPlaying)
		{
			this.popupRenderer.enabled = true;
			// A previous run ended at scale 0.01, so the scale from Awake is restored first.
			base.transform.localScale = this.initialScale;
			this.isPlaying = true;
			if (result == ShotResult.Miss)
			{
				// The keeper flag picks the keeper material over the shooter one; the same choice
				// applies to goals and saves below.
				this.popupRenderer.material = ((!keeper) ? this.shooterMissMat : this.keeperMissMat);
			}
			else if (result == ShotResult.Goal)
			{
				this.popupRenderer.material = ((!keeper) ? this.shooterGoalMat : this.keeperGoalMat);
			}
			else if (result == ShotResult.Save)
			{
				this.popupRenderer.material = ((!keeper) ? this.shooterSaveMat : this.keeperSaveMat);
			}
			else if (result == ShotResult.TryAgain)
			{
				this.popupRenderer.material = this.tryAgainMat;
			}
			else if (result == ShotResult.TieBreaker)
			{
				this.popupRenderer.material = this.tieBreakerMat;
			}
			else
			{
				this.popupRenderer.material = ((!keeper) ? this.shooterMissMat : this.keeperMissMat);
			}
			// iTween calls PoppedUp by name on go, so renaming it breaks the chain.
			iTween.ScaleTo(this.go, iTween.Hash(new object[]
			{
				"scale",
				new Vector3(2.5f, 0.3f, 0.3f),
				"time",
				0.9f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				this.go,
				"oncomplete",
				"PoppedUp"
			}));
		}
	}

	private void PoppedUp()
	{
		iTween.ScaleTo(this.go, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0.01f, 0.01f, 0.01f),
			"time",
			0.2f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			this.go,
			"oncomplete",
			"Finished"
		}));
	}

	private void Finished()
	{
		this.popupRenderer.enabled = false;
		this.isPlaying = false;
	}

	private Vector3 initialScale;

	private bool isPlaying;

	public Material keeperGoalMat;

	public Material keeperSaveMat;

	public Material keeperMissMat;

	public Material shooterGoalMat;

	public Material shooterSaveMat;

	public Material shooterMissMat;

	public Material tryAgainMat;

	public Material tieBreakerMat;

	private Renderer popupRenderer;

	private GameObject go;
}
