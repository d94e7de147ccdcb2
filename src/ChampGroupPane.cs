using UnityEngine;

/// <summary>
/// The championship's group table, best team first, in four rows.
/// </summary>
public class ChampGroupPane : MMPane
{
	public ChampGroup[] rows;

	public override void Show()
	{
		base.Show();

		ChampGroupTeam[] ranked = Global.championship.GetRankedGroup();
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i].FillInfo(ranked[i]);
		}

		Invoke("ShowingFinished", 0.5f);
	}

	public override void Hide()
	{
		base.Hide();
		Invoke("HidingFinished", 0.5f);
	}
}
