// Stands in for the Unity engine: the UI (UnityEngine.UI controls that keep their values, UnityEngine.Events,
// UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>The listeners added in code, called in order on Invoke.</summary>
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		internal int Count => listeners.Count;

		internal void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		internal void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		internal int Count => listeners.Count;

		internal void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		[SerializeField] int m_DragThreshold = 10;

		public int pixelDragThreshold
		{
			get { return m_DragThreshold; }
			set { m_DragThreshold = value; }
		}
	}

	public class BaseEventData { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] FontStyle m_FontStyle;
		[SerializeField] TextAnchor m_Alignment;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}

		public FontStyle fontStyle
		{
			get { return m_FontStyle; }
			set { m_FontStyle = value; }
		}

		public TextAnchor alignment
		{
			get { return m_Alignment; }
			set { m_Alignment = value; }
		}

		/// <summary>The width the longest line needs, at half the font size a character.</summary>
		public float preferredWidth
		{
			get
			{
				// This stub estimates the width from the character count of the longest line, at
				// half the font size per character, with no font metrics: "ab\nabcd" at size 14
				// gives 4 × 14 × 0.5 = 28. Unity measures the glyphs of the actual font instead.
				int longest = 0;
				foreach (string line in m_Text.Split('\n')) longest = Math.Max(longest, line.Length);
				return longest * m_FontSize * 0.5F;
			}
		}
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1F;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Selectable : MonoBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public Graphic targetGraphic
		{
			get { return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}

		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick => m_OnClick;
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn = true;
		ToggleEvent m_OnValueChanged = new ToggleEvent();

		internal ToggleEvent onValueChanged => m_OnValueChanged;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				m_OnValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue, m_MaxValue = 1F, m_Value;
		SliderEvent m_OnValueChanged = new SliderEvent();

		internal SliderEvent onValueChanged => m_OnValueChanged;

		/// <summary>The value, kept between minValue and maxValue.</summary>
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				if (v == m_Value) return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}

		public float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; this.value = m_Value; }
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; this.value = m_Value; }
		}
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Text m_TextComponent;
		internal bool focused;

		/// <summary>The text typed; the text component shows it.</summary>
		public string text
		{
			get { return m_Text; }
			set
			{
				// Here the text is only stored (null becomes "") and copied to the text component.
				// Unity's InputField also applies its content validation and character limit and
				// raises onValueChanged, which this stub neither does nor has.
				m_Text = value ?? "";
				if (m_TextComponent != null) m_TextComponent.text = m_Text;
			}
		}

		public Text textComponent
		{
			get { return m_TextComponent; }
			set { m_TextComponent = value; }
		}

		public bool isFocused => focused;
	}

	public class LayoutElement : MonoBehaviour
	{
		[SerializeField] float m_MinWidth = -1F, m_MinHeight = -1F, m_PreferredWidth = -1F, m_PreferredHeight = -1F;

		public float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
		public float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
		public float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
		public float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
	}

	public abstract class LayoutGroup : MonoBehaviour
	{
		[SerializeField] RectOffset m_Padding = new RectOffset();

		public RectOffset padding
		{
			get { return m_Padding; }
			set { m_Padding = value; }
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] float m_Spacing;

		public float spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
