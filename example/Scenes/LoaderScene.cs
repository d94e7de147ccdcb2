using UnityEngine;

namespace Host
{
	/// <summary>
	/// The scene a match's exit loads: the rater and the ad step, then the menu.
	/// </summary>
	public static class LoaderScene
	{
		public static void Build()
		{
			BootScene.EnsureRater();
			Make.Obj("InterstitialLoader", null).AddComponent<InterstitialLoader>();
			Scenes.DebugOverlay();
		}
	}
}
