namespace Host
{
	public static class StadiumScene
	{
		public static void Build(int stadium)
		{
			BootScene.EnsureRater();
			Scenes.DebugOverlay();
		}
	}
}
