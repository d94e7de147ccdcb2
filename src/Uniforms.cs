/*
 * Holds the player's and opponent's uniform textures and puts them on the shooter and keeper
 * materials depending on who shoots. Init fills both textures from MatchInfo and applies the
 * player-shooting layout. Setting mainTexture changes the Material objects themselves, so every
 * renderer using them shows the swap.
 */
using UnityEngine;

[System.Serializable]
public class Uniforms
{
	Renderer keeperRenderer;
	Renderer shooterRenderer;
	public Material shooterMat;
	public Material keeperMat;
	public Texture2D   playerTexture;
	public Texture2D   opponentTexture;
	public Material resultsMat;
	
	
	public void Init(MatchInfo matchInfo)
	{

		opponentTexture = matchInfo.opponent.GetUniformTexture();
		playerTexture = matchInfo.player.GetUniformTexture();
		shooterMat.mainTexture = playerTexture;
		keeperMat.mainTexture = opponentTexture;
	}
	
	public void SwapForPlayerShooter()
	{
		shooterMat.mainTexture = playerTexture;
		keeperMat.mainTexture = opponentTexture;
	}
	
	public void SwapForOpponentShooter()
	{
		shooterMat.mainTexture = opponentTexture;
		keeperMat.mainTexture = playerTexture;
	}
}
