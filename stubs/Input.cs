// The Unity engine's stand-in: the mouse, the main camera's rays and raycasts against box colliders.
using System;

namespace UnityEngine
{
	public static class Input
	{
		static string buttonDown;
		/// <summary>
		/// In screen pixels; the host sets it.
		/// </summary>
		public static Vector3 mousePosition;

		/// <summary>
		/// The host presses a button; it is down for the next frame only.
		/// </summary>
		public static void PressButton (string buttonName) => buttonDown = buttonName;
		public static bool GetButtonDown (string buttonName) => buttonDown == buttonName;
		internal static void EndFrame () => buttonDown = null;
	}

	/// <summary>
	/// An orthographic camera looking along z, orthographicSize world units from the screen's middle to its top.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public int pixelWidth = 1280;
		public int pixelHeight = 720;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.scene)
					if (go.tag == "MainCamera" && go.activeSelf)
						return go.GetComponent<Camera> ();
				return null;
			}
		}

		float pixelsPerUnit => pixelHeight / (2 * orthographicSize);

		public Ray ScreenPointToRay (Vector3 point)
		{
			Vector3 eye = transform.position;
			return new Ray (new Vector3 (eye.x + (point.x - pixelWidth / 2f) / pixelsPerUnit, eye.y + (point.y - pixelHeight / 2f) / pixelsPerUnit, eye.z), new Vector3 (0, 0, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 point)
		{
			Vector3 eye = transform.position;
			return new Vector3 ((point.x - eye.x) * pixelsPerUnit + pixelWidth / 2f, (point.y - eye.y) * pixelsPerUnit + pixelHeight / 2f, point.z - eye.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest box, centred on its object, whose front face the ray crosses within maxDistance.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			foreach (GameObject go in GameObject.scene) {
				BoxCollider box = go.GetComponent<BoxCollider> ();
				if (box == null || !go.activeSelf)
					continue;
				Vector3 centre = go.transform.position;
				float distance = (centre.z - box.size.z / 2 - ray.origin.z) / ray.direction.z;
				float x = ray.origin.x + ray.direction.x * distance;
				float y = ray.origin.y + ray.direction.y * distance;
				if (distance >= 0 && distance <= maxDistance && Math.Abs (x - centre.x) <= box.size.x / 2 && Math.Abs (y - centre.y) <= box.size.y / 2) {
					maxDistance = distance;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
