// The Unity engine's stand-in: PlayerPrefs, the values a game keeps between runs, in a file of the working
// folder, a line a key: the key, a tab, the value.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values = File.Exists (file) ? File.ReadLines (file).Select (line => line.Split ('\t', 2)).ToDictionary (pair => pair [0], pair => pair [1]) : new Dictionary<string, string> ();

		static void Set (string key, string value)
		{
			values [key] = value;
			File.WriteAllLines (file, values.Select (pair => pair.Key + "\t" + pair.Value));
		}

		public static void SetInt (string key, int value) => Set (key, value.ToString (CultureInfo.InvariantCulture));
		public static void SetFloat (string key, float value) => Set (key, value.ToString (CultureInfo.InvariantCulture));
		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out string value) ? int.Parse (value, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => values.TryGetValue (key, out string value) ? float.Parse (value, CultureInfo.InvariantCulture) : defaultValue;
	}
}
