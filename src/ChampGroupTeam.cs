/// <summary>
/// One team's row in the championship group table.
/// </summary>
public class ChampGroupTeam
{
	public Nationality nation;
	public int played, wins, losses, pointDiff;
	public bool isPlayer;

	public ChampGroupTeam(Nationality nation, bool isPlayer)
	{
		this.nation = nation;
		this.isPlayer = isPlayer;
	}
}
