/*
 * Runs the nation picking pane. Init caches the pickers from nationPages and the model's material,
 * and it must run before Show or DisplayNation, which both use modelMat. Show resets the pages and
 * clears the selected nation to -1. It preselects the last played nation and animates everything
 * in, with page changes locked until the next button's tween completes. A first tap on a nation
 * selects and displays it, and a second tap on the same nation calls NextAction. Hide shrinks the
 * pickers in reverse order and reports HidingFinished after 1.8 s.
 */
using UnityEngine;

public class NationPickPane : MMPane {
	/// <summary>
	/// The same array that nationPages holds; it is assigned in Init.
	/// </summary>
	private NationPicker[] nationPicks;
	
	public bool isMP;
	
	public GameObject whiteFrame;
	public GameObject barUp;
	public GameObject wholeFrameBG;
	public GameObject barDown;
	public GameObject backCS;
	public GameObject nextButton;
	public GameObject chooseCountryLabel;
	public GameObject pageIndicators;
	public GameObject model;
	public Renderer uniformRenderer;
	/// <summary>
	/// Renderer.material gives this renderer its own material instance, and caching it once makes
	/// every texture swap hit that instance.
	/// </summary>
	private Material modelMat;
	
	public NationPickPages nationPages;
	
	public GameObject pickingPagesArrowGroup;
	
	public TextMesh nationName;
	
	public NationPickUniformVariantPicker uniformVariantPicker;
	private Nationality.Variant currentlySelectedUniformVariant;
	
	public override void Init() {
		base.Init();
		
		nationPicks = nationPages.nationPicks;
		
		modelMat = uniformRenderer.material;
	}
	
	public override void Show (string nextAction, string previousAction, string cancelAction) {
		base.Show(nextAction, previousAction, cancelAction);
		
		nationPages.ResetCurrentPage();
		nationPages.TogglePaneChange(true);
		
		// -1 means nothing is selected. Without this reset, preselecting a last played nation that
		// is still the selected one would send NationPicked into NextAction and skip the pane.
		control.selectedNation = -1;
		
		nationName.text = string.Empty;
		
		nationPages.PaintForCurrentPage();
		
		// The picker starts visible; DisplayNation hides it for a nation without alternate
		// uniforms.
		uniformVariantPicker.Toggle(true);
		
		if(Global.lastPlayedNationNum != -1) {
			NationPicked(Global.lastPlayedNationNum);
		} else {
			// When no nation has been played yet, the model shows a fixed default uniform texture.
			modelMat.mainTexture = Resources.Load("Textures/OtherUniforms/jibe_diffuse") as Texture2D;
		}
		
		
		iTween.ScaleTo(whiteFrame, iTween.Hash("scale", new Vector3(48f, 48f, 4f), "time", 1f, "delay", 0.2f, "easetype", "easeOutCirc"));
		
		iTween.FadeTo(pageIndicators, iTween.Hash("alpha", 1f, "time", 0.3f, "delay", 1.2f));
		iTween.FadeTo(pickingPagesArrowGroup, iTween.Hash("alpha", 1f, "time", 0.3f, "delay", 1.2f));
		
		for(int i=0; i < nationPicks.Length; i++) {
			nationPicks[i].Depaint();
			// Pickers pop in 0.05 s apart, so picker 10 starts at 0.5 s. Each is depainted now,
			// and its RefreshLockStatus is invoked by name 1.5 s later.
			iTween.ScaleTo(nationPicks[i].gameObject, iTween.Hash("scale", new Vector3(5.09089994f, 5.09089994f, 5.09089994f), "time", 1f, "delay", 0.05f * i, "easetype", "easeOutBack"));
			nationPicks[i].Invoke("RefreshLockStatus", 1.5f);
		}
		
		
		iTween.MoveTo(barUp, iTween.Hash("position", new Vector3(-15.98917f, 63.2833f, 381.4921f), "time", 0.6f, "delay", 0.2f ));
		iTween.FadeTo(barUp, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.7f ));
		iTween.ScaleTo(wholeFrameBG, iTween.Hash("scale", new Vector3(41.9f, 59.04487f, 6.536619f), "time", 0.8f, "delay", 1.2f, "easetype", "easeOutBack" ) );
		iTween.FadeTo(barDown, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 1.2f ));
		iTween.MoveTo(barDown, iTween.Hash("y", 2.02f, "time", 0.8f, "delay", 1.2f, "easetype", "easeOutBack" ));
		iTween.FadeTo(nationName.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "delay", 1.2f ));
		iTween.FadeTo(model, iTween.Hash("alpha", 1f, "time", 0.5f, "delay", 1.2f ));
		iTween.FadeTo(chooseCountryLabel, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 1.2f ));
		iTween.FadeTo(backCS, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 1.2f ));
		iTween.FadeTo(uniformVariantPicker.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "delay", 1.2f));
		// The slide ends at 2.8 s, and its oncomplete then calls UnlockPageChange on this object.
		// Paging therefore stays locked about a second past ShowingFinished at 1.8 s.
		iTween.MoveTo(nextButton, iTween.Hash("position", new Vector3(-15.35297966f, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z), "time", 0.8f, "delay", 2f, "easetype", "easeOutBack", "islocal", true, "oncompletetarget", gameObject, "oncomplete", "UnlockPageChange" ));
		
		Invoke("ShowingFinished", 1.8f);
	}
	
	private void UnlockPageChange() {
		nationPages.TogglePaneChange(false);
	}
	
	public override void Hide () {
		base.Hide();
		
		nationPages.Reset();
		
		iTween.FadeTo(backCS, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.FadeTo(chooseCountryLabel, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.FadeTo(model.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f));
		iTween.FadeTo(nationName.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f));
		iTween.FadeTo(uniformVariantPicker.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f));
		
		iTween.FadeTo(barDown, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.MoveTo(barDown, iTween.Hash("y", 63.34f, "time", 0.8f, "easetype", iTween.EaseType.easeInBack));
		iTween.ScaleTo(wholeFrameBG, iTween.Hash("scale", new Vector3(41.9f, 0, 6.536619f), "time", 0.8f, "easetype", iTween.EaseType.easeInBack ) );
		iTween.MoveTo(nextButton, iTween.Hash("position", new Vector3(30, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z), "time", 0.8f, "easetype", "easeInBack", "islocal", true ) );
		
		iTween.MoveTo(barUp, iTween.Hash("position", new Vector3(-73.25362f, 63.2833f, 381.4921f), "time", 0.6f, "delay", 1f ));
		iTween.FadeTo(barUp, iTween.Hash("alpha", 0, "time", 0.5f, "delay", 0.5f ));
		
		int count = 0;
		
		// Walking backwards with a separate counter shrinks the last picker first. With 12
		// pickers, index 11 starts at 0.3 s and index 0 at 0.3 + 0.05*11 = 0.85 s.
		for(int i = nationPicks.Length-1; i >= 0; i--) {
			iTween.ScaleTo(nationPicks[i].gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.5f, "delay", 0.3f+0.05f*count++, "easetype", "easeInBack"));
			
		}
		
		iTween.FadeTo(pageIndicators, iTween.Hash("alpha", 0f, "time", 0.3f, "delay", 1f));
		iTween.FadeTo(pickingPagesArrowGroup, iTween.Hash("alpha", 0f, "time", 0.3f, "delay", 1f));
		
		iTween.ScaleTo(whiteFrame, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "delay", 1.3f, "easetype", "easeOutCirc"));
		
		// The white frame's shrink ends at 1.3 + 0.5 = 1.8 s, the same moment as this timer.
		Invoke("HidingFinished", 1.8f);
	}
	
	/// <summary>
	/// The second tap on the already selected nation confirms it; any other nation becomes the
	/// selection.
	/// </summary>
	public void NationPicked(int nationNum) {
		if(nationNum == control.selectedNation) {
			NextAction();
		} else {		
			control.selectedNation = nationNum;
			nationPages.SetPlayerNation(nationNum);
			DisplayNation(nationNum);
			// Stored globally so that MainPane shows this uniform and the next Show preselects
			// this nation.
			Global.lastPlayedNationNum = nationNum;
		}
	}
	
	public void DisplayNation(int nationNum) {
		Nationality n = Global.nations[nationNum];
		if(n.hasAlternateUniforms) {
			uniformVariantPicker.Toggle(true);
			// The variant is copied onto the nation before GetUniformTexture below reads it, so
			// the texture matches the picker.
			n.uniformVariant = uniformVariantPicker.currentVariant;		
		} else {
			uniformVariantPicker.Toggle(false);
		}
		
		nationName.text = n.name;
		modelMat.mainTexture = n.GetUniformTexture();
	}
	
	/// <summary>
	/// Does nothing while no nation is selected, that is, while selectedNation is -1.
	/// </summary>
	public void RefreshNationDisplay() {
		if(control.selectedNation != -1) {
			DisplayNation(control.selectedNation);
		}
	}
	
	/// <summary>
	/// Displays and remembers a nation without touching control.selectedNation and without the
	/// second-tap advance of NationPicked.
	/// </summary>
	public void NationPickedByNum(int nationNum) {
		nationPages.SetPlayerNation(nationNum);
		DisplayNation(nationNum);
		Global.lastPlayedNationNum = nationNum;
	}
	
	/// <summary>
	/// Redraws the selected nation so that DisplayNation copies the newly chosen variant and
	/// reloads the texture.
	/// </summary>
	public void UniformVariantSwitched() {
		RefreshNationDisplay();	
	}
	
	public void PageUp() {
		nationPages.PageUp();
	}
	
	public void PageDown() {
		nationPages.PageDown();
	}
	
    private void OnApplicationPause(bool paused) {
    }
	
	public override void CancelAction() {
		// cancelAction comes from Show and is invoked on control by name, and only once the pane
		// is ready.
		if(isReadyForAction && cancelAction != null) {
			control.Invoke(cancelAction, 0);
		}
	}
}
