using System.Collections.Generic;
using System.IO;

namespace MIVEFEN.ProjectPluginParameters
{
	/// <summary>
	/// The project's plugin settings: the lines "key=value" of parameters.txt, which the build embeds
	/// in the game assembly. Empty lines and lines starting with # are skipped.
	/// </summary>
	public class ParameterManager
	{
		private const string ResourceName = "parameters.txt";

		private static ParameterManager instance;

		private Dictionary<string, string> parameters = new Dictionary<string, string>();

		public static ParameterManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ParameterManager();
				}
				return instance;
			}
		}

		private ParameterManager()
		{
			Load();
		}

		/// <summary>
		/// The value set for this key, or null for a key the file does not have.
		/// </summary>
		public string Get(string key)
		{
			string value;
			if (parameters.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}

		private void Load()
		{
			using (Stream stream = typeof(ParameterManager).Assembly.GetManifestResourceStream(ResourceName))
			using (StreamReader reader = new StreamReader(stream))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length == 0 || line.StartsWith("#"))
					{
						continue;
					}
					int separator = line.IndexOf('=');
					if (separator < 0)
					{
						continue;
					}
					parameters[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
				}
			}
		}
	}
}
