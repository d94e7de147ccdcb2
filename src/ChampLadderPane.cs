using UnityEngine;

/// <summary>
/// The championship's knockout round and the teams still in it, one pairing a line.
/// </summary>
public class ChampLadderPane : MMPane
{
	public TextMesh phaseLabel;
	public TextMesh teamsLabel;

	public override void Show()
	{
		base.Show();

		phaseLabel.text = Global.championship.GetPhaseName();

		Nationality[] teams = Global.championship.GetTeamsLeft();
		string pairings = string.Empty;
		for (int i = 0; i + 1 < teams.Length; i += 2)
		{
			if (i > 0) pairings += "\n";
			pairings += teams[i].name + " - " + teams[i + 1].name;
		}
		teamsLabel.text = pairings;

		Invoke("ShowingFinished", 0.5f);
	}

	public override void Hide()
	{
		base.Hide();
		Invoke("HidingFinished", 0.5f);
	}
}
