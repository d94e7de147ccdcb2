using UnityEngine;

/// <summary>
/// The challenge HUD's team labels.
/// </summary>
public class SPMatchStatus : MonoBehaviour
{
	public TextMesh playerName, opponentName;

	public void SetNations(Nationality player, Nationality opponent)
	{
		playerName.text = player.name;
		opponentName.text = opponent.name;
	}
}
