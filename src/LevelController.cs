/*
 * Builds the challenge named by Global.matchInfo.challengeNum from the static Levels table and
 * keeps its moving obstacles in motion. ChallengePane.GoToPick sets that number before loading the
 * stadium, and Init turns the chosen Level into instantiated obstacles under this object, handing
 * each SPShield the challenge controller and its list index. The obstacles array is shared by
 * index with the Level's Obstacles, Position and delegates arrays, which Init, Update and
 * RandomShield all read. Init must run before Update can move anything, and running it again
 * replaces the previous level's obstacles.
 */
using UnityEngine;

/// <summary>
/// Builds the current challenge in the goal mouth and moves its moving obstacles. The level object
/// sits at the centre of the goal line, so positions are in metres from there: x from -3.66 to
/// 3.66, y from 0 to 2.44.
/// </summary>
public class LevelController : MonoBehaviour
{
	#region Levels

	/// <summary>
	/// The 33 challenges: 0-10 balls only, 11-21 time only, 22-32 balls and time. Cans and boxes
	/// stand only in time-only levels, because the controller counts any positive score as a
	/// shield broken.
	/// </summary>
	public static Level[] Levels = new Level[]
	{
		// Balls only
		new Level(new ObstacleType[] { ObstacleType.BigShield },
			new Vector3[] { new Vector3(0f, 1.2f, 0f) },
			LevelMode.Default, false, false, 1),
		new Level(new ObstacleType[] { ObstacleType.BigShield, ObstacleType.BigShield },
			new Vector3[] { new Vector3(-1.8f, 1.2f, 0f), new Vector3(1.8f, 1.2f, 0f) },
			LevelMode.Default, false, false, 2),
		new Level(new ObstacleType[] { ObstacleType.BigShield, ObstacleType.BigShield, ObstacleType.BigShield },
			new Vector3[] { new Vector3(-2.4f, 0.8f, 0f), new Vector3(0f, 1.6f, 0f), new Vector3(2.4f, 0.8f, 0f) },
			LevelMode.Default, false, false, 3),
		new Level(new ObstacleType[] { ObstacleType.BigShield, ObstacleType.MediumShield, ObstacleType.BigShield },
			new Vector3[] { new Vector3(-2.4f, 1.6f, 0f), new Vector3(0f, 0.8f, 0f), new Vector3(2.4f, 1.6f, 0f) },
			LevelMode.Default, false, false, 4),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.MediumShield, ObstacleType.MediumShield },
			new Vector3[] { new Vector3(-2.6f, 1.8f, 0f), new Vector3(0f, 1.2f, 0f), new Vector3(2.6f, 1.8f, 0f) },
			new Movement[] { null, SideToSide, null },
			LevelMode.Default, false, false, 5),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.MediumShield, ObstacleType.SmallShield, ObstacleType.SmallShield },
			new Vector3[] { new Vector3(-2.6f, 0.7f, 0f), new Vector3(2.6f, 0.7f, 0f), new Vector3(-1.2f, 1.9f, 0f), new Vector3(1.2f, 1.9f, 0f) },
			LevelMode.Default, true, false, 6),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.MediumShield, ObstacleType.SmallShield, ObstacleType.SmallShield },
			new Vector3[] { new Vector3(-2.8f, 1.9f, 0f), new Vector3(2.8f, 1.9f, 0f), new Vector3(-1f, 0.8f, 0f), new Vector3(1.4f, 1.4f, 0f) },
			new Movement[] { null, null, SideToSide, UpAndDown },
			LevelMode.Default, false, true, 7),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.SmallShield },
			new Vector3[] { new Vector3(-3f, 1.9f, 0f), new Vector3(-1f, 0.6f, 0f), new Vector3(1f, 1.9f, 0f), new Vector3(3f, 0.6f, 0f) },
			LevelMode.Default, true, false, 8),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.TinyShield },
			new Vector3[] { new Vector3(-2.8f, 2f, 0f), new Vector3(2.8f, 2f, 0f), new Vector3(0f, 0.5f, 0f), new Vector3(0f, 1.9f, 0f) },
			new Movement[] { null, null, SideToSide, SideToSide },
			LevelMode.Default, true, false, 9),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.TinyShield, ObstacleType.TinyShield },
			new Vector3[] { new Vector3(-2f, 1.8f, 0f), new Vector3(2f, 0.7f, 0f), new Vector3(-3.2f, 0.5f, 0f), new Vector3(3.2f, 1.9f, 0f) },
			new Movement[] { SideToSide, SideToSide, null, UpAndDown },
			LevelMode.Default, true, true, 10),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield },
			new Vector3[] { new Vector3(-2.6f, 2f, 0f), new Vector3(2.6f, 2f, 0f), new Vector3(-1.2f, 0.5f, 0f), new Vector3(1.2f, 0.5f, 0f), new Vector3(0f, 1.4f, 0f) },
			new Movement[] { FigureEight, FigureEight, SideToSide, SideToSide, UpAndDown },
			LevelMode.Default, true, true, 11),

		// Time only
		new Level(new ObstacleType[] { ObstacleType.BigShield, ObstacleType.BigShield },
			new Vector3[] { new Vector3(-1.8f, 1.2f, 0f), new Vector3(1.8f, 1.2f, 0f) },
			LevelMode.OnlyTimeMode, false, false, 1),
		new Level(new ObstacleType[] { ObstacleType.BigShield, ObstacleType.BigShield, ObstacleType.BigShield },
			new Vector3[] { new Vector3(-2.4f, 1.6f, 0f), new Vector3(0f, 0.8f, 0f), new Vector3(2.4f, 1.6f, 0f) },
			LevelMode.OnlyTimeMode, false, false, 2),
		new Level(new ObstacleType[] { ObstacleType.BigShield, ObstacleType.MediumShield, ObstacleType.Can },
			new Vector3[] { new Vector3(-2f, 1.4f, 0f), new Vector3(2f, 1.4f, 0f), new Vector3(0f, 0.3f, 0f) },
			LevelMode.OnlyTimeMode, false, false, 3),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.MediumShield, ObstacleType.MediumShield, ObstacleType.Box },
			new Vector3[] { new Vector3(-2.6f, 1.8f, 0f), new Vector3(0f, 1.2f, 0f), new Vector3(2.6f, 1.8f, 0f), new Vector3(0f, 0.2f, 0f) },
			new Movement[] { null, SideToSide, null, null },
			LevelMode.OnlyTimeMode, false, false, 4),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.MediumShield, ObstacleType.SmallShield, ObstacleType.Can, ObstacleType.Box, ObstacleType.Box },
			new Vector3[] { new Vector3(-2.4f, 0.8f, 0f), new Vector3(2.4f, 0.8f, 0f), new Vector3(0f, 1.8f, 0f), new Vector3(0f, 0.3f, 0f), new Vector3(-0.6f, 0.2f, 0f), new Vector3(0.6f, 0.2f, 0f) },
			new Movement[] { null, null, SideToSide, null, null, null },
			LevelMode.OnlyTimeMode, false, false, 5),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.MediumShield },
			new Vector3[] { new Vector3(-2.8f, 1.9f, 0f), new Vector3(-1f, 0.8f, 0f), new Vector3(1f, 1.6f, 0f), new Vector3(2.8f, 0.8f, 0f) },
			new Movement[] { null, null, UpAndDown, null },
			LevelMode.OnlyTimeMode, true, false, 6),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.Can, ObstacleType.Box, ObstacleType.Box },
			new Vector3[] { new Vector3(-2.6f, 1.8f, 0f), new Vector3(0f, 1.9f, 0f), new Vector3(2.6f, 1.8f, 0f), new Vector3(0f, 0.3f, 0f), new Vector3(-2f, 0.2f, 0f), new Vector3(2f, 0.2f, 0f) },
			new Movement[] { null, null, null, SideToSide, null, null },
			LevelMode.OnlyTimeMode, false, true, 7),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.TinyShield, ObstacleType.TinyShield },
			new Vector3[] { new Vector3(-3f, 1.9f, 0f), new Vector3(3f, 1.9f, 0f), new Vector3(0f, 1.2f, 0f), new Vector3(-1.6f, 0.5f, 0f), new Vector3(1.6f, 0.5f, 0f) },
			new Movement[] { null, null, FigureEight, null, null },
			LevelMode.OnlyTimeMode, true, false, 8),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.TinyShield, ObstacleType.Can, ObstacleType.Box, ObstacleType.Box },
			new Vector3[] { new Vector3(-2f, 1.8f, 0f), new Vector3(2f, 0.9f, 0f), new Vector3(0f, 2f, 0f), new Vector3(0f, 0.3f, 0f), new Vector3(-1f, 0.2f, 0f), new Vector3(1f, 0.2f, 0f) },
			new Movement[] { SideToSide, SideToSide, null, null, null, null },
			LevelMode.OnlyTimeMode, true, false, 9),
		new Level(new ObstacleType[] { ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.SmallShield },
			new Vector3[] { new Vector3(-3f, 1.9f, 0f), new Vector3(-1f, 0.6f, 0f), new Vector3(1f, 1.9f, 0f), new Vector3(3f, 0.6f, 0f), new Vector3(0f, 1.2f, 0f) },
			new Movement[] { UpAndDown, null, null, UpAndDown, SideToSide },
			LevelMode.OnlyTimeMode, true, true, 10),
		new Level(new ObstacleType[] { ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.Can },
			new Vector3[] { new Vector3(-2.6f, 2f, 0f), new Vector3(2.6f, 2f, 0f), new Vector3(0f, 1.4f, 0f), new Vector3(-2.6f, 0.6f, 0f), new Vector3(2.6f, 0.6f, 0f), new Vector3(0f, 0.3f, 0f) },
			new Movement[] { FigureEight, FigureEight, SideToSide, null, null, SideToSide },
			LevelMode.OnlyTimeMode, true, true, 11),

		// Balls and time
		new Level(new ObstacleType[] { ObstacleType.BigShield, ObstacleType.MediumShield, ObstacleType.BigShield },
			new Vector3[] { new Vector3(-2f, 1.2f, 0f), new Vector3(0f, 1.8f, 0f), new Vector3(2f, 1.2f, 0f) },
			LevelMode.BallsAndTimeMode, false, false, 1),
		new Level(new ObstacleType[] { ObstacleType.BigShield, ObstacleType.MediumShield, ObstacleType.BigShield },
			new Vector3[] { new Vector3(-2.6f, 0.8f, 0f), new Vector3(0f, 1.6f, 0f), new Vector3(2.6f, 0.8f, 0f) },
			LevelMode.BallsAndTimeMode, true, false, 2),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.MediumShield, ObstacleType.MediumShield },
			new Vector3[] { new Vector3(-2.6f, 1.8f, 0f), new Vector3(0f, 0.8f, 0f), new Vector3(2.6f, 1.8f, 0f) },
			new Movement[] { null, SideToSide, null },
			LevelMode.BallsAndTimeMode, false, false, 3),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.MediumShield },
			new Vector3[] { new Vector3(-2.8f, 0.7f, 0f), new Vector3(-1f, 1.8f, 0f), new Vector3(1f, 1.8f, 0f), new Vector3(2.8f, 0.7f, 0f) },
			LevelMode.BallsAndTimeMode, true, false, 4),
		new Level(new ObstacleType[] { ObstacleType.MediumShield, ObstacleType.MediumShield, ObstacleType.SmallShield },
			new Vector3[] { new Vector3(-2.6f, 1.9f, 0f), new Vector3(2.6f, 1.9f, 0f), new Vector3(0f, 1f, 0f) },
			new Movement[] { UpAndDown, UpAndDown, SideToSide },
			LevelMode.BallsAndTimeMode, false, true, 5),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.SmallShield },
			new Vector3[] { new Vector3(-3f, 1.9f, 0f), new Vector3(-1f, 0.6f, 0f), new Vector3(1f, 1.9f, 0f), new Vector3(3f, 0.6f, 0f) },
			new Movement[] { null, SideToSide, null, null },
			LevelMode.BallsAndTimeMode, true, false, 6),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.TinyShield, ObstacleType.TinyShield },
			new Vector3[] { new Vector3(-2f, 1.8f, 0f), new Vector3(2f, 0.7f, 0f), new Vector3(-3.2f, 0.5f, 0f), new Vector3(3.2f, 1.9f, 0f) },
			new Movement[] { SideToSide, SideToSide, null, null },
			LevelMode.BallsAndTimeMode, true, false, 7),
		new Level(new ObstacleType[] { ObstacleType.SmallShield, ObstacleType.SmallShield, ObstacleType.TinyShield, ObstacleType.TinyShield },
			new Vector3[] { new Vector3(-2.8f, 2f, 0f), new Vector3(2.8f, 2f, 0f), new Vector3(0f, 0.6f, 0f), new Vector3(0f, 1.5f, 0f) },
			new Movement[] { FigureEight, FigureEight, SideToSide, null },
			LevelMode.BallsAndTimeMode, true, true, 8),
		new Level(new ObstacleType[] { ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.SmallShield },
			new Vector3[] { new Vector3(-3f, 1.9f, 0f), new Vector3(-1f, 0.6f, 0f), new Vector3(1f, 1.9f, 0f), new Vector3(3f, 0.6f, 0f), new Vector3(0f, 1.2f, 0f) },
			new Movement[] { null, null, null, null, UpAndDown },
			LevelMode.BallsAndTimeMode, true, false, 9),
		new Level(new ObstacleType[] { ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.SmallShield },
			new Vector3[] { new Vector3(-2.6f, 2f, 0f), new Vector3(2.6f, 2f, 0f), new Vector3(-1.2f, 0.5f, 0f), new Vector3(1.2f, 0.5f, 0f), new Vector3(0f, 1.4f, 0f) },
			new Movement[] { FigureEight, FigureEight, SideToSide, SideToSide, UpAndDown },
			LevelMode.BallsAndTimeMode, true, true, 10),
		new Level(new ObstacleType[] { ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield, ObstacleType.TinyShield },
			new Vector3[] { new Vector3(-3f, 1.9f, 0f), new Vector3(3f, 1.9f, 0f), new Vector3(-1.2f, 0.5f, 0f), new Vector3(1.2f, 0.5f, 0f), new Vector3(0f, 1.4f, 0f), new Vector3(0f, 2.1f, 0f) },
			new Movement[] { UpAndDown, UpAndDown, SideToSide, SideToSide, FigureEight, null },
			LevelMode.BallsAndTimeMode, true, true, 11)
	};

	#endregion

	#region Variables

	/// <summary>
	/// Prefabs to instantiate: box and can for those obstacle types, and the one shield prefab for
	/// every shield size.
	/// </summary>
	public Transform box, shield, can;
	public GameControllerChallenge control;
	public SPBooster booster;

	/// <summary>
	/// Copied from the current Level on each Init so other scripts can read the level's mode
	/// without holding the Level itself.
	/// </summary>
	public LevelMode currentLevelMode;
	/// <summary>
	/// The Level's copper, silver and gold values, copied at the end of each Init.
	/// </summary>
	public int currentCopper, currentSilver, currentGold;
	/// <summary>
	/// Taken from the Level's UseKeeper, and passed on to the controller through ToggleKeeper at
	/// the same point.
	/// </summary>
	public bool keeperEnabled;

	/// <summary>
	/// The Level for currentLevel; stays null until the first Init.
	/// </summary>
	private Level level;
	/// <summary>
	/// Index into Levels, from 0 to 32, not the number within a mode.
	/// </summary>
	private int currentLevel;
	/// <summary>
	/// Parallel to level.Obstacles: entry i is the instance built for obstacle i, and its SPShield
	/// is told that same i.
	/// </summary>
	private Transform[] obstacles;
	/// <summary>
	/// Time.time when Init finished, so every movement restarts its cycle with each new level.
	/// </summary>
	private float startTime;

	#endregion

	#region Unity Lifecycle

	/// <summary>
	/// Moving obstacles follow their Movement from where the level places them.
	/// </summary>
	void Update()
	{
		// Seconds since the level was built; at 0 every movement returns its start position
		// unchanged, because sin(0) is 0.
		float time = Time.time - startTime;
		for (int i = 0; i < obstacles.Length; i++)
		{
			// A null Movement leaves that obstacle standing where Init placed it.
			if (level.delegates[i] != null)
			{
				// Each movement is computed from the placed start position rather than the current
				// one, so offsets never build up frame after frame. For example, SideToSide on a
				// shield placed at x = -2 puts it at x = -0.8 after about 1.57 seconds, when sin
				// is 1.
				obstacles[i].localPosition = level.delegates[i](level.Position[i], time);
			}
		}
	}

	#endregion

	#region Functions

	/// <summary>
	/// Builds the level of Global.matchInfo.challengeNum in place of the one built before.
	/// </summary>
	public void Init()
	{
		// The number GoToPick clamped into the range of the chosen mode's challenges.
		currentLevel = Global.matchInfo.challengeNum;
		level = Levels[currentLevel];
		currentLevelMode = level.levelMode;

		// The booster comes off before the old obstacles go, so it is not destroyed with them.
		booster.Detach();
		// Null only before the first Init, when there is nothing to remove.
		if (obstacles != null)
		{
			for (int i = 0; i < obstacles.Length; i++)
			{
				// Destroy takes effect after the current frame, but the array is replaced on the
				// following lines, so nothing reads these objects again.
				Destroy(obstacles[i].gameObject);
			}
		}

		// One instance per obstacle type, in the Level's order, so index i means the same obstacle
		// in every parallel array.
		obstacles = new Transform[level.Obstacles.Length];
		for (int i = 0; i < obstacles.Length; i++)
		{
			Transform prefab = PrefabFor(level.Obstacles[i]);
			Transform obstacle = Instantiate(prefab) as Transform;
			// Passing false keeps the local values, so the position set next is in metres from the
			// centre of the goal line.
			obstacle.SetParent(transform, false);
			obstacle.localPosition = level.Position[i];
			// Component-wise product: the Level's scale for this obstacle multiplies the prefab's
			// own scale. Because all shield sizes share one prefab, this is the only place their
			// sizes can differ.
			obstacle.localScale = Vector3.Scale(level.Scale[i], prefab.localScale);

			// Used without a null check, so the box, can and shield prefabs must each carry an
			// SPShield.
			SPShield shieldScript = obstacle.GetComponent<SPShield>();
			shieldScript.control = control;
			shieldScript.reward = level.Reward[i];
			// Lets the shield report back which entry of the obstacles array it is.
			shieldScript.positionInList = i;

			obstacles[i] = obstacle;
		}

		level.SetBias();
		currentCopper = level.Copper;
		currentSilver = level.Silver;
		currentGold = level.Gold;

		// The booster was detached above, so it is attached afresh to a shield of the new level
		// only when the Level asks for it.
		if (level.Booster)
		{
			booster.AttachTo(RandomShield());
		}

		keeperEnabled = level.UseKeeper;
		control.ToggleKeeper(keeperEnabled);

		// Set last, after all obstacles exist, so the first Update after Init starts every
		// movement from time 0.
		startTime = Time.time;
	}

	/// <summary>
	/// Level.Count, which RandomShield also uses as the number of shields that can be picked.
	/// </summary>
	public int ShieldsInLevel()
	{
		return level.Count;
	}

	/// <summary>
	/// Six balls to spare over the shields, so the trophy thirds of balls - shields + 1 are never
	/// below 2.
	/// </summary>
	public int BallsInLevel()
	{
		// For example, a level with 4 shields gives 10 balls.
		return level.Count + 6;
	}

	Transform PrefabFor(ObstacleType type)
	{
		// Every type other than Box and Can is a shield size and falls through to the shield
		// prefab.
		if (type == ObstacleType.Box)
		{
			return box;
		}
		else if (type == ObstacleType.Can)
		{
			return can;
		}
		return shield;
	}

	/// <summary>
	/// One of the level's shields, picked at random; boxes and cans are passed over.
	/// </summary>
	Transform RandomShield()
	{
		// A position among the shields alone, from 0 to Count - 1, which the loop counts down as
		// it skips boxes and cans.
		int pick = Random.Range(0, level.Count);
		for (int i = 0; i < obstacles.Length; i++)
		{
			// Boxes and cans neither take the booster nor use up a pick.
			if (level.Obstacles[i] == ObstacleType.Box || level.Obstacles[i] == ObstacleType.Can)
			{
				continue;
			}
			// For example, with obstacles Medium, Medium, Small, Can, Box, Box and pick 2, the
			// loop returns index 2. With pick 1 and obstacles Medium, Can, Small, it skips the can
			// and returns index 2.
			if (pick == 0)
			{
				return obstacles[i];
			}
			pick--;
		}
		// Reached only when pick is not below the number of shield entries in the Level.
		return null;
	}

	#endregion

	#region Movements

	static Vector3 SideToSide(Vector3 startPosition, float time)
	{
		// Swings 1.2 m either side of the start in x, with one full cycle about every 6.28
		// seconds.
		return startPosition + new Vector3(Mathf.Sin(time) * 1.2f, 0f, 0f);
	}

	static Vector3 UpAndDown(Vector3 startPosition, float time)
	{
		// Bobs 0.4 m above and below the start, one cycle about every 4.19 seconds (2π / 1.5).
		return startPosition + new Vector3(0f, Mathf.Sin(time * 1.5f) * 0.4f, 0f);
	}

	static Vector3 FigureEight(Vector3 startPosition, float time)
	{
		// x swings 0.8 m at the base rate while y moves 0.3 m at twice that rate. This 1:2 ratio
		// traces a figure eight that crosses itself at the start position.
		return startPosition + new Vector3(Mathf.Sin(time) * 0.8f, Mathf.Sin(time * 2f) * 0.3f, 0f);
	}

	#endregion

	#region Properties

	/// <summary>
	/// The 0 to 32 index into Levels, as set by the last Init.
	/// </summary>
	public int CurrentLevel
	{
		get
		{
			return currentLevel;
		}
	}

	/// <summary>
	/// 32 for the 33 challenges in the table.
	/// </summary>
	public int MaxLevel
	{
		get
		{
			return Levels.Length - 1;
		}
	}

	/// <summary>
	/// Read from the Level itself rather than derived from CurrentLevel. It throws before the first
	/// Init, because level is still null then.
	/// </summary>
	public int LevelNumber
	{
		get
		{
			return level.LevelNumber;
		}
	}

	#endregion
}
