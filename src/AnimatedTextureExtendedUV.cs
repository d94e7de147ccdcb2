/*
 * Each frame picks a sprite-sheet cell from elapsed time and points the shared material's main
 * texture offset and scale at it. Because sharedMaterial is changed, every renderer using that
 * material animates together.
 */
using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour {

	public int colCount = 4;
	public int rowCount = 4;
	public int rowNumber;
	public int colNumber; 
	public int totalCells = 4;
	
	
	
	public int fps = 10;

	Vector2 offset;
	
	void Update ()
	{
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);			
	}
	
	void SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber ,int colNumber,int totalCells,int fps)
	{
					// The frame counter wraps at totalCells: fps 10 at Time.time 1.25 gives 12,
					// and 12 % 4 = 0. totalCells and colCount must be non-zero, since integer %
					// and / by zero throw.
					int index = (int)(Time.time * fps);
					index = index % totalCells;
					Vector2 size = renderer.sharedMaterial.mainTextureScale;  
					//draw mainTexture over the materials x size
					float newX = size.x;
					float newy = 1.0f / rowCount;
					Vector2 scale = new Vector2 (newX,newy);
					
					int uIndex = index % colCount;
					int vIndex = index / colCount;
				 
					float offsetX = (uIndex + colNumber) * scale.x ; 
					// Rows count down from the top because UV space starts at the bottom-left.
					// rowCount 4 gives scale.y 0.25, so vIndex 1 with rowNumber 0 gives offsetY 1
					// - 0.25 - 0.25 = 0.5.
					float offsetY =1-( scale.y) - (vIndex + rowNumber ) * scale.y;
					Vector2 offset = new Vector2 (offsetX,offsetY);
					
					renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);		
					renderer.sharedMaterial.SetTextureScale ("_MainTex", scale);			
	}
}
