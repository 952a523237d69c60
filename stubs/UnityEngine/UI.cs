// Part of a small stand-in for the Unity engine, not Unity itself: UI text and image, the event system.
using System.Linq;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public Color color { get => m_Color; set => m_Color = value; }
	}

	// Preferred size: lines * fontSize * 1.2 high, longest line * fontSize * 0.55 wide.
	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] int m_FontSize = 14;
		[SerializeField] Font m_Font;

		public string text { get => m_Text; set => m_Text = value; }
		public Font font { get => m_Font; set => m_Font = value; }
		string[] Lines => string.IsNullOrEmpty(m_Text) ? new string[0] : m_Text.Split('\n');
		/// <summary>
		/// Unlike Unity, which measures the text with the assigned font's glyph metrics, this stub
		/// ignores m_Font and uses only character counts and m_FontSize.
		/// </summary>
		public float preferredWidth => Lines.Select(l => l.TrimEnd('\r').Length).DefaultIfEmpty(0).Max() * m_FontSize * 0.55f;
		public float preferredHeight => Lines.Length * m_FontSize * 1.2f;
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public float preferredHeight => m_Sprite != null ? m_Sprite.rect.height : 0f;

		public void SetNativeSize()
		{
			if (m_Sprite != null)
				((RectTransform)transform).sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		public int pixelDragThreshold { get; set; } = 10;

		void Awake()
		{
			current = this;
		}
	}
}
