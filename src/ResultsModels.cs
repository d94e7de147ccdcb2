/*
 * Shows the end-of-match figure and sets its Won and Lost animator flags to opposite values. It
 * also toggles two notices so that at most one is visible.
 */
using UnityEngine;

public class ResultsModels : MonoBehaviour
{
	public Animator player;
	public GameObject restartNotice;
	public GameObject opponentLeftNotice;

	public void Enable(bool won) {
		gameObject.SetActive(true);
		player.SetBool("Won", won);
		player.SetBool("Lost", !won);
	}

	public void Disable () { 

		gameObject.SetActive(false);

		// Hiding the notices here means the next Enable starts with neither shown.
		restartNotice.SetActive(false);
		opponentLeftNotice.SetActive(false);
	}
	public void ShowRestartNotice() {
		restartNotice.SetActive(true);
		opponentLeftNotice.SetActive(false);
	}
	public void ShowOpponentLeftNotice() {
		restartNotice.SetActive(false);
		opponentLeftNotice.SetActive(true);
	}

}
