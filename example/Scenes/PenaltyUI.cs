using UnityEngine;

namespace Host
{
	/// <summary>
	/// The penalty UI prefab (Initializator.uiPenaltyPrefab).
	/// </summary>
	public static class PenaltyUI
	{
		public static GameObject Build()
		{
			GameObject prefab = Make.Prefab("PenaltyUI");
			prefab.AddComponent<UIControl>();
			return prefab;
		}
	}
}
