// The host example: does the engine's part for the game's scripts (scenes, player loop, touch
// input, the screen as text) and reads typed commands, one a line, from standard input.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			HostOptions options = new HostOptions();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--prefs" && i + 1 < args.Length) options.prefsPath = args[++i];
				else if (args[i] == "--seed" && i + 1 < args.Length) options.seed = int.Parse(args[++i]);
				else if (args[i] == "--scene" && i + 1 < args.Length) options.scene = args[++i];
				else if (args[i] == "--debug") options.debug = true;
				else
				{
					Console.Error.WriteLine("usage: Host [--prefs FILE] [--seed N] [--scene NAME] [--debug] < commands");
					return 2;
				}
			}
			Runner.Start(options);
			string line;
			while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				Runner.Execute(line);
			}
			Runner.Stop();
			return 0;
		}
	}
}
