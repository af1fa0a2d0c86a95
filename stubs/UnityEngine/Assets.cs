// Stands in for the Unity engine: assets (Sprite, Texture2D, TextAsset, Font, AudioClip) and the components
// AudioSource and CanvasGroup.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		internal readonly byte[] data;

		internal Texture2D(string name, byte[] data)
		{
			this.name = name;
			this.data = data ?? new byte[0];
		}
	}

	public class Sprite : Object
	{
		internal Texture2D texture;
		internal Rect rect;

		internal Sprite(string name) { this.name = name; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite(texture.name) { texture = texture, rect = rect };
		}
	}

	public class TextAsset : Object
	{
		readonly string text_;

		public TextAsset(string text) { text_ = text; }

		public string text => text_;

		public override string ToString() { return text_; }
	}

	public class Font : Object
	{
		internal Font(string name) { this.name = name; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class AudioClip : Object
	{
		internal AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>There is no audio device: the clip is played to nobody.</summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] bool m_BlocksRaycasts = true;

		/// <summary>Whether the controls under this group take presses.</summary>
		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}
	}
}
