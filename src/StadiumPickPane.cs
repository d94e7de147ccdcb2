/*
 * Runs the stadium picking pane. Init restores an earlier selection, so selectedStadium must index
 * both stadiums and previewMats consistently. Show takes a multiplayer flag that also controls the
 * poweredBy fade. It hides every preview material and animates the balls and frames in. A first
 * tap on a ball selects it and swaps the preview, and a second tap calls NextAction. Hide reverses
 * the animation, using the stored flag.
 */
using UnityEngine;

public class StadiumPickPane : MMPane {
		
	public StadiumPickBall[] stadiums;
	private StadiumPickBall currentlySelectedStadium;
	
	public GameObject backSS;
	public GameObject nextSS;
	public GameObject stadiumLabel;
	public GameObject stadiumBGFrame;
	public GameObject barsSS;
	public GameObject whiteFrameSS;
	public GameObject previewPane;
	public Material[] previewMats;
	public GameObject poweredBy;
	
	private bool isMP;
	
	/// <summary>
	/// The loops below use this count rather than stadiums.Length, so stadiums needs at least 4
	/// entries.
	/// </summary>
	private int stadiumCount = 4;
	
	public override void Init() {
		base.Init();
		
		if(control.selectedStadium != -1) {
			previewPane.renderer.material = previewMats[control.selectedStadium];
			currentlySelectedStadium = stadiums[control.selectedStadium];
			currentlySelectedStadium.ToggleSelected(true);
		}
	}
	
	public void Show (string nextAction, string previousAction, string cancelAction, bool multi) {
		base.Show(nextAction, previousAction, cancelAction);
		
		// Kept so that Hide fades poweredBy out only when Show faded it in.
		isMP = multi;
		
		if(isMP) {			
			iTween.FadeTo(poweredBy, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.6f ));
		}
		
		// Zeroes every preview material so that no preview is visible until the fade at 0.7 s.
		foreach(Material mat in previewMats) {
			mat.SetAlpha(0f);
		}
		
		iTween.ScaleTo(whiteFrameSS, iTween.Hash("scale", new Vector3(48f, 48f, 4f), "time", 0.7f, "delay", 0.2f, "easetype", "easeOutCirc"));
		
		for(int i=0; i < stadiumCount; i++) {
			stadiums[i].Depaint();
			iTween.ScaleTo(stadiums[i].gameObject, iTween.Hash("scale", new Vector3(6.83549f, 6.83549f, 6.83549f), "time", 1f, "delay", 0.1f*i, "easetype", "easeOutBack"));
			// Lock state is refreshed by name 1.5 s later, after the balls have scaled in; until
			// then Depaint keeps the padlocks hidden.
			stadiums[i].Invoke("RefreshLockStatus", 1.5f);
		}
		
		
		iTween.FadeTo(barsSS, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.6f ));
		iTween.ScaleTo(barsSS, iTween.Hash("scale", new Vector3(45.8531f, 103.1437f, 0.03922422f ), "time", 0.8f, "delay", 0.7f, "easetype", "easeOutBack" ));
		iTween.ScaleTo(stadiumBGFrame, iTween.Hash("scale", new Vector3(39.37669f, 65.58862f, 0.03922422f ), "time", 0.8f, "delay", 0.7f, "easetype", "easeOutBack" ));
		iTween.MoveTo(stadiumLabel, iTween.Hash("position", new Vector3(17.5131f, 55.57212f, 358.0037f ), "delay", 0.5f, "time", 0.8f, "easetype", "easeOutBack"));
		iTween.FadeTo(stadiumLabel, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f ));
		iTween.FadeTo(backSS, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f ));
		iTween.FadeTo(nextSS, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f ));
		
		previewPane.renderer.material.SetAlpha(0f);
		
		iTween.FadeTo(previewPane, iTween.Hash("alpha", 1, "time", 0.2f, "delay", 0.7f ));
		
		Invoke("ShowingFinished", 1.3f);
	}
	
	public override void Hide () {
		base.Hide();
		
		if(isMP) {
			iTween.FadeTo(poweredBy, iTween.Hash("alpha", 0, "time", 0.5f, "delay", 0.3f ));
		}
		
		iTween.FadeTo(backSS, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.FadeTo(nextSS, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.MoveTo(stadiumLabel, iTween.Hash("position", new Vector3(-63.52722f, 55.57212f, 358.0037f), "time", 0.8f, "easetype", "easeOutBack"));
		iTween.FadeTo(stadiumLabel, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.ScaleTo(stadiumBGFrame, iTween.Hash("scale", new Vector3(39.37669f, 0, 0.03922422f ), "time", 0.8f, "delay", 0.5f, "easetype", "easeOutBack" ));
		iTween.FadeTo(barsSS, iTween.Hash("alpha", 0, "time", 0.3f, "delay", 0.5f ));
		iTween.ScaleTo(barsSS, iTween.Hash("scale", new Vector3(45.8531f, 0, 0.03922422f), "time", 0.8f, "delay", 0.6f, "easetype", "easeOutBack" ));
		
		int count = 0;
		for(int i = stadiumCount-1; i >= 0; i--) {
			// The balls shrink from last to first, 0.05 s apart: stadium 3 starts at 0.5 s and
			// stadium 0 at 0.65 s.
			iTween.ScaleTo(stadiums[i].gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.5f, "delay", 0.5f + 0.05f*count, "easetype", "easeInBack"));
			count++;
			stadiums[i].Depaint();
		}
		
		iTween.ScaleTo(whiteFrameSS, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.7f, "delay", 1.5f, "easetype", "easeOutCirc"));
		
		iTween.FadeTo(previewPane, iTween.Hash("alpha", 0, "time", 0.2f, "delay", 0.5f ));
		
		// Fixed timer, independent of the tween lengths above; keep it in step when changing them.
		Invoke("HidingFinished", 2f);
	}
	
	public void StadiumPicked(StadiumPickBall stadiumPick) {
		// Comparing with the current ball lets the second tap on the same ball advance instead of
		// reselecting it.
		if(stadiumPick != currentlySelectedStadium) {
			control.selectedStadium = stadiumPick.stadiumNum;
			previewPane.renderer.material = previewMats[stadiumPick.stadiumNum];
			// Show faded every preview material to alpha 0, so the newly assigned preview is
			// forced fully visible here.
			previewPane.renderer.material.SetAlpha(1f);
			// Deselecting the previous ball keeps only one ball spinning.
			if(currentlySelectedStadium != null) currentlySelectedStadium.ToggleSelected(false);
			currentlySelectedStadium = stadiumPick;
			currentlySelectedStadium.ToggleSelected(true);
		} else {
			NextAction();
		}
	}
	
	
	
	public override void CancelAction() {
		// Cancel is ignored before the pane is ready or when Show received no cancelAction.
		if(isReadyForAction && cancelAction != null) control.Invoke(cancelAction, 0);
	}
}
