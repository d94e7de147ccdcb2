using UnityEngine;

/// <summary>
/// The menu's controller: shows one pane at a time with the names of its next, previous and cancel
/// actions, runs the training, championship, trophy and challenge flows and answers the buttons of
/// the options, tutorial and quit windows. Actions are invoked by name.
/// </summary>
public class MMControl : MonoBehaviour
{
	public WindowManager windowManager;
	public Panes panes;
	public int selectedNation = -1;
	public int selectedStadium = -1;
	public GameObject trophyCabinet;
	public TrophySwipe trophySwipe;
	public Cup[] cups;

	/// <summary>
	/// The options window's states.
	/// </summary>
	public TextMesh musicLabel;
	public TextMesh soundLabel;
	public TextMesh vibrationLabel;

	private MMPane currentPane;

	private void Awake()
	{
		// A Menu scene opened on its own still loads the saved data.
		Global.Init();
	}

	private void Start()
	{
		MMPane[] allPanes = new MMPane[]
		{
			panes.main, panes.nationPick, panes.stadiumPick, panes.champGroup, panes.champLadder,
			panes.champLoad, panes.champWon, panes.champEliminated, panes.challengePane, panes.champPane
		};
		foreach (MMPane pane in allPanes)
		{
			pane.Init();
		}
		foreach (MMPane pane in allPanes)
		{
			pane.gameObject.SetActive(false);
		}
		trophyCabinet.SetActive(false);

		RefreshOptionLabels();

		// Back from a championship match, the menu opens on the championship's new state.
		if (Global.matchInfo != null && Global.matchInfo.isChampionship && Global.championship != null)
		{
			ChampStateAction();
		}
		else
		{
			MainAction();
		}
	}

	/// <summary>
	/// The back key goes to the window manager, which closes the top window or hands it back here.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			windowManager.CancelAction();
		}
	}

	/// <summary>
	/// Hides the pane on screen and shows this one with the names of its actions.
	/// </summary>
	private void ShowPane(MMPane pane, string next, string previous, string cancel)
	{
		if (currentPane != null) currentPane.Hide();
		currentPane = pane;

		StadiumPickPane stadiumPane = pane as StadiumPickPane;
		if (stadiumPane != null)
		{
			stadiumPane.Show(next, previous, cancel, false);
		}
		else
		{
			pane.Show(next, previous, cancel);
		}
	}

	#region Main pane
	public void ChampAction()
	{
		if (trophyCabinet.activeSelf) trophyCabinet.SetActive(false);

		if (Global.LoadChampionship() != null)
		{
			ShowPane(panes.champLoad, "ChampStateAction", "ChampNewAction", "MainAction");
		}
		else
		{
			ChampNewAction();
		}
	}

	public void TrophyAction()
	{
		if (currentPane != null) currentPane.Hide();
		currentPane = null;

		trophyCabinet.SetActive(true);
		foreach (Cup cup in cups)
		{
			cup.Init();
			cup.SetLock();
		}
		trophySwipe.Init();
	}

	public void TrainingAction()
	{
		ShowPane(panes.nationPick, "TrainingStadiumAction", null, "MainAction");
	}

	public void ChallengeAction()
	{
		ShowPane(panes.challengePane, null, null, "MainAction");
	}

	/// <summary>
	/// The back key when no window is open: closes the trophy cabinet, else goes to the pane on
	/// screen.
	/// </summary>
	public void CancelAction()
	{
		if (trophyCabinet.activeSelf)
		{
			CloseTrophyAction();
		}
		else if (currentPane != null)
		{
			currentPane.CancelAction();
		}
	}

	private void MainAction()
	{
		ShowPane(panes.main, null, null, null);
	}

	private void CloseTrophyAction()
	{
		trophyCabinet.SetActive(false);
		MainAction();
	}
	#endregion

	#region Training
	private void TrainingStadiumAction()
	{
		ShowPane(panes.stadiumPick, "TrainingStartAction", null, "TrainingAction");
	}

	private void TrainingStartAction()
	{
		// The opponent is any other team.
		int opponent = (selectedNation + Random.Range(1, Global.nations.Length)) % Global.nations.Length;
		Global.matchInfo = new MatchInfo(MatchInfo.GameMode.Training, Global.nations[selectedNation], Global.nations[opponent], selectedStadium);
		LoadStadium(selectedStadium);
	}
	#endregion

	#region Championship
	private void ChampNewAction()
	{
		ShowPane(panes.nationPick, "ChampStadiumAction", null, "MainAction");
	}

	private void ChampStadiumAction()
	{
		ShowPane(panes.stadiumPick, "ChampStartAction", null, "ChampNewAction");
	}

	private void ChampStartAction()
	{
		ChampionshipInfo championship = Global.NewChampionship(selectedNation);
		championship.stadiumNum = selectedStadium;
		championship.Save();
		ChampStateAction();
	}

	/// <summary>
	/// The pane of the championship's state: won, out, the group table or the knockout ladder.
	/// </summary>
	private void ChampStateAction()
	{
		ChampionshipInfo championship = Global.championship;
		if (championship.isWon)
		{
			ShowPane(panes.champWon, "MainAction", null, "MainAction");
		}
		else if (championship.isOut)
		{
			ShowPane(panes.champEliminated, "MainAction", null, "MainAction");
		}
		else if (championship.IsGroupStage())
		{
			ShowPane(panes.champGroup, "ChampMatchAction", null, "MainAction");
		}
		else
		{
			ShowPane(panes.champLadder, "ChampMatchAction", null, "MainAction");
		}
	}

	private void ChampMatchAction()
	{
		ShowPane(panes.champPane, "ChampPlayAction", null, "MainAction");
	}

	private void ChampPlayAction()
	{
		ChampionshipInfo championship = Global.championship;
		Global.matchInfo = new MatchInfo(MatchInfo.GameMode.PenaltySP, championship.GetPlayer(), championship.GetOpponent(), championship.stadiumNum);
		Global.matchInfo.isChampionship = true;
		LoadStadium(championship.stadiumNum);
	}
	#endregion

	#region Windows
	private void MusicAction()
	{
		Options.musicVolume = Options.musicVolume > 0 ? 0 : 1;
		RefreshOptionLabels();
	}

	private void SoundAction()
	{
		Options.soundVolume = Options.soundVolume > 0 ? 0 : 1;
		RefreshOptionLabels();
	}

	private void VibrationAction()
	{
		Options.vibrationsEnabled = !Options.vibrationsEnabled;
		RefreshOptionLabels();
	}

	private void RefreshOptionLabels()
	{
		musicLabel.text = "Music: " + OnOff(Options.musicVolume > 0);
		soundLabel.text = "Sound: " + OnOff(Options.soundVolume > 0);
		vibrationLabel.text = "Vibration: " + OnOff(Options.vibrationsEnabled);
	}

	private static string OnOff(bool on)
	{
		return on ? "on" : "off";
	}

	private void TutorialAction()
	{
		windowManager.HideTutorialPrompt();
		MatchInfo.NewTutorial();
		Application.LoadLevel("Stadium01");
	}

	private void QuitAction()
	{
		Application.Quit();
	}
	#endregion

	private void LoadStadium(int stadiumNum)
	{
		Application.LoadLevel(string.Format("Stadium{0:00}", stadiumNum + 1));
	}
}
