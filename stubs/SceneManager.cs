// The Unity engine's stand-in: loading a scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>
		/// The scenes that can be loaded, by name, each built by the host as Unity would load it.
		/// </summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static string active;
		static string loading;

		public static Scene GetActiveScene () => new Scene { name = active };

		/// <summary>
		/// The load happens at the start of the next frame.
		/// </summary>
		public static void LoadScene (string sceneName) => loading = sceneName;

		/// <summary>
		/// Every object of the scene ends, then the scene is built anew.
		/// </summary>
		internal static void LoadPending ()
		{
			if (loading == null)
				return;
			foreach (GameObject go in GameObject.scene.ToArray ())
				Object.Destroy (go);
			active = loading;
			loading = null;
			scenes [active] ();
		}
	}
}
