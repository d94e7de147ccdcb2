/*
 * Represents one stadium choice as a ball. It greys itself and shows a padlock while Unlockables
 * marks its stadium locked, and it rechecks whenever an item is unlocked. A touch either reports
 * the ball to the pane or opens the unlock window as type 1.
 */
using UnityEngine;

public class StadiumPickBall : MonoBehaviour {
	
	public StadiumPickPane control;
	public int stadiumNum;
	
	private Transform tf;
	public Vector3 rotSpeed;
	
	public GameObject padlock;
	
	private bool unlocked = true;
	
	private void Awake () {
		tf = transform;
		// Disabling the component stops Update, so the ball spins only after ToggleSelected(true).
		enabled = false;
		if(padlock != null) {
			padlock.transform.SetPositionXY(transform.position);
		}
		RefreshLockStatus();
		Unlockables.ItemUnlockedEvent += RefreshLockStatus;
	}
	private void OnDestroy() {
		// The event is static, so it must be unsubscribed, or it would call into a destroyed ball.
		Unlockables.ItemUnlockedEvent -= RefreshLockStatus;
	}
	
	public void RefreshLockStatus() {
		unlocked = Unlockables.stadiums[stadiumNum];
		renderer.material.SetGray(unlocked ? 1f : 0.5f);
		if(padlock != null) {
			padlock.SetActive(!unlocked);
		}
	}
	
	public void Depaint() {
		if(padlock != null) {
			padlock.SetActive(false);
		}
	}
	
	private void OnTouchDown () {
		if(unlocked) {
			control.StadiumPicked(this);
		} else {
			UnlockWindow.OpenFor(1, stadiumNum);
		}
	}
	
	public void ToggleSelected(bool on) {
		enabled = on;
	}
	
	private void Update() {
		tf.Rotate(rotSpeed);
	}
}
