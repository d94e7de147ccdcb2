/// <summary>
/// Screen aspect classes that Device sorts the screen into.
/// </summary>
public enum ScreenRatio
{
	RatioUnset,
	Ratio43,
	Ratio32,
	Ratio1610,
	Ratio169
}
