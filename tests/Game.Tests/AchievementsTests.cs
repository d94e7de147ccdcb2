/*
 * Tests one challenge achievement: a first UnlockAchievement call returns false and a repeat
 * returns true, its popup shows the name at x scale 80, and after a save, restart and Global.Init,
 * challenge entry 3 is unlocked and entry 2 is not.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AchievementsTests
	{
		[Fact]
		public void UnlockedAchievementIsShownSavedAndLoadedOnTheNextLaunch()
		{
			string prefs = TestGame.Start("Menu");
			Assert.False(AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Hurry up!"));
			Assert.True(AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Hurry up!"));
			Engine.Run(1);
			AchievementPrefab shown = TestGame.Find<AchievementPrefab>();
			Assert.Equal("Hurry up!", shown.achievementName.text);
			Assert.Equal(80f, shown.transform.localScale.x, 2);
			PlayerPrefs.Save();

			TestGame.Restart(prefs, "Menu");
			Global.Init();
			Assert.True(AchievementsController.challenge[3].IsUnlocked);
			Assert.False(AchievementsController.challenge[2].IsUnlocked);
		}
	}
}
