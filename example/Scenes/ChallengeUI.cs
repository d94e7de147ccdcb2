using UnityEngine;

namespace Host
{
	/// <summary>
	/// The challenge mode's parts of a stadium: its UI prefab, the obstacle and booster prefabs.
	/// </summary>
	public static class ChallengeUI
	{
		public static void Build(Initializator init)
		{
			GameObject prefab = Make.Prefab("ChallengeUI");
			prefab.AddComponent<SPUIControl>();
			init.uiChallengePrefab = prefab;
		}
	}
}
