/*
 * Describes one obstacle level: the obstacle kinds, their positions, optional movement delegates,
 * the level mode, and whether the keeper and booster are used. Construction gives each obstacle a
 * scale and a point reward based on its kind, whether it moves, and where it sits. SetBias, called
 * after construction, turns the average reward into copper, silver and gold thresholds for
 * time-only levels. Other modes leave those thresholds at 0.
 */
using UnityEngine;

public class Level
{
	#region Variables
    /// <summary>
    /// Shield scales step down by 0.25 from full size.
    /// </summary>
    private static Vector3 BigShield = Vector3.one;
    private static Vector3 MediumShield = Vector3.one*0.75f;
    private static Vector3 SmallShield = Vector3.one*0.5f;
    private static Vector3 TinyShield = Vector3.one*0.25f;
	private static Vector3 NormalCan = Vector3.one;
	private static Vector3 boxSize = Vector3.one*0.4f;
	/// <summary>
	/// Obstacle value without moving
	/// </summary>
	private static int rBigSN = 100;
	/// <summary>
	/// Each shield size has three rewards: N for a still obstacle, M1 for a moving one, and M2 for
	/// a moving one placed far out. M1 is 1.25 times N and M2 is 1.5 times N.
	/// </summary>
	private static int rBigSM1 = 125;
	private static int rBigSM2 = 150;
	
	private static int rMediumSN = 200;
	private static int rMediumSM1 = 250;
	private static int rMediumSM2 = 300;
	
	private static int rSmallSN = 300;
	private static int rSmallSM1 = 375;
	private static int rSmallSM2 = 450;

	private static int rTinySN = 500;
	private static int rTinySM1 = 625;
	private static int rTinySM2 = 750;

	/// <summary>
	/// Boxes give no points and are left out of the bias average.
	/// </summary>
	private static int rBox = 0;

	/// <summary>
	/// Cans have only a still reward and a moving reward.
	/// </summary>
	private static int rCanN = 1000;
	private static int rCanM1 = 1500;

	private int level;
    private ObstacleType[] obstacles;
	private Vector3[] position;
	private Vector3[] scale;
	private int[] reward;
    private bool useKeeper;
	private bool booster;
	
	/// <summary>
	/// Bias
	/// </summary>
	private int copper;
	private int silver;
	private int gold;
	/// <summary>
	/// There is one entry per obstacle, and a null entry means that obstacle does not move.
	/// </summary>
	public Movement[] delegates;
	public LevelMode levelMode;

	#endregion
	
	#region Constructor
	
	public Level(ObstacleType[] o, Vector3[] p, Movement[] d, LevelMode m, bool uk, bool b, int n)
    {
        obstacles = o;
        position = p;
		delegates = d;
        useKeeper = uk;
		booster = b;
		level = n;
		levelMode = m;

		SetupParameters();
    }

	/// <summary>
	/// Without movement data, every delegate slot is null, so all obstacles take the still reward.
	/// </summary>
	public Level(ObstacleType[] o, Vector3[] p, LevelMode m, bool uk, bool b, int n)
    {
        obstacles = o;
        position = p;
        useKeeper = uk;
		booster = b;
		level = n;
		levelMode = m;

		delegates = new Movement[obstacles.Length];
		for(int i = 0; i < obstacles.Length; i++)
		{
			delegates[i] = null;
		}

		SetupParameters();
    }

	#endregion

	#region Functions

	public void SetupParameters()
	{

        // Both arrays are sized from obstacles, and position needs an entry at each moving
        // shield's index.
        reward = new int[obstacles.Length];
		
        scale = new Vector3[obstacles.Length];



        for (int i = 0; i < obstacles.Length; i++)
		{
			if (obstacles[i] == ObstacleType.BigShield)
			{
				scale[i] = BigShield;
				// A null delegates array is treated as no movement.
				if (delegates == null)
				{
					reward[i] = rBigSN;
				}
				else
				{
					if (delegates[i] == null)
					{
						reward[i] = rBigSN;
					}
					else
					{
						// A moving shield beyond x ±2.5 or above y 1.2 earns the higher reward.
						// For example, a moving small shield at x 3 gives 450, and at x 1 it gives
						// 375.
						if (position[i].x > 2.5f || position[i].x < - 2.5f || position[i].y > 1.2f)
						{
							reward[i] = rBigSM2;
						}
						else
						{
							reward[i] = rBigSM1;
						}
					}
				}
			}
			else if (obstacles[i] == ObstacleType.MediumShield)
			{
				scale[i] = MediumShield;
				if (delegates == null)
				{
					reward[i] = rMediumSN;
				}
				else
				{
					if (delegates[i] == null)
					{
						reward[i] = rMediumSN;
					}
					else
					{
						if (position[i].x > 2.5f || position[i].x < - 2.5f || position[i].y > 1.2f)
						{
							reward[i] = rMediumSM2;
						}
						else
						{
							reward[i] = rMediumSM1;
						}
					}
				}
			}
			else if (obstacles[i] == ObstacleType.SmallShield)
			{
				scale[i] = SmallShield;
				if (delegates == null)
				{
					reward[i] = rSmallSN;
				}
				else
				{
					if (delegates[i] == null)
					{
						reward[i] = rSmallSN;
					}
					else
					{
						if (position[i].x > 2.5f || position[i].x < - 2.5f || position[i].y > 1.2f)
						{
							reward[i] = rSmallSM2;
						}
						else
						{
							reward[i] = rSmallSM1;
						}
					}
				}
			}
			else if (obstacles[i] == ObstacleType.TinyShield)
			{
				scale[i] = TinyShield;
				if (delegates == null)
				{
					reward[i] = rTinySN;
				}
				else
				{
					if (delegates[i] == null)
					{
						reward[i] = rTinySN;
					}
					else
					{
						if (position[i].x > 2.5f || position[i].x < - 2.5f || position[i].y > 1.2f)
						{
							reward[i] = rTinySM2;
						}
						else
						{
							reward[i] = rTinySM1;
						}
					}
				}
			}
			else if (obstacles[i] == ObstacleType.Box)
			{
				scale[i] = boxSize;
				reward[i] = rBox;
			}
			else if (obstacles[i] == ObstacleType.Can)
			{
				scale[i] = NormalCan;
				// Cans ignore position, and any movement gives 1500.
				if (delegates == null || delegates[i] == null)
				{
					reward[i] = rCanN;
				}
				else
				{
					reward[i] = rCanM1;
				}
			}
		}

	}

	public void SetBias()
	{
		// Only time-only levels get medal thresholds, and other modes keep 0 for all three.
		if (levelMode == LevelMode.OnlyTimeMode)
		{
			// Reward
			float avg = 0f;
			float avgCount = 0f;
			for (int i = 0; i < obstacles.Length; i++)
			{
				if (obstacles[i] == ObstacleType.Box)
				{
					continue;
				}

				avgCount += 1;
				avg += Reward[i];
			}

			// This is the average over non-box obstacles, rounded to the nearest int.
			int rewardAvg = Mathf.RoundToInt(avg/avgCount);

			// Time
			float time = 30f;
			// The factor 1 minus (level*5+30)/100 shrinks the target as the level rises. Example:
			// level 2 with an average of 200 gives 200*30*0.6 = 3600, so copper is 2520, silver
			// 2880 and gold 3240.
			int timePrePunish = Mathf.CeilToInt(rewardAvg * time * (1 - ((level* 5 + 30)/100f)));

			copper = Mathf.CeilToInt(timePrePunish * 0.7f);
			silver = Mathf.CeilToInt(timePrePunish * 0.8f);
			gold = Mathf.CeilToInt(timePrePunish * 0.9f);
		}
	}

    #endregion

    #region Properties


	
    public int Copper
    {
        get
        {
            return copper;
        }


    }

    public int Silver
    {
        get
        {
            return silver;
        }
       

    }

    public int Gold
    {
        get
        {
            return gold;
        }
        

    }

    public Vector3[] Position
    {
        get
        {
            return position;
        }
        set
        {
            position = value;
        }

    }

    public Vector3[] Scale
    {
        get
        {
            return scale;
        }
        

    }

	
    public int[] Reward
    {
        get
        {
            return reward;
        }
    }
	
    public ObstacleType[] Obstacles
    {
        get
        {
            return obstacles;
        }
    }

    public bool UseKeeper
    {
        get
        {
            return useKeeper;
        }
    }



    /// <summary>
    /// Counts shields only, so boxes and cans are not included.
    /// </summary>
    public int Count
    {
        get
        {
            int count = 0;
            for (int i = 0; i < obstacles.Length; i++)
            {
				if (obstacles[i] == ObstacleType.BigShield || obstacles[i] == ObstacleType.MediumShield || obstacles[i] == ObstacleType.SmallShield || obstacles[i] == ObstacleType.TinyShield)
                {
                    count = count + 1;
                }

            }
            return count;
        }

    }
	
    public bool Booster
    {
        get
        {
            return booster;
        }
        
    }

    public int LevelNumber
    {
        get
        {
            return level;
        }

    }
    #endregion




}
