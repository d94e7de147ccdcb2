using UnityEngine;

/// <summary>
/// The power-up offer when the balls or the time run out: 100 coins for 5 more balls or 15 more
/// seconds, or the attempt ends.
/// </summary>
public class SPPowerupPopup : MonoBehaviour
{
	public GameControllerChallenge control;

	public TextMesh offerText;

	/// <summary>
	/// 0 is more balls, 1 is more time.
	/// </summary>
	private int purchaseType;

	public void ShowPurchaseType(int purchaseType)
	{
		this.purchaseType = purchaseType;

		if (purchaseType == 0)
		{
			offerText.text = "5 more balls for 100 coins?";
		}
		else
		{
			offerText.text = "15 more seconds for 100 coins?";
		}
	}

	public void YesAction()
	{
		Global.Currency -= 100;

		if (purchaseType == 0)
		{
			control.AddBalls(5);
			control.isReadyForSwipe = true;
		}
		else
		{
			control.AddTime(15);
		}

		Close();
	}

	public void NoAction()
	{
		Close();
		control.FinishMatch();
	}

	/// <summary>
	/// Scales back to zero, the way SPUIControl scaled it up, and brings back the menu bar.
	/// </summary>
	void Close()
	{
		iTween.ScaleTo(gameObject, iTween.Hash(
			"scale",    Vector3.zero,
			"time",     0.5f,
			"easetype", iTween.EaseType.linear
		) );
		control.ui.menuBar.SetActive(true);
	}
}
