// The Unity engine's stand-in: PlayerPrefs, the values a game keeps between runs.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		public static void SetInt (string key, int value) => values [key] = value.ToString (CultureInfo.InvariantCulture);
		public static void SetFloat (string key, float value) => values [key] = value.ToString (CultureInfo.InvariantCulture);
		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out string value) ? int.Parse (value, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => values.TryGetValue (key, out string value) ? float.Parse (value, CultureInfo.InvariantCulture) : defaultValue;
	}
}
