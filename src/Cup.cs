/*
 * Shows a trophy cup locked or unlocked by swapping its renderer's material, and shows or hides an
 * attached sign object.
 */
using UnityEngine;

public class Cup : MonoBehaviour {
	public Renderer cupPrefab;
	public Material lockedMaterial;
	public Material unlockedMaterial;

	public int number;

	public GameObject sign;

	public void Init(){
		// Init must run before SetLock, because the prefab's starting material becomes the
		// unlocked material.
		unlockedMaterial = cupPrefab.material;
		EnableSign ();
	}

	public void SetLock(){
		// For example, when unlockedTrophy is 2, cup 3 is locked and cup 2 is not.
		if (Global.unlockedTrophy < number){
			cupPrefab.material = lockedMaterial;
		}else{
			cupPrefab.material = unlockedMaterial;
		}
	}

	public void DisableSign(){
		sign.SetActive(false);
	}

	public void EnableSign(){
		sign.SetActive(true);
	}
}
