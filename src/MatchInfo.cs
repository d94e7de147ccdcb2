/// <summary>
/// One match: its mode, the two teams, the stadium and the running score of the shootout.
/// </summary>
public class MatchInfo
{
	public enum GameMode
	{
		PenaltySP,
		ChallengeSP,
		Training,
		Tutorial
	}

	public GameMode gameMode;
	public Nationality player;
	public Nationality opponent;

	public int round;
	public int playerGoals;
	public int opponentGoals;
	public int playerSaves;
	public int opponentSaves;
	public int playerMisses;
	public int opponentMisses;

	public bool isTraining;
	public bool isChampionship;
	public int challengeNum;
	public int stadiumNum;

	public MatchInfo(GameMode gameMode, Nationality player, Nationality opponent, int stadiumNum)
	{
		this.gameMode = gameMode;
		this.player = player;
		this.opponent = opponent;
		this.stadiumNum = stadiumNum;
		isTraining = gameMode == GameMode.Training;
	}

	public bool IsTraining()
	{
		return isTraining;
	}

	/// <summary>
	/// Back to round 0 with no kicks taken.
	/// </summary>
	public void Reset()
	{
		round = 0;
		playerGoals = opponentGoals = 0;
		playerSaves = opponentSaves = 0;
		playerMisses = opponentMisses = 0;
	}

	public bool CheckForDraw()
	{
		return playerGoals == opponentGoals;
	}

	public bool HasPlayerWon()
	{
		return playerGoals > opponentGoals;
	}

	/// <summary>
	/// A penalty match of the last played team against the next one, for a stadium scene played
	/// on its own.
	/// </summary>
	public static MatchInfo DebugMatch()
	{
		Global.Init();
		int playerNationNum = Global.lastPlayedNationNum;
		return new MatchInfo(GameMode.PenaltySP, Global.nations[playerNationNum], Global.nations[(playerNationNum + 1) % Global.nations.Length], 0);
	}

	/// <summary>
	/// The first-launch tutorial in the first stadium, made the current match.
	/// </summary>
	public static void NewTutorial()
	{
		Global.matchInfo = new MatchInfo(GameMode.Tutorial, Global.nations[0], Global.nations[1], 0);
	}
}
