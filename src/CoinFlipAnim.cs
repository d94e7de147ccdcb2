using UnityEngine;

/// <summary>
/// The referee of the coin toss, which OtherModels keeps; the game plays no toss on it.
/// </summary>
public class CoinFlipAnim : MonoBehaviour
{
}
