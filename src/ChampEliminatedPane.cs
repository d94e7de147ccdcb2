/// <summary>
/// The end of a championship the player's team went out of: like the load pane, it shows the team
/// and the phase, here the one it went out in.
/// </summary>
public class ChampEliminatedPane : ChampLoadPane
{
}
