// The Unity engine's stand-in: what the scene draws and plays. Nothing is drawn or heard; each part keeps its
// state for the host to read.
namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) => positions [index] = position;
		public Vector3 GetPosition (int index) => positions [index];
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		float fill = 1f;

		/// <summary>
		/// Kept within 0 to 1, as Unity keeps it.
		/// </summary>
		public float fillAmount {
			get => fill;
			set => fill = System.Math.Clamp (value, 0f, 1f);
		}
	}

	public class Text : Component
	{
		public string text = "";
	}
}
