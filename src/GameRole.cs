/// <summary>
/// The player's side in a penalty turn.
/// </summary>
public enum GameRole
{
	Shooter,
	Keeper
}
