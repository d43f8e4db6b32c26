// The Unity engine's stand-in: objects, components, the frame loop, time and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// The object and its children leave the scene and get no more calls.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null || go.destroyed)
				return;
			go.destroyed = true;
			GameObject.scene.Remove (go);
			foreach (Transform child in go.transform)
				Destroy (child.gameObject);
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Every live object of the loaded scene, in the order it was made.
		/// </summary>
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			(component as MonoBehaviour)?.Wake ();
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default;
		}

		/// <summary>
		/// An object made active for the first time wakes its scripts, as Unity does.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
			foreach (Component component in components.ToArray ())
				(component as MonoBehaviour)?.Wake ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component, IEnumerable
	{
		List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;

		public void SetParent (Transform parent) => parent.children.Add (this);
		public IEnumerator GetEnumerator () => children.GetEnumerator ();
	}

	public class MonoBehaviour : Component
	{
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
		bool awake;
		bool started;

		internal void Wake ()
		{
			if (!awake && gameObject.activeSelf) {
				awake = true;
				Send ("Awake");
			}
		}

		/// <summary>
		/// Start once before the first Update, then Update; only while awake, active and in the scene.
		/// </summary>
		internal void Step (bool update)
		{
			if (!awake || !gameObject.activeSelf || gameObject.destroyed)
				return;
			if (update && started)
				Send ("Update");
			else if (!update && !started) {
				started = true;
				Send ("Start");
			}
		}

		void Send (string message)
		{
			(Type, string) key = (GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo method))
				messages [key] = method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// The player loop, run by the host: one call is one frame.
	/// </summary>
	public static class Engine
	{
		public static void Frame (float deltaTime)
		{
			SceneManagement.SceneManager.LoadPending ();
			Time.deltaTime = deltaTime;
			GameObject[] objects = GameObject.scene.ToArray ();
			// Every Start of the frame runs before its first Update.
			foreach (bool update in new[] { false, true })
				foreach (GameObject go in objects)
					foreach (Component component in go.components.ToArray ())
						(component as MonoBehaviour)?.Step (update);
			Input.EndFrame ();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}
}
