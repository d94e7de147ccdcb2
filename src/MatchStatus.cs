using UnityEngine;

/// <summary>
/// The ball row of the shootout: both nations' names and a row of five kicks for each side, scored
/// ("o"), missed ("x") or not yet taken ("-"), with the next kick in brackets. Sudden-death rounds
/// start a fresh row, round index modulo five.
/// </summary>
public class MatchStatus : MonoBehaviour
{
	private const int ballsInRow = 5;
	private const string scored = "o";
	private const string missed = "x";
	private const string notTaken = "-";

	public TextMesh playerName, opponentName;
	public TextMesh playerBalls, opponentBalls;

	private string[] playerKicks = new string[ballsInRow];
	private string[] opponentKicks = new string[ballsInRow];

	private bool highlightPlayer;
	private int highlightIndex = -1;

	public void SetNations(Nationality player, Nationality opponent)
	{
		playerName.text = player.name;
		opponentName.text = opponent.name;
	}

	public void HighlightNextBall(bool player, int round)
	{
		highlightPlayer = player;
		highlightIndex = round % ballsInRow;
		Refresh();
	}

	public void TurnResult(bool player, int round, bool goal)
	{
		string[] kicks = player ? playerKicks : opponentKicks;
		kicks[round % ballsInRow] = goal ? scored : missed;
		highlightIndex = -1;
		Refresh();
	}

	/// <summary>
	/// Clears both rows for the sudden-death kicks.
	/// </summary>
	public void StartExtraRound()
	{
		ClearKicks();
		Refresh();
	}

	public void Reset()
	{
		ClearKicks();
		highlightIndex = -1;
		Refresh();
	}

	void ClearKicks()
	{
		for (int i = 0; i < ballsInRow; i++)
		{
			playerKicks[i] = notTaken;
			opponentKicks[i] = notTaken;
		}
	}

	void Refresh()
	{
		playerBalls.text = RowText(playerKicks, highlightPlayer);
		opponentBalls.text = RowText(opponentKicks, !highlightPlayer);
	}

	string RowText(string[] kicks, bool highlighted)
	{
		string text = "";
		for (int i = 0; i < ballsInRow; i++)
		{
			if (i > 0)
			{
				text += " ";
			}
			if (highlighted && i == highlightIndex)
			{
				text += "[" + kicks[i] + "]";
			}
			else
			{
				text += kicks[i];
			}
		}
		return text;
	}
}
