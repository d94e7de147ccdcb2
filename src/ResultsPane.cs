using System;
using System.Collections;
using UnityEngine;

public class ResultsPane : MonoBehaviour
{
	/// <summary>
	/// Fills in match statistics and animates the results pane. The two bars slide in from
	/// outOfScreenX over 0.5 s after 0.5 s. From 1.1 s, the bottom bar moves to bottomBarY while
	/// the underlay stretches to underlayScaleY. AppearCoroutine then reveals the labels one by one
	/// with a shake, and finally shows either Play Again or Back to Menu. A win shows the win
	/// material and hides the try-again object; a loss does the reverse.
	/// </summary>
	public void ShowResults(MatchInfo matchInfo, bool showPlayAgain)
	{
		base.gameObject.SetActive(true);
		Vector3 position = this.topBar.transform.position;
		position.x = this.outOfScreenX;
		// Both bars take the top bar's position with x moved off screen.
		this.bottomBar.transform.position = (this.topBar.transform.position = position);
		position = this.underlay.transform.localScale;
		// The underlay starts nearly flat, then stretches open.
		position.y = 0.001f;
		this.underlay.transform.localScale = position;
		iTween.MoveTo(this.topBar, iTween.Hash(new object[]
		{
			"x",
			0f,
			"time",
			0.5f,
			"delay",
			0.5f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.bottomBar, iTween.Hash(new object[]
		{
			"x",
			0f,
			"time",
			0.5f,
			"delay",
			0.5f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
		// The 1.1 s delay starts this move just after both bars finish sliding in at 1.0 s.
		iTween.MoveTo(this.bottomBar, iTween.Hash(new object[]
		{
			"y",
			this.bottomBarY,
			"delay",
			1.1f,
			"time",
			0.5f,
			"islocal",
			true
		}));
		iTween.ScaleTo(this.underlay, iTween.Hash(new object[]
		{
			"y",
			this.underlayScaleY,
			"delay",
			1.1f,
			"time",
			0.5f
		}));
		base.StartCoroutine("AppearCoroutine");
		this.rounds.text = matchInfo.round.ToString();
		this.goalsPlayer.text = matchInfo.playerGoals.ToString();
		this.goalsOpponent.text = matchInfo.opponentGoals.ToString();
		this.savesPlayer.text = matchInfo.opponentSaves.ToString();
		this.savesOpponent.text = matchInfo.playerSaves.ToString();
		this.missesPlayer.text = matchInfo.playerMisses.ToString();
		this.missesOpponent.text = matchInfo.opponentMisses.ToString();
		// Zero goals conceded unlocks the achievement, whether or not the player won.
		if (matchInfo.opponentGoals == 0)
		{
			AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty, "Piece of cake");
		}
		if (matchInfo.HasPlayerWon())
		{
			this.result.material = this.resultWinMat;
			this.tryAgain.SetActive(false);
		}
		else
		{
			this.result.material = this.resultLoseMat;
			this.tryAgain.SetActive(true);
		}
		// Both buttons stay hidden now. The flag is applied when AppearCoroutine finishes.
		this.isPlayAgainShowing = showPlayAgain;
		this.playAgain.SetActive(false);
		this.backToMenu.SetActive(false);
	}

	/// <summary>
	/// Shows exactly one of playAgain and backToMenu.
	/// </summary>
	public void TogglePlayAgain(bool on)
	{
		this.isPlayAgainShowing = on;
		this.playAgain.SetActive(on);
		this.backToMenu.SetActive(!on);
	}

	private IEnumerator AppearCoroutine()
	{
		// One random vector of length 0.01 is shared by all labels, so they shake the same way.
		Vector3 amount = UnityEngine.Random.onUnitSphere * 0.01f;
		foreach (GameObject label in this.labelsToFadeIn)
		{
			label.renderer.enabled = false;
		}
		// Labels appear from 1.15 s, 0.01 s apart, while the bottom bar is still moving.
		yield return new WaitForSeconds(1.15f);
		foreach (GameObject label in this.labelsToFadeIn)
		{
			label.renderer.enabled = true;
			iTween.ShakeScale(label, amount, 0.5f);
			yield return new WaitForSeconds(0.01f);
		}
		this.TogglePlayAgain(this.isPlayAgainShowing);
		yield return null;
	}

	public TextMesh rounds;

	public TextMesh goalsPlayer;

	public TextMesh goalsOpponent;

	public TextMesh savesPlayer;

	public TextMesh savesOpponent;

	public TextMesh missesPlayer;

	public TextMesh missesOpponent;

	public GameObject playAgain;

	public GameObject backToMenu;

	public GameObject tryAgain;

	public Renderer result;

	public Material resultWinMat;

	public Material resultLoseMat;

	public GameObject topBar;

	public GameObject underlay;

	public GameObject bottomBar;

	public float outOfScreenX;

	public float bottomBarY;

	public float underlayScaleY;

	public GameObject[] labelsToFadeIn;

	private bool isPlayAgainShowing;

	public CoinsAward coinsAward;
}
