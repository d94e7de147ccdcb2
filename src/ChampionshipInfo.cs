using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's championship: a group of four in which every team meets the others once, whose top
/// two go through to a semi-final and a final. It is kept in PlayerPrefs until it ends.
/// </summary>
public class ChampionshipInfo
{
	private const string saveKey = "Championship";

	/// <summary>
	/// Phases 0 to 2 are the group rounds, then come the semi-final and the final.
	/// </summary>
	public const int groupRounds = 3;
	public const int semiFinalPhase = 3;
	public const int finalPhase = 4;

	/// <summary>
	/// The group in draw order, the player first; team r is the player's opponent in group round r.
	/// </summary>
	public ChampGroupTeam[] group;

	/// <summary>
	/// Nation numbers still in the knockout rounds, in pairs, the player's pair first.
	/// </summary>
	public int[] knockoutTeams = new int[0];

	public int phase;
	public int stadiumNum;
	public bool isOut;
	public bool isWon;

	/// <summary>
	/// Draws the player's group: the player and three other teams at random.
	/// </summary>
	public static ChampionshipInfo CreateNew(int nation)
	{
		ChampionshipInfo championship = new ChampionshipInfo();
		List<int> candidates = new List<int>();
		for (int i = 0; i < Global.nations.Length; i++)
		{
			if (i != nation) candidates.Add(i);
		}

		championship.group = new ChampGroupTeam[4];
		championship.group[0] = new ChampGroupTeam(Global.nations[nation], true);
		for (int i = 1; i < championship.group.Length; i++)
		{
			championship.group[i] = new ChampGroupTeam(Global.nations[DrawFrom(candidates)], false);
		}

		championship.Save();
		return championship;
	}

	/// <summary>
	/// The saved championship, or null when none is saved.
	/// </summary>
	public static ChampionshipInfo CreateAndLoad()
	{
		if (!PlayerPrefs.HasKey(saveKey)) return null;

		// phase;stadium;out;won;group teams split by '|', each "nation,played,wins,losses,pointDiff";
		// knockout nations split by ','.
		string[] parts = PlayerPrefs.GetString(saveKey).Split(';');
		ChampionshipInfo championship = new ChampionshipInfo();
		championship.phase = int.Parse(parts[0]);
		championship.stadiumNum = int.Parse(parts[1]);
		championship.isOut = parts[2] == "1";
		championship.isWon = parts[3] == "1";

		string[] teams = parts[4].Split('|');
		championship.group = new ChampGroupTeam[teams.Length];
		for (int i = 0; i < teams.Length; i++)
		{
			string[] values = teams[i].Split(',');
			ChampGroupTeam team = new ChampGroupTeam(Global.nations[int.Parse(values[0])], i == 0);
			team.played = int.Parse(values[1]);
			team.wins = int.Parse(values[2]);
			team.losses = int.Parse(values[3]);
			team.pointDiff = int.Parse(values[4]);
			championship.group[i] = team;
		}

		if (parts[5].Length > 0)
		{
			string[] knockout = parts[5].Split(',');
			championship.knockoutTeams = new int[knockout.Length];
			for (int i = 0; i < knockout.Length; i++)
			{
				championship.knockoutTeams[i] = int.Parse(knockout[i]);
			}
		}
		return championship;
	}

	public void Save()
	{
		string data = phase + ";" + stadiumNum + ";" + isOut.ToBit() + ";" + isWon.ToBit() + ";";
		for (int i = 0; i < group.Length; i++)
		{
			ChampGroupTeam team = group[i];
			if (i > 0) data += "|";
			data += NationNum(team.nation) + "," + team.played + "," + team.wins + "," + team.losses + "," + team.pointDiff;
		}
		data += ";";
		for (int i = 0; i < knockoutTeams.Length; i++)
		{
			if (i > 0) data += ",";
			data += knockoutTeams[i];
		}
		PlayerPrefs.SetString(saveKey, data);
		PlayerPrefs.Save();
	}

	public Nationality GetPlayer()
	{
		return group[0].nation;
	}

	/// <summary>
	/// The player's opponent in the next match.
	/// </summary>
	public Nationality GetOpponent()
	{
		if (IsGroupStage()) return group[phase + 1].nation;
		return Global.nations[knockoutTeams[1]];
	}

	public bool IsGroupStage()
	{
		return phase < groupRounds;
	}

	public bool IsOver()
	{
		return isOut || isWon;
	}

	/// <summary>
	/// "Group round 1" to "Group round 3", then "Semi-final" and "Final". Once the championship is
	/// over, the phase of its last match.
	/// </summary>
	public string GetPhaseName()
	{
		if (IsGroupStage()) return "Group round " + (phase + 1);
		if (phase == semiFinalPhase) return "Semi-final";
		return "Final";
	}

	/// <summary>
	/// The group table: most wins first, then the best point difference; level teams keep their draw
	/// order.
	/// </summary>
	public ChampGroupTeam[] GetRankedGroup()
	{
		ChampGroupTeam[] ranked = (ChampGroupTeam[])group.Clone();
		for (int i = 1; i < ranked.Length; i++)
		{
			ChampGroupTeam team = ranked[i];
			int j = i - 1;
			while (j >= 0 && RanksAbove(team, ranked[j]))
			{
				ranked[j + 1] = ranked[j];
				j--;
			}
			ranked[j + 1] = team;
		}
		return ranked;
	}

	/// <summary>
	/// The teams still in the knockout rounds, in pairs, the player's pair first.
	/// </summary>
	public Nationality[] GetTeamsLeft()
	{
		Nationality[] teams = new Nationality[knockoutTeams.Length];
		for (int i = 0; i < teams.Length; i++)
		{
			teams[i] = Global.nations[knockoutTeams[i]];
		}
		return teams;
	}

	/// <summary>
	/// Records the player's match, plays the other match of the phase and moves on, then saves (or
	/// removes the saved one once the championship is over). True only when the final was played.
	/// </summary>
	public bool AdvancePhase(int playerGoals, int opponentGoals)
	{
		if (IsOver()) return false;

		bool finalPlayed = phase == finalPhase;
		bool playerWon = playerGoals > opponentGoals;
		int goalsA, goalsB;

		if (IsGroupStage())
		{
			RecordMatch(group[0], group[phase + 1], playerGoals, opponentGoals);

			// The two teams the player does not meet this round play each other.
			int teamA = -1, teamB = -1;
			for (int i = 1; i < group.Length; i++)
			{
				if (i == phase + 1) continue;
				if (teamA == -1) teamA = i;
				else teamB = i;
			}
			DrawScore(out goalsA, out goalsB);
			RecordMatch(group[teamA], group[teamB], goalsA, goalsB);

			if (phase == groupRounds - 1)
			{
				ChampGroupTeam[] ranked = GetRankedGroup();
				if (ranked[0].isPlayer || ranked[1].isPlayer)
				{
					DrawKnockout(ranked[0].isPlayer ? ranked[1] : ranked[0]);
					phase++;
				}
				else
				{
					isOut = true;
				}
			}
			else
			{
				phase++;
			}
		}
		else if (!playerWon)
		{
			isOut = true;
		}
		else if (phase == semiFinalPhase)
		{
			// The other semi-final decides the player's opponent in the final.
			DrawScore(out goalsA, out goalsB);
			int finalist = goalsA > goalsB ? knockoutTeams[2] : knockoutTeams[3];
			knockoutTeams = new int[] { knockoutTeams[0], finalist };
			phase++;
		}
		else
		{
			isWon = true;
			knockoutTeams = new int[] { knockoutTeams[0] };
			Global.unlockedTrophy++;
			PlayerPrefs.SetInt("UnlockedTrophy", Global.unlockedTrophy);
		}

		if (IsOver())
		{
			PlayerPrefs.DeleteKey(saveKey);
			PlayerPrefs.Save();
		}
		else
		{
			Save();
		}
		return finalPlayed;
	}

	/// <summary>
	/// The semi-finals: the player against a team from outside the group, and the group's other
	/// qualifier against another one.
	/// </summary>
	private void DrawKnockout(ChampGroupTeam otherQualifier)
	{
		List<int> candidates = new List<int>();
		for (int i = 0; i < Global.nations.Length; i++)
		{
			candidates.Add(i);
		}
		foreach (ChampGroupTeam team in group)
		{
			candidates.Remove(NationNum(team.nation));
		}

		int playerOpponent = DrawFrom(candidates);
		int otherOpponent = DrawFrom(candidates);
		knockoutTeams = new int[] { NationNum(group[0].nation), playerOpponent, NationNum(otherQualifier.nation), otherOpponent };
	}

	private static void RecordMatch(ChampGroupTeam teamA, ChampGroupTeam teamB, int goalsA, int goalsB)
	{
		teamA.played++;
		teamB.played++;
		if (goalsA > goalsB)
		{
			teamA.wins++;
			teamB.losses++;
		}
		else
		{
			teamB.wins++;
			teamA.losses++;
		}
		teamA.pointDiff += goalsA - goalsB;
		teamB.pointDiff += goalsB - goalsA;
	}

	/// <summary>
	/// A match the player does not play: up to five goals a side, and a level score goes to one
	/// side at random, as a shootout never ends in a draw.
	/// </summary>
	private static void DrawScore(out int goalsA, out int goalsB)
	{
		goalsA = Random.Range(0, 6);
		goalsB = Random.Range(0, 6);
		if (goalsA == goalsB)
		{
			if (Random.value < 0.5f) goalsA++;
			else goalsB++;
		}
	}

	private static bool RanksAbove(ChampGroupTeam team, ChampGroupTeam other)
	{
		if (team.wins != other.wins) return team.wins > other.wins;
		return team.pointDiff > other.pointDiff;
	}

	private static int DrawFrom(List<int> candidates)
	{
		int index = Random.Range(0, candidates.Count);
		int nation = candidates[index];
		candidates.RemoveAt(index);
		return nation;
	}

	private static int NationNum(Nationality nation)
	{
		return System.Array.IndexOf(Global.nations, nation);
	}
}
