using UnityEngine;

/// <summary>
/// The challenge pick pane: a carousel of three cards, one a mode. Picking a card plays the newest
/// unlocked challenge of its mode in that mode's stadium.
/// </summary>
public class ChallengePane : MMPane
{
	public ChallengeSwipe challengeSwipe;

	public override void Show()
	{
		base.Show();

		challengeSwipe.Init();
		for (int i = 0; i < challengeSwipe.challengeCards.Length; i++)
		{
			challengeSwipe.challengeCards[i].Init();
		}

		Invoke("ShowingFinished", 0.5f);
	}

	public override void Hide()
	{
		base.Hide();

		Invoke("HidingFinished", 0.5f);
	}

	/// <summary>
	/// Mode maps to the first challenge and the stadium as in SPUIControl.NextMatchAction: balls
	/// limit 0 and stadium 2, time 11 and stadium 0, balls and time 22 and stadium 1.
	/// </summary>
	public void GoToPick(int index)
	{
		if (!isReadyForAction)
		{
			return;
		}

		LevelMode levelMode = challengeSwipe.challengeCards[index].levelMode;

		int firstChallenge = 0;
		int stadiumNum = 2;
		if (levelMode == LevelMode.OnlyTimeMode)
		{
			firstChallenge = Global.challengesInMode;
			stadiumNum = 0;
		}
		else if (levelMode == LevelMode.BallsAndTimeMode)
		{
			firstChallenge = 2 * Global.challengesInMode;
			stadiumNum = 1;
		}

		int player = Global.lastPlayedNationNum;
		Global.matchInfo = new MatchInfo(MatchInfo.GameMode.ChallengeSP, Global.nations[player], Global.nations[(player + 1) % Global.nations.Length], stadiumNum);
		// The newest unlocked challenge of the mode; a mode already finished replays its last one.
		Global.matchInfo.challengeNum = Mathf.Clamp(Global.unlockedChallenge, firstChallenge, firstChallenge + Global.challengesInMode - 1);

		Application.LoadLevel(string.Format("Stadium{0:00}", stadiumNum + 1));
	}
}
