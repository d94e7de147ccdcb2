using UnityEngine;

/// <summary>
/// The end of a championship the player's team went out of, with the phase it went out in.
/// </summary>
public class ChampEliminatedPane : MMPane
{
	public TextMesh teamLabel;
	public TextMesh phaseLabel;

	public override void Show()
	{
		base.Show();

		teamLabel.text = Global.championship.GetPlayer().name;
		phaseLabel.text = Global.championship.GetPhaseName();

		Invoke("ShowingFinished", 0.5f);
	}

	public override void Hide()
	{
		base.Hide();
		Invoke("HidingFinished", 0.5f);
	}
}
