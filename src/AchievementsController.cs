/*
 * Holds the three static achievement groups, keeps their unlocked flags in PlayerPrefs and builds
 * the scrollable achievement list in the menu. ShowAchievements reloads saved state and clears old
 * rows. ShowAchievementsGroup then fills the bars transform with one row per achievement, which
 * AchievementRoller scrolls using ListCount. The static UnlockAchievement methods mark an
 * achievement, save every group at once and spawn a pop-up whose playback is queued through the
 * static isUnlocking flag. Saved state is positional, so the order of each group's array must stay
 * stable.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gets info about unlocking and loocking achievements in game
/// </summary>
public class AchievementsController : MonoBehaviour
{
	/// <summary>
	/// Achievement prefab displayed on state on the top of the screen
	/// </summary>
	public GameObject achievementPrefab;
	/// <summary>
	/// Materials used as icons
	/// </summary>
	public Material penaltyIcon,challengeIcon,otherIcon;

	public GameObject menuModel;
	public Transform bars;

	/// <summary>
	/// AchievementPrefab sets this while a notification is on screen; queued notifications wait
	/// until it is false again.
	/// </summary>
	public static bool isUnlocking = false;

	/// <summary>
	/// As backgrounds for achievements. ( unluocked locked)
	/// </summary>
	public Material[] backgrounds;
	/// <summary>
	/// Icons for achievement groups. (penalty, challenge, other)
	/// </summary>
	public GameObject[] icons;
	public GameObject[] backButtons;

	/// <summary>
	/// List of the achievement lines.
	/// </summary>
	List<GameObject> list = new List<GameObject>();

	/// <summary>
	/// Penalty achievements group
	/// </summary>
	public static Achievement[] penalty = new Achievement[]
	{
		new Achievement(TypeOfAchievement.Penalty , "Freshman" , "Finish tutorial" , "freshman" , 10) ,
		new Achievement(TypeOfAchievement.Penalty , "Work it out" , "Play a training" , "work_it_out" , 10) ,
		new Achievement(TypeOfAchievement.Penalty , "Did I win?" , "Win a single player penalty game" , "did_i_win" , 10) ,
		new Achievement(TypeOfAchievement.Penalty , "I'm number one!" , "Win championship" , "im_number_one" , 10) ,
		new Achievement(TypeOfAchievement.Penalty , "It's judge's fault!" , "Loose a single player penalty game" , "its_judges_fault" , 10) ,
		new Achievement(TypeOfAchievement.Penalty , "Piece of cake" , "Win a game without loosing any goal" , "piece_of_cake" , 10) ,
		new Achievement(TypeOfAchievement.Penalty , "Tie breaker!" , "Play extra rounds in tie" , "tie_breaker" , 10) ,
		new Achievement(TypeOfAchievement.Penalty , "Hope smasher" , "Win a tie" , "hope_smasher" , 10)
	};

	/// <summary>
	/// Challenge achievements group
	/// </summary>
	public static Achievement[] challenge = new Achievement[]
	{
		new Achievement(TypeOfAchievement.Challenge , "That was easy" , "Win single player challenge" , "that_was_easy" , 10) ,
		new Achievement(TypeOfAchievement.Challenge , "So many shields" , "Loose single player challenge" , "so_many_shields" , 10) ,
		new Achievement(TypeOfAchievement.Challenge , "Balls of fury" , "Complete limited balls mode" , "balls_of_fury" , 10) ,
		new Achievement(TypeOfAchievement.Challenge , "Hurry up!" , "Complete limited time mode" , "hurry_up" , 10) ,
		new Achievement(TypeOfAchievement.Challenge , "Great success!" , "Complete limited balls and time mode" , "great_success" , 10) ,
		new Achievement(TypeOfAchievement.Challenge , "This is only warmup" , "Earn 1000 points in limited time mode" , "this_is_only_warmup" , 10) ,
		new Achievement(TypeOfAchievement.Challenge , "I can do it better" , "Earn 2000 points in limited time mode" , "i_can_do_it_better" , 10) ,
		new Achievement(TypeOfAchievement.Challenge , "Impressive skill" , "Earn 5000 points in limited time mode" , "impressive_skill" , 10) ,
		new Achievement(TypeOfAchievement.Challenge , "Master level" , "Earn 10000 points in limited time mode" , "master_level" , 10) 
	};

	/// <summary>
	/// Other achievements group
	/// </summary>
	public static Achievement[] other = new Achievement[]
	{
		new Achievement(TypeOfAchievement.Other , "Suit up!" , "Unlock new uniform" , "suit_up" , 0) ,
		new Achievement(TypeOfAchievement.Other , "New is better" , "Unlock new stadium" , "new_is_better" , 0) ,
		new Achievement(TypeOfAchievement.Other , "I can win!" , "Play multiplayer penalty game" , "i_can_win" , 0) ,
		new Achievement(TypeOfAchievement.Other , "Try to catch me!" , "Play multiplayer time attack game" , "try_to_catch_me" , 0) 
	};
	#region Properties
	/// <summary>
	/// Number of rows currently built; AchievementRoller only scrolls with more than one row and
	/// derives its upper limit from this.
	/// </summary>
	public int ListCount
	{
		get
		{
			if(list != null)
				return list.Count;
			else
				return 0;
		}
	}
	#endregion

	#region Logic
	/// <summary>
	/// Returns the view to the group chooser: loads saved flags, shows the first back button and
	/// the group icons, spins the menu model and hides the emptied bars.
	/// </summary>
	public void ShowAchievements()
	{
		LoadAchievements();

		backButtons[0].SetActive(true);
		backButtons[1].SetActive(false);

		foreach(GameObject go in icons)
			go.SetActive(true);

		iTween.FadeTo(menuModel,iTween.Hash("alpha",1f,"time",0.5f, "easetype",iTween.EaseType.linear));
		iTween.RotateAdd(menuModel,iTween.Hash("amount",new Vector3(0.0f,360.0f,0.0f),"time",10.0f,"easetype",iTween.EaseType.linear , "looptype" , iTween.LoopType.loop));
		// -20 matches the lower limit AchievementRoller clamps to, so the list opens at its start.
		bars.localPosition = new Vector3(bars.localPosition.x , -20 , bars.localPosition.z);
		gameObject.SetActive(true);
		// Rows from the previous group, which HideAchievements only shrinks, are destroyed here so
		// the next group starts at index 0.
		if(list.Count > 0)
		{
			foreach(GameObject go in list)
				GameObject.Destroy(go);
		}
		list.Clear();
		bars.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds one row per achievement under bars, switching to the second back button and hiding
	/// the group icons.
	/// </summary>
	public void ShowAchievementsGroup(Achievement[] achievements , Material mat)
	{
		backButtons[0].SetActive(false);
		backButtons[1].SetActive(true);
		bars.gameObject.SetActive(true);

		foreach(GameObject go in icons)
			go.SetActive(false);

		foreach(Achievement ach in achievements)
		{
			GameObject row = Instantiate(achievementPrefab) as GameObject;
			AchievementPrefab ap = row.GetComponent<AchievementPrefab>();

			// The close button belongs to pop-up notifications, so list rows hide it.
			ap.closeButton.SetActive(false);
			ap.achievementName.text = ach.AchievementName;
			ap.description.text = ach.Description;
			ap.isUnlocked = ach.IsUnlocked;
			if(ach.IsUnlocked)
				ap.background.material = backgrounds[0];
			else
			{
				ap.background.material = backgrounds[1];
				// Locked rows use the second background and drop to half alpha at once.
				iTween.FadeTo(row , 0.5f , 0.0f);
			}

			row.transform.parent = bars;
			// Rows step down 20 units from y 50: indexes 0, 1 and 2 land at 50, 30 and 10, the
			// same spacing AchievementRoller clamps by.
			row.transform.localPosition = new Vector3(-45, 50-(20)*list.Count, 0);
			list.Add(row);
			// Each row grows from the prefab's scale to its list size over half a second.
			iTween.ScaleTo(row,iTween.Hash("scale",new Vector3(80.0f,25.0f,1),"time",0.5f, "easetype",iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Shows the icons again, fades out the menu model and resets its rotation, and shrinks the
	/// rows without destroying them.
	/// </summary>
	public void HideAchievements()
	{
		foreach(GameObject go in icons)
			go.SetActive(true);
		iTween.FadeTo(menuModel,iTween.Hash("alpha",0.0f,"time",0.1f, "easetype",iTween.EaseType.linear));
		menuModel.transform.localEulerAngles = new Vector3(0,180,0);

		if(list != null)
		{
			foreach(GameObject go in list)
				iTween.ScaleTo(go,iTween.Hash("scale",Vector3.zero,"time",0.1f, "easetype",iTween.EaseType.linear));
		}

		gameObject.SetActive(false);
	}
	#endregion

	#region Statics
	/// <summary>
	/// Saves the achievements.
	/// </summary>
	public static void SaveAchievements()
	{
		// Each group is stored as one flag per achievement followed by a colon, e.g. penalty with
		// only the first two unlocked gives "1:1:0:0:0:0:0:0:".
		string resultingString = string.Empty;
		foreach(Achievement ach in penalty)
		{
			if(ach.IsUnlocked)
				resultingString += "1:";
			else
				resultingString += "0:";
		}
		PlayerPrefs.SetString("PenaltyAchievements",resultingString);

		resultingString = string.Empty;
		foreach(Achievement ach in challenge)
		{
			if(ach.IsUnlocked)
				resultingString += "1:";
			else
				resultingString += "0:";
		}
		PlayerPrefs.SetString("ChallengeAchievements",resultingString);

		resultingString = string.Empty;
		foreach(Achievement ach in other)
		{
			if(ach.IsUnlocked)
				resultingString += "1:";
			else
				resultingString += "0:";
		}
		PlayerPrefs.SetString("OtherAchievements",resultingString);
	}
	
	/// <summary>
	/// Loads the achievements.
	/// </summary>
	public static void LoadAchievements()
	{
		// "-1" marks a key that was never saved; the group then keeps its current flags.
		string tempString = PlayerPrefs.GetString("PenaltyAchievements" , "-1");
		if(tempString != "-1")
		{
			// The trailing colon yields one extra empty entry (9 for the 8 penalty flags), which
			// the loop never reaches because it stops at the array length.
			string[] tempArray = tempString.Split(':');
			
			for(int i=0;i<penalty.Length;i++)
			{
				// A saved string shorter than the array ends this group's loop; its later
				// achievements keep their current state, and the next groups still load.
				if(i >= tempArray.Length)
					break;
				
				// Any entry other than "1" counts as locked.
				if(tempArray[i] == "1")
					penalty[i].IsUnlocked = true;
				else
					penalty[i].IsUnlocked = false;
			}
		}

		tempString = PlayerPrefs.GetString("ChallengeAchievements" , "-1");
		if(tempString != "-1")
		{
			string[] tempArray = tempString.Split(':');
			for(int i=0;i<challenge.Length;i++)
			{
				if(i >= tempArray.Length)
					break;
				
				if(tempArray[i] == "1")
					challenge[i].IsUnlocked = true;
				else
					challenge[i].IsUnlocked = false;
			}
		}

		tempString = PlayerPrefs.GetString("OtherAchievements" , "-1");
		if(tempString != "-1")
		{
			string[] tempArray = tempString.Split(':');
			for(int i=0;i<other.Length;i++)
			{
				// Returning here ends the method, which acts like break because this is the last
				// group.
				if(i >= tempArray.Length)
					return;
				
				if(tempArray[i] == "1")
					other[i].IsUnlocked = true;
				else
					other[i].IsUnlocked = false;
			}

		}
	}
	
	/// <summary>
	/// Unlocks the achievement.
	/// </summary>
	/// <param name="achievement">Achievement.</param>
	public static void UnlockAchievement(Achievement achievement)
	{
		// The pop-up comes from the Resources prefab rather than achievementPrefab, as this static
		// method has no instance fields.
		GameObject notificationPrefab = Resources.Load("Prefabs/Achievement") as GameObject;
		GameObject notification = Instantiate(notificationPrefab) as GameObject;
		notification.transform.parent = null;
		// Kept through a scene change until it has shown and destroyed itself, freeing isUnlocking.
		DontDestroyOnLoad(notification);
		// Starts at zero scale so ShowNotification grows it into view.
		notification.transform.localScale = Vector3.zero;

		AchievementPrefab ap = notification.GetComponent<AchievementPrefab>();

		ap.closeButton.SetActive(true);
		ap.achievementName.text = achievement.AchievementName;
		ap.description.text = achievement.Description;
		// The shared static entry is marked and all groups are saved before the pop-up starts.
		ap.isUnlocked = achievement.IsUnlocked = true;
		SaveAchievements();
		// Plays now, or waits while another notification holds isUnlocking.
		ap.StartInScene();
	}
	
	/// <summary>
	/// Unlocks the achievement.
	/// </summary>
	/// <returns><c>true</c>, if achievement was already unlocked, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	/// <param name="achievementName">Achievement name.</param>
	public static bool UnlockAchievement( TypeOfAchievement type , string achievementName)
	{
		// Matches by display name, not AchievementID, within the group chosen by type. E.g. the
		// first call with (Penalty, "Freshman") unlocks it and returns false; later calls return
		// true.
		switch(type)
		{
		case TypeOfAchievement.Penalty:
			foreach( Achievement ach in penalty)
			{
				if(ach.AchievementName == achievementName)
				{
					
					if(!ach.IsUnlocked)
					{
						UnlockAchievement(ach);
						return false;
					}
					return true;
				}
			}
			break;
		case TypeOfAchievement.Challenge:
			foreach( Achievement ach in challenge)
			{
				if(ach.AchievementName == achievementName)
				{
					if(!ach.IsUnlocked)
					{
						UnlockAchievement(ach);
						return false;
					}
					return true;
				}
			}
			break;
		case TypeOfAchievement.Other:
			foreach( Achievement ach in other)
			{
				if(ach.AchievementName == achievementName)
				{
					if(!ach.IsUnlocked)
					{
						UnlockAchievement(ach);
						return false;
					}
					return true;
				}
			}
			break;

		}
		// Also false when no achievement in the group has that name, so false doesn't prove an
		// unlock happened.
		return false;
	}
	#endregion

}

/// <summary>
/// Achievement object
/// </summary>
public class Achievement
{
	#region Fields
	/// <summary>
	/// The name of the achievement
	/// </summary>
	private string achievementName;
	/// <summary>
	/// Description of the achievement - user criterias to unlock
	/// </summary>
	private string description;
	/// <summary>
	/// id used to identify achievement
	/// </summary>
	private string achievementID;
	/// <summary>
	/// Type of the achievement - penalty , challenge, other
	/// </summary>
	private TypeOfAchievement typeOfAchievement;
	/// <summary>
	/// How gold user will obtain after finishing achievement
	/// </summary>
	private int award;
	/// <summary>
	/// Is achievement unlocked?
	/// </summary>
	private bool isUnlocked;
	#endregion

	/// <summary>
	/// Starts locked; LoadAchievements later applies the saved flag.
	/// </summary>
	public Achievement( TypeOfAchievement type , string achievementName , string description , string achievementID , int award)
	{
		this.typeOfAchievement = type;
		this.achievementName = achievementName;
		this.description = description;
		this.achievementID = achievementID;
		this.isUnlocked = false;
		this.award = award;
	}

	public Achievement( TypeOfAchievement type , string achievementName , string description , string achievementID , int award , bool isUnlocked)
	{
		this.typeOfAchievement = type;
		this.achievementName = achievementName;
		this.description = description;
		this.achievementID = achievementID;
		this.isUnlocked = isUnlocked;
		this.award = award;
	}

	#region Properties
	
	public TypeOfAchievement Type
	{
		get
		{
			return typeOfAchievement;
		}
	}

	public int Award
	{
		get
		{
			return award;
		}
	}

	public string Description
	{
		get
		{
			return description;
		}
	}

	public string AchievementID
	{
		get
		{
			return achievementID;
		}
	}

	/// <summary>
	/// The only mutable state; UnlockAchievement and LoadAchievements write it.
	/// </summary>
	public bool IsUnlocked
	{
		get
		{
			return isUnlocked;
		}
		set
		{
			isUnlocked = value;
		}
	}

	public string AchievementName
	{
		get
		{
			return achievementName;
		}
	}
	#endregion
}

/// <summary>
/// AchievementButton and UnlockAchievement map each value to the matching static group.
/// </summary>
public enum TypeOfAchievement
{
	Penalty,
	Challenge,
	Other
}
