namespace Host
{
	public static class MenuScene
	{
		public static void Build()
		{
			BootScene.EnsureRater();
			Scenes.DebugOverlay();
		}
	}
}
