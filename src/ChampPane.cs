using UnityEngine;

/// <summary>
/// The player's next championship match: the two teams and the phase; next plays it.
/// </summary>
public class ChampPane : MMPane
{
	public TextMesh playerLabel;
	public TextMesh opponentLabel;
	public TextMesh phaseLabel;

	public override void Show()
	{
		base.Show();

		playerLabel.text = Global.championship.GetPlayer().name;
		opponentLabel.text = Global.championship.GetOpponent().name;
		phaseLabel.text = Global.championship.GetPhaseName();

		Invoke("ShowingFinished", 0.5f);
	}

	public override void Hide()
	{
		base.Hide();
		Invoke("HidingFinished", 0.5f);
	}
}
