/// <summary>
/// Challenge modes. The balls-only mode is read as Default by the controller and as
/// BallsLimitMode by the UI, so both names stand for the one value.
/// </summary>
public enum LevelMode
{
	Default = 0,
	BallsLimitMode = Default,
	OnlyTimeMode = 1,
	BallsAndTimeMode = 2
}
