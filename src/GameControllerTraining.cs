/*
 * Practice on the penalty controller: each finished turn resets the actors and restarts in the
 * same role, so rounds never advance; roles change only through SwapRolesAndRestart.
 */
using UnityEngine;

public class GameControllerTraining : GameControllerPenalty
{
	void Start () {
        AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty, "Work it out");
        StartMatch();
	}

    protected override void FinishTurn()
    {
        Reset();
        StartTurn();
    }

    public override void SwapRolesAndRestart()
    {
        SwapRoles();
        CancelInvoke("LaunchRandomBall");
        CancelInvoke("FinishTurnWithSlider");
        FinishTurn();
    }
}
