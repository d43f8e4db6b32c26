// The Unity engine's stand-in: vectors, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2 : IEquatable<Vector2>
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public bool Equals (Vector2 other) => x == other.x && y == other.y;
		public override bool Equals (object other) => other is Vector2 v && Equals (v);
		public override int GetHashCode () => HashCode.Combine (x, y);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 ();
	}

	public static class Mathf
	{
		public static int Min (int a, int b) => a < b ? a : b;
	}

	/// <summary>
	/// Range never returns max here, since NextDouble stays below 1; Unity's float Range includes
	/// max.
	/// </summary>
	public static class Random
	{
		static System.Random generator = new System.Random ();

		/// <summary>
		/// A float from min to max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)generator.NextDouble () * (max - min);
	}
}
