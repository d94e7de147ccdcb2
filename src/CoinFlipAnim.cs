using UnityEngine;

/// <summary>
/// The referee's coin toss: the coin shows the starting side's colour.
/// </summary>
public class CoinFlipAnim : MonoBehaviour
{
	public Animation anim;
	public Renderer coin;

	public void Play(bool playerStarts, Material playerMat, Material opponentMat)
	{
		coin.material = playerStarts ? playerMat : opponentMat;
		anim.Play("coin_flip");
	}
}
