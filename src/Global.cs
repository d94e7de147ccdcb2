/*
 * Holds the game's static progress and settings, persisting parts of them to PlayerPrefs. Init
 * runs its body once, starting options, unlockables and the ad manager. Load then reads the ad
 * flag and achievements, after which version, currency, last nation, unlocked challenge and trophy
 * are read. Assigning Currency saves immediately and then raises CurrencyChangedEvent, which
 * CurrencyLabel listens to.
 */
using UnityEngine;

public class Global
{
	public static Nationality[] nations = Nations.GetNations();
	public static ChampionshipInfo championship;
	public static MatchInfo matchInfo;
	public static bool initialized = false;
	public static bool noAds = false;
	public static int unlockedChallenge = 0;
	public static readonly int challengesInMode = 11;
	public static bool entry = true;
	public static int unlockedTrophy = 0;
	
	public static bool adShownThisTime = false;
	
	public delegate void CurrencyChanged();
	public static event CurrencyChanged CurrencyChangedEvent;
	
	public static ChampionshipInfo NewChampionship(int nation)
	{
		championship = ChampionshipInfo.CreateNew(nation);
		return championship;
	}
	
	public static ChampionshipInfo LoadChampionship()
	{
		championship = ChampionshipInfo.CreateAndLoad();
		return championship;
	}
	
	private static int pLastPlayedNationNum;	
	/// <summary>
	/// Writes to PlayerPrefs only when the value differs, so assigning the same nation again
	/// triggers no save.
	/// </summary>
	public static int lastPlayedNationNum
	{
		set
		{
			if(pLastPlayedNationNum != value)
			{
				pLastPlayedNationNum = value;
				PlayerPrefs.SetInt("LastPlayedNation", pLastPlayedNationNum);
				PlayerPrefs.Save();			
			}
		} 
		get
		{
			return pLastPlayedNationNum;
		}
	}
	
	public static int version;
	private static int currency;
	public static int Currency
	{
		set
		{
			// The field is set before Save so the stored string carries the new amount, and
			// listeners run only after it is persisted.
			currency = value;
			Save();
			if(CurrencyChangedEvent != null) CurrencyChangedEvent();
		}
		get
		{
			return currency;
		}
	}
	
	public static void Init()
	{
		if(!initialized)
		{
			Options.Init();
			Unlockables.Init();
			MIVEFEN.MoPubLib.AdManagerBase<MIVEFEN.MoPub.Implementation.AdManager200>.Instance.Init();
			Load();
			// "Data" packs version and currency as "version.currency", so the default "1.0" yields
			// version 1 and currency 0.
			string[] info = PlayerPrefs.GetString("Data", "1.0").Split('.');
			version = int.Parse(info[0]);
			currency = int.Parse(info[1]);
			pLastPlayedNationNum = PlayerPrefs.GetInt("LastPlayedNation", 0);
			unlockedChallenge = PlayerPrefs.GetInt("unlockedChallenge", 0);
			// The trophy defaults to -1, unlike the challenge's 0, and Save does not write
			// UnlockedTrophy.
			unlockedTrophy = PlayerPrefs.GetInt("UnlockedTrophy", -1);
			initialized = true;
		}
	}
	
	public static void Save()
	{
		// Builds, for example, "1.250" for version 1 and 250 coins, the same format Init splits
		// apart.
		string data = version+".";
		data += currency;
		PlayerPrefs.SetString("Data", data);
		PlayerPrefs.SetInt("unlockedChallenge", unlockedChallenge);
		PlayerPrefs.Save();
	}
	
	public static void Load()
	{
		noAds = (PlayerPrefs.GetInt("MoPubAdsDisabled", 0) == 1);
		AchievementsController.LoadAchievements();
	}
}
