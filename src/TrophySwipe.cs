/*
 * Lays out trophies in a touch-driven horizontal carousel. Dragging shifts a shared scroll
 * position clamped to the trophy range. Releasing eases it to the nearest whole index, and a quick
 * tap calls the control's ChampAction. Trophies sit 40 units apart on x and are pushed back on z
 * by their distance from centre. The trophy within 20 units of centre is tweened to 1.4 scale, and
 * the others return to normal size.
 */
using UnityEngine;

public class TrophySwipe : MonoBehaviour {
	public Transform[] trophys;

	public MMControl control;

	private float actualPosition = 0;
	private float startPosition = 0;

	private float touchDownTime = 0;

	public void Init(){
		for (int i = 0; i < trophys.Length; i++){
			// Places trophy i at x=40i, z=30i, so trophy 0 is centred; actualPosition is not reset
			// here.
			trophys[i].localPosition = new Vector3(40 * i,0,Mathf.Abs(30*i));
			if ((trophys[i].localPosition.x > -20) && (trophys[i].localPosition.x < 20) && (iTween.Count(trophys[i].gameObject) == 0)){
				iTween.ScaleTo(trophys[i].gameObject,iTween.Hash("scale",Vector3.one * 1.4f,"time",0.25f,"easetype","linear"));
			}else if(iTween.Count(trophys[i].gameObject) == 0 && trophys[i].localScale != Vector3.one){
				iTween.ScaleTo(trophys[i].gameObject,iTween.Hash("scale",Vector3.one,"time",0.25f,"easetype","linear"));
			}
		}
	}

	void OnTouchDown(){
		CancelInvoke("SetAtNearest");
		// Stores negative viewport x times the trophy count, so a swipe across the full screen
		// moves by trophys.Length positions.
		startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).x * trophys.Length;
		touchDownTime = Time.time;
	}

	void OnTouchDrag(){
		// Adds the pointer movement since the last event. With 4 trophies, moving from viewport x
		// 0.5 to 0.4 gives -2 + 1.6 = -0.4.
		actualPosition += startPosition + Camera.main.ScreenToViewportPoint(Input.mousePosition).x * trophys.Length;

		// 0 centres the first trophy and -(Length-1) centres the last.
		if (actualPosition > 0){
			actualPosition = 0;
		}else if(actualPosition < -(trophys.Length-1))
			actualPosition = -(trophys.Length-1);

		startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).x * trophys.Length;
		for (int i = 0; i < trophys.Length; i++){
			trophys[i].localPosition = new Vector3(40 * (actualPosition + i),0,Mathf.Abs(30*(actualPosition + i)));
			if ((trophys[i].localPosition.x > -20) && (trophys[i].localPosition.x < 20) && (iTween.Count(trophys[i].gameObject) == 0)){
				iTween.ScaleTo(trophys[i].gameObject,iTween.Hash("scale",Vector3.one * 1.4f,"time",0.25f,"easetype","linear"));
			}else if(iTween.Count(trophys[i].gameObject) == 0 && trophys[i].localScale != Vector3.one){
				iTween.ScaleTo(trophys[i].gameObject,iTween.Hash("scale",Vector3.one,"time",0.25f,"easetype","linear"));
			}
		}
	}

	void OnTouchUp(){
		SetAtNearest ();
		// A touch shorter than 0.15 seconds counts as a tap.
		if (Time.time - touchDownTime < 0.15f){
			control.ChampAction();
		}
	}

	void SetAtNearest(){
		// Each call steps 0.004 toward the rounded index and reschedules itself until within 0.01,
		// then snaps exactly. OnTouchDown cancels pending steps.
		if (actualPosition - Mathf.RoundToInt(actualPosition) > 0.01){
			actualPosition -= 0.004f;

			Invoke("SetAtNearest",0.00001f);
		}else if (actualPosition - Mathf.RoundToInt(actualPosition) < -0.01){
			actualPosition += 0.004f;
			Invoke("SetAtNearest",0.00001f);
		}else actualPosition = Mathf.RoundToInt(actualPosition);

		for (int i = 0; i < trophys.Length; i++){
			// For example, actualPosition -2 puts trophy 2 at x=0, z=0.
			trophys[i].localPosition = new Vector3(40 * (actualPosition + i),0,Mathf.Abs(30*(actualPosition + i)));

			// Scale tweens start only when no iTween is counted on that trophy.
			if ((trophys[i].localPosition.x > -20) && (trophys[i].localPosition.x < 20) && (iTween.Count(trophys[i].gameObject) == 0)){
				iTween.ScaleTo(trophys[i].gameObject,iTween.Hash("scale",Vector3.one * 1.4f,"time",0.25f,"easetype","linear"));
			}else if(iTween.Count(trophys[i].gameObject) == 0 && trophys[i].localScale != Vector3.one){
				iTween.ScaleTo(trophys[i].gameObject,iTween.Hash("scale",Vector3.one,"time",0.25f,"easetype","linear"));
			}
		}
	}
}
