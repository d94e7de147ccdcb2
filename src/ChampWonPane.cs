using UnityEngine;

/// <summary>
/// The end of a championship the player's team won.
/// </summary>
public class ChampWonPane : MMPane
{
	public TextMesh teamLabel;

	public override void Show()
	{
		base.Show();

		teamLabel.text = Global.championship.GetPlayer().name;

		Invoke("ShowingFinished", 0.5f);
	}

	public override void Hide()
	{
		base.Hide();
		Invoke("HidingFinished", 0.5f);
	}
}
