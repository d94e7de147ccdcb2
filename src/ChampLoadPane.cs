using UnityEngine;

/// <summary>
/// Offered when a championship is saved: its team and phase, with next to go on with it and
/// previous to start a new one.
/// </summary>
public class ChampLoadPane : MMPane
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
