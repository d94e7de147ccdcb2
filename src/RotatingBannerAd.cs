/*
 * Cycles a banner material through ad textures. Each texture's vertical offset eases to the next
 * pane over about one second, then pauses two seconds. After two pane steps it switches to the
 * next texture.
 */
using UnityEngine;
using System.Collections;

public class RotatingBannerAd : MonoBehaviour {
	private int currentTextureNum = 0;
	private int currentPaneNum = 0;
	private Vector2 currentTextureOffset;

	public Texture2D[] adTextures;
	public Material bannerMaterial;

	void Awake(){
		// Awake needs bannerMaterial assigned and at least one texture in adTextures.
		currentTextureOffset = new Vector2(0,0.66f);
		bannerMaterial.mainTexture = adTextures [0];

		StartCoroutine (RotationCoroutine ());
	}

	private IEnumerator RotationCoroutine () {
		while (true){
			float time = 0;
			float lastOffset = currentTextureOffset.y; 
			while (time <= 1){
				// Pane 0 targets offset 0.33 and pane 1 targets 0, so each texture scrolls from
				// 0.66 to 0.33 to 0.
				currentTextureOffset.y = Mathf.Lerp(lastOffset,(1-currentPaneNum)*0.33f,time);
				bannerMaterial.mainTextureOffset = currentTextureOffset;

				time += Time.deltaTime;
				
				yield return null;
			}
			currentPaneNum ++;
			if (currentPaneNum == 2){
				currentPaneNum = 0;
				currentTextureNum ++;
				// Index wraps after 2, so only the first three adTextures are shown, and the array
				// needs at least three.
				if (currentTextureNum == 3)
					currentTextureNum = 0;
				bannerMaterial.mainTexture = adTextures[currentTextureNum];
				currentTextureOffset.y = 0.66f;
				bannerMaterial.mainTextureOffset = currentTextureOffset;
			}
			
			yield return new WaitForSeconds(2);
		}
	}
}
