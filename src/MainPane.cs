/*
 * Drives the main menu pane. Show dresses the model in the last played nation's uniform and spawns
 * the unlocked trophy as a decoration. It then moves the stripes and fades in the buttons and
 * model with staggered iTween delays, and reports ShowingFinished on a fixed 0.8 s timer. Hide
 * removes the trophy, closes the single-player submenu and runs the reverse tweens, with
 * HidingFinished after 1 s. The private action methods have no callers here; a Button can reach
 * them by name, since Invoke finds private methods.
 */
using UnityEngine;

public class MainPane : MMPane {
	
	public GameObject blueStripe;
	public GameObject blackStripe;
	public GameObject singleButton;
	public GameObject shopButton;
	public GameObject singleSubmenu;
	public GameObject mainModel;
	public GameObject cornerButtons;
	public Renderer uniformRenderer;
	
	/// <summary>
	/// The copy spawned in Show, kept so Hide can destroy it; it stays null when no trophy index is
	/// valid.
	/// </summary>
	private GameObject trophy;
	
	public GameObject[] trophies;
	
	public override void Show () {
		base.Show();
		
		uniformRenderer.material.mainTexture = Global.nations[Global.lastPlayedNationNum].GetUniformTexture();
		
		// unlockedTrophy indexes trophies, and values outside the array spawn nothing; for
		// example, -1 or trophies.Length both skip the block.
		if(Global.unlockedTrophy >= 0 && Global.unlockedTrophy < trophies.Length) {
			trophy = Instantiate(trophies[Global.unlockedTrophy]) as GameObject;
			trophy.transform.parent = transform;
			trophy.layer = LayerMask.NameToLayer("Default");
			// Iterating a Transform yields only direct children, so grandchildren keep their
			// original layer.
			foreach(Transform child in trophy.transform) child.gameObject.layer = LayerMask.NameToLayer("Default");
			trophy.transform.localPosition = new Vector3(-12.8f, 0, 180);
			trophy.transform.localScale = Vector3.one * 0.6f;
			if(trophy.GetComponent<Cup>() != null) {
				// Only the Cup's sign object is removed from the copy; the cup itself stays.
				Destroy(trophy.GetComponent<Cup>().sign);
			}
		}
		
		// The stripes start at once, the other elements fade in from 0.3 to 0.6 s. ShowingFinished
		// is a fixed timer, not tied to these tweens, so changing a time or delay here may require
		// changing the Invoke delay.
		iTween.MoveTo(blueStripe, iTween.Hash("y", 29.36976f, "time", 0.6f ));
		iTween.MoveTo(blackStripe, iTween.Hash("y", 15.51342f, "time", 0.6f));
		
		iTween.FadeTo(singleButton, iTween.Hash("alpha", 1f, "time", 0.3f, "delay", 0.35f ));
		iTween.FadeTo(shopButton, iTween.Hash("alpha", 1f, "time", 0.3f, "delay", 0.5f ));
		
		iTween.FadeTo(mainModel, iTween.Hash("alpha", 1f, "time", 0.5f, "delay", 0.3f ));
		iTween.FadeTo(cornerButtons, iTween.Hash("alpha", 1f, "delay", 0.6f, "time", 0.3f));
		Invoke("ShowingFinished", 0.8f);
	}
	public override void Hide () {
		base.Hide();
		
		// The trophy is destroyed at once, not faded, so it disappears before the other elements
		// animate out.
		if(trophy != null) Destroy(trophy);
		
		// Closing the submenu here means the next Show starts with it hidden.
		singleSubmenu.SetActive(false);
		
		iTween.MoveTo(blueStripe, iTween.Hash("y", -66.84587f, "time", 0.5f, "delay", 0.5f ));
		iTween.MoveTo(blackStripe, iTween.Hash("y", 186.4109f, "time", 0.5f, "delay", 0.5f ));
		
		iTween.FadeTo(singleButton, iTween.Hash("alpha", 0f, "time", 0.2f, "delay", 0.25f ));
		iTween.FadeTo(shopButton, iTween.Hash("alpha", 0f, "time", 0.2f, "delay", 0.1f ));
		
		iTween.FadeTo(mainModel, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0.3f ));
		iTween.FadeTo(cornerButtons, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0.3f));
		Invoke("HidingFinished", 1f);
	}
	
	private void SingleAction() {
		// A second tap on the single button closes the submenu it opened.
		singleSubmenu.SetActive(!singleSubmenu.activeSelf);
	}
	
	private void BackFromSingleAction() {
		singleSubmenu.SetActive(false);
	}
	
	private void ChampAction() {
		control.ChampAction();
	}
	
	private void TrophyAction() {
		control.TrophyAction();
	}
	
	private void TrainingAction() {
		control.TrainingAction();
	}
	
	private void ChallengeAction() {
		control.ChallengeAction();
	}
	
	private void ShopAction() {
		control.windowManager.ShowShop();
	}
	
	public override void CancelAction() {
		// Cancel does nothing until isReadyForAction holds, so the quit prompt cannot open in the
		// middle of the show animation.
		if(isReadyForAction) control.windowManager.ShowQuitPrompt();
	}
}
