using UnityEngine;

public class UIControl : MonoBehaviour
{
	/// <summary>
	/// Hub the game controller uses for in-match UI, passing calls on to the match status, slider,
	/// results pane and timeout timer. MenuButton invokes the private Action methods by name, and
	/// they pass to GameControllerPenalty. In training mode trainingSwap replaces the match status,
	/// and Toggle keeps the status hidden while trainingSwap is active.
	/// </summary>
	public void Init(MatchInfo matchInfo)
	{
		this.matchStatus.SetNations(matchInfo.player, matchInfo.opponent);
		if (matchInfo.IsTraining())
		{
			this.trainingSwap.SetActive(true);
			this.matchStatus.gameObject.SetActive(false);
		}
		else
		{
			this.trainingSwap.SetActive(false);
		}
	}

	public void TurnResult(bool player, int roundNum, bool goal)
	{
		this.matchStatus.TurnResult(player, roundNum, goal);
	}

	public void ShowMatchResults(MatchInfo matchInfo, bool showPlayAgain)
	{
		// The match HUD is hidden before the results pane takes over.
		this.Toggle(false);
		this.resultsPane.ShowResults(matchInfo, showPlayAgain);
	}

	public void StartExtraRound()
	{
		this.matchStatus.StartExtraRound();
	}

	public void Toggle(bool on)
	{
		this.matchStatus.gameObject.SetActive(on && !this.trainingSwap.activeSelf);
		this.menuButton.SetActive(on);
		this.swipeCanvas.SetActive(on);
	}

	public void Reset()
	{
		this.resultsPane.gameObject.SetActive(false);
		this.matchStatus.Reset();
		// Leaves the HUD off; Toggle(true) must be called to show it again.
		this.Toggle(false);
	}

	public void ShowSlider(string text, float time, float delay)
	{
		this.slider.Slide(text, time, delay);
	}

	public void ToggleLoading(bool on)
	{
		this.loadingOverlay.SetActive(on);
	}

	/// <summary>
	/// Does the same as LeaveGameAction.
	/// </summary>
	private void QuitToMainAction()
	{
		this.control.LeaveMatch();
	}

	public void ShowMenuAction()
	{
		// Pause keeps the time scale, a kick's slow motion included, and stops time until
		// HideMenuAction gives it back; a second press while paused keeps the first one's.
		if (!this.menu.activeSelf)
		{
			this.control.Pause();
		}
		this.menu.SetActive(true);
	}

	private void HideMenuAction()
	{
		// Resumes the game controller, then hides the menu.
		this.control.Resume();
		this.menu.SetActive(false);
	}

	private void RestartMatchAction()
	{
		this.control.RestartMatch();
	}

	private void LeaveGameAction()
	{
		this.control.LeaveMatch();
	}

	private void SwapSidesAction()
	{
		this.control.SwapRolesAndRestart();
	}

	public void TimeoutTick(int count)
	{
		this.timeoutTimer.Tick(count);
	}

	public void TimeoutHide()
	{
		this.timeoutTimer.Toggle(false);
	}

	public GameControllerPenalty control;

	public GameObject loadingOverlay;

	public GameObject menu;

	public GameObject menuButton;

	public GameObject swipeCanvas;

	public GameObject trainingSwap;

	public SwipeController swipeControl;

	public OverlaySlider slider;

	public MatchStatus matchStatus;

	public ResultsPane resultsPane;

	public ShotResultPopup shotResultPopup;

	public GameObject adLoaderObj;

	public TimeoutTimer timeoutTimer;
}
