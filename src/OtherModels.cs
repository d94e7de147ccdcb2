/*
 * A serializable bundle of results, coin flip and referee references, with no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class OtherModels
{
	public ResultsModels resultsModels;
	public GameObject coinFlipModels;
	public Material coinFlipPlayerMat;
	public Material coinFlipOpponentMat;
	public CoinFlipAnim refereeAnim;
}
