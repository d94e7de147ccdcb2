using UnityEngine;

/// <summary>
/// The goal popup before each attempt: the mode and level, and what each trophy needs. Its start
/// button closes it, which starts the attempt, and puts the ball on the spot ready for a swipe.
/// </summary>
public class SPChallengePopup : MonoBehaviour
{
	public GameControllerChallenge control;

	public TextMesh title;
	public TextMesh copperGoal, silverGoal, goldGoal;

	/// <summary>
	/// The copper, silver and gold badges, shown beside the score goals of time mode.
	/// </summary>
	public GameObject badges;

	public void SetTitle(string mode, int levelNumber)
	{
		title.text = mode + " - level " + levelNumber.ToString();
	}

	public void ShowBadges()
	{
		badges.SetActive(true);
	}

	public void HideBadges()
	{
		badges.SetActive(false);
	}

	/// <summary>
	/// Time mode: the score each trophy needs.
	/// </summary>
	public void SetBias(int copper, int silver, int gold)
	{
		copperGoal.text = "Copper: " + copper.ToString() + " points";
		silverGoal.text = "Silver: " + silver.ToString() + " points";
		goldGoal.text = "Gold: " + gold.ToString() + " points";
	}

	/// <summary>
	/// Balls mode: the range of balls left for copper, silver and gold.
	/// </summary>
	public void SetBias(int copperMin, int copperMax, int silverMin, int silverMax, int goldMin, int goldMax)
	{
		copperGoal.text = string.Format("Copper: {0}-{1} balls left", copperMin, copperMax);
		silverGoal.text = string.Format("Silver: {0}-{1} balls left", silverMin, silverMax);
		goldGoal.text = string.Format("Gold: {0}-{1} balls left", goldMin, goldMax);
	}

	public void StartAction()
	{
		control.ui.HidePopup();
		control.Reset();
	}
}
