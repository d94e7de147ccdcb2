/*
 * On touch, opens one achievement group in the controller with its icon: Penalty and Challenge map
 * to their own groups, any other type to the Other group.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour
{
	public AchievementsController control;
	public TypeOfAchievement type;

	void OnTouchDown()
	{
		if( type == TypeOfAchievement.Penalty )
			control.ShowAchievementsGroup( AchievementsController.penalty, control.penaltyIcon );
		else if( type == TypeOfAchievement.Challenge )
			control.ShowAchievementsGroup( AchievementsController.challenge, control.challengeIcon );
		else
			control.ShowAchievementsGroup( AchievementsController.other, control.otherIcon );
	}
}
