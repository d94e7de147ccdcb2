using UnityEngine;

namespace Host
{
	/// <summary>
	/// The scenes the game loads by name, and the assets it loads from Resources.
	/// </summary>
	public static class Scenes
	{
		public static void Register()
		{
			Engine.Scenes.Clear();
			Engine.Scenes["Boot"] = delegate { Make.Scene(BootScene.Build); };
			Engine.Scenes["Menu"] = delegate { Make.Scene(MenuScene.Build); };
			for (int i = 1; i <= 4; i++)
			{
				int stadium = i;
				Engine.Scenes[string.Format("Stadium{0:00}", i)] = delegate { Make.Scene(delegate { StadiumScene.Build(stadium); }); };
			}
			Engine.Scenes["Loader"] = delegate { Make.Scene(LoaderScene.Build); };

			// Missing art: every texture the scripts load is a blank placeholder.
			Resources.Placeholder = delegate(string path) { return path.StartsWith("Textures/") ? new Texture2D(1, 1) : null; };
			Engine.Build(delegate
			{
				GameObject achievement = Make.Prefab("Achievement");
				Object.DontDestroyOnLoad(achievement);
				Achievement(achievement);
				Resources.Register("Prefabs/Achievement", achievement);
			});
		}

		/// <summary>
		/// The achievement row: the unlock notification and the achievements screen's lines.
		/// </summary>
		public static AchievementPrefab Achievement(GameObject row)
		{
			AchievementPrefab prefab = row.AddComponent<AchievementPrefab>();
			prefab.achievementName = Make.Text("AchievementName", row.transform, "");
			prefab.description = Make.Text("AchievementDescription", row.transform, "");
			prefab.background = Make.Renderer(Make.Obj("Background", row.transform));
			prefab.closeButton = Make.Button("AchievementClose", row.transform, prefab, "Close").gameObject;
			return prefab;
		}

		/// <summary>
		/// The debug overlay the --debug option puts in every scene.
		/// </summary>
		public static void DebugOverlay()
		{
			if (Runner.Options != null && Runner.Options.debug)
			{
				GameObject overlay = Make.Obj("InGameAdControll", null);
				InGameAdControll control = overlay.AddComponent<InGameAdControll>();
				control.inGameCount = Make.UIText("InGameCount", overlay.transform, "");
				control.adLoaded = Make.UIText("AdLoaded", overlay.transform, "");
				control.inGameCanvas = overlay;
			}
		}
	}
}
