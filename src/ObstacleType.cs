/// <summary>
/// What a challenge obstacle is; the shields score, boxes only block the view.
/// </summary>
public enum ObstacleType
{
	BigShield,
	MediumShield,
	SmallShield,
	TinyShield,
	Box,
	Can
}
