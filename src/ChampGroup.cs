/*
 * Fills one row of a championship group table with a team's name and stats, tinting the row light
 * green for the player's team and white otherwise.
 */
using UnityEngine;

public class ChampGroup : MonoBehaviour 
{
	public TextMesh teamName;
	public TextMesh played;
	public TextMesh wins;
	public TextMesh losses;
	public TextMesh pointDiff;
	public Renderer underlay;

	/// <summary>
	/// Both tint colours carry zero alpha.
	/// </summary>
	Color lightGreen = new Color(0.8f,1f,0.8f,0);
	Color white = new Color(1f,1f,1f,0);

	public void FillInfo( ChampGroupTeam info)
	{
		teamName.text = info.nation.GetShareNationName();
		played.text = info.played.ToString();
		wins.text = info.wins.ToString();
		losses.text = info.losses.ToString();
		pointDiff.text = info.pointDiff.ToString();

		if( info.isPlayer )
			underlay.material.color = lightGreen;
		else
			underlay.material.color = white;
	}
}
