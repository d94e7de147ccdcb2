using UnityEngine;

/// <summary>
/// Which stadiums and teams are open. The first stadium and the first eight teams are always open;
/// the others are bought with coins in the unlock window.
/// </summary>
public static class Unlockables
{
	public static bool[] stadiums;
	public static bool[] teams;

	public delegate void ItemUnlocked();
	public static event ItemUnlocked ItemUnlockedEvent;

	private const int stadiumCount = 4;
	private const int freeTeams = 8;

	/// <summary>
	/// The prices UnlockWindow shows.
	/// </summary>
	private const int teamPrice = 200;
	private const int stadiumPrice = 1000;

	/// <summary>
	/// Reads the open items from PlayerPrefs, saved as one '1' or '0' per item in order.
	/// </summary>
	public static void Init()
	{
		stadiums = Load("UnlockedStadiums", stadiumCount, 1);
		teams = Load("UnlockedTeams", Global.nations.Length, freeTeams);
	}

	public static void UnlockTeam(int teamNum)
	{
		if (!teams[teamNum] && Global.Currency >= teamPrice)
		{
			Global.Currency -= teamPrice;
			teams[teamNum] = true;
			Save();
			if (ItemUnlockedEvent != null) ItemUnlockedEvent();
		}
	}

	public static void UnlockStadium(int stadiumNum)
	{
		if (!stadiums[stadiumNum] && Global.Currency >= stadiumPrice)
		{
			Global.Currency -= stadiumPrice;
			stadiums[stadiumNum] = true;
			Save();
			if (ItemUnlockedEvent != null) ItemUnlockedEvent();
		}
	}

	private static bool[] Load(string key, int count, int openFromStart)
	{
		string saved = PlayerPrefs.GetString(key, string.Empty);
		bool[] items = new bool[count];
		for (int i = 0; i < count; i++)
		{
			items[i] = i < openFromStart || (i < saved.Length && saved[i] == '1');
		}
		return items;
	}

	private static void Save()
	{
		PlayerPrefs.SetString("UnlockedStadiums", Serialize(stadiums));
		PlayerPrefs.SetString("UnlockedTeams", Serialize(teams));
		PlayerPrefs.Save();
	}

	private static string Serialize(bool[] items)
	{
		string data = string.Empty;
		foreach (bool item in items)
		{
			data += item.ToBit();
		}
		return data;
	}
}
