/// <summary>
/// Outcome of one kick; InProgress until a trigger or a timeout decides it.
/// </summary>
public enum ShotResult
{
	InProgress,
	Goal,
	Save,
	Miss,
	Gate,
	TimedOut,
	TryAgain,
	TieBreaker
}
