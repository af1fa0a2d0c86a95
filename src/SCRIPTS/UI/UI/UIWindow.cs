/*
 * Base for UI panels. Open runs the refresh hooks, places draggable windows, and shows the panel
 * either at once (Fixed) or through a slide-in coroutine on Main.Engine (Single, Multiple). Close
 * stops that coroutine, closes the child windows, hides the panel, and destroys non-Fixed panels
 * after removing them from the parent's list. Reset also makes RefreshStart run again. The drag
 * handlers move the panel with the pointer while it stays inside the screen.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
	public class UIWindow : MonoBehaviour
	{
		public _Type Type;
		public RectTransform Transform;
		public _Append Append;

		internal RectTransform TransformAnimation;

		internal bool isOpen { get { return gameObject.activeSelf; } }

		[System.NonSerialized] internal List<UIWindow> Windows = new List<UIWindow>();
		[System.NonSerialized]public UIWindow Parent;

		internal virtual void RefreshStart() { }
		internal virtual void RefreshAlways() { }
		/// <summary>
		/// Redraws only panels that are currently active.
		/// </summary>
		internal void RefreshFocused()
		{
			if (isOpen) RefreshAlways();
		}
		internal virtual void RefreshLanguage() { }

		internal bool RefreshStarted;
		private int loadedLanguage;
		protected int loadedScript;

		/// <summary>
		/// Stores the parent for Close and opens with animation.
		/// </summary>
		internal virtual void Open(UIWindow parent)
		{
			Parent = parent;
			Open(_OpenMode.Animation);
		}

		protected bool Opening;
		private IEnumerator openRoutine;

		internal void Open(_OpenMode mode)
		{
			Opening = true;

			// RefreshStart runs on the first Open after creation or Reset, RefreshAlways on every
			// Open, and RefreshLanguage when the language setting differs from the last one
			// loaded.
			if (!RefreshStarted)
			{
				RefreshStart();
				RefreshStarted = true;
			}

			RefreshAlways();

			if (loadedLanguage != Settings.Data.Language)
			{
				RefreshLanguage();
				loadedLanguage = Settings.Data.Language;
			}

			if (UI.Drag && this is UIDrag)
			{
				Transform.SetSiblingIndex(2);

				// A saved position off the screen is replaced by the default (0, -30); e.g. x =
				// 800 is kept on a 1920-wide screen but reset on a 1280-wide one.
				if (Mathf.Abs(SavedPosition.x) > Screen.width / 2 || !_Math.Inside(SavedPosition.y, -Screen.height / 2 - 200, 100)) SavedPosition = new Vector2(0F, -30F);

				Transform.anchoredPosition = SavedPosition;
				Transform.localScale = new Vector3(0.8F, 0.8F, 0F);
				((UIDrag)this).Drag.SetActive(true);
			}

			switch (Type)
			{
				// Fixed panels appear at once; Single and Multiple panels start a slide only if
				// none is already running.
				case _Type.Fixed: gameObject.SetActive(true); break;
				case _Type.Single:
					if (openRoutine == null)
					{
						if (TransformAnimation == null) TransformAnimation = Transform;

						Main.Engine.StartCoroutine(openRoutine = OpenRoutine(mode));
					}
					break;
				case _Type.Multiple:
					if (openRoutine == null)
					{
						if (TransformAnimation == null) TransformAnimation = Transform;

						Main.Engine.StartCoroutine(openRoutine = OpenRoutine(mode));
					}
					break;
			}
		}

		private const float speed = 6F;
		protected int yStart;
		protected int yEnd;
		protected float progress;
		private Vector2 start, end;
		private IEnumerator OpenRoutine(_OpenMode mode)
		{
			switch (Append)
			{
				// Above starts at y -640; Below anchors at the bottom centre and ends at y 1040.
				// The other of yStart and yEnd keeps its current value.
				case _Append.Above: yStart = -640; break;
				case _Append.Below:
					TransformAnimation.anchorMin = new Vector2(0.5F, 0F);
					TransformAnimation.anchorMax = new Vector2(0.5F, 0F);

					yEnd = 1040; break;
			}

			start = new Vector2(0F, yStart);
			end = new Vector2(0F, yEnd);

			switch (mode)
			{
				case _OpenMode.Animation:
					TransformAnimation.anchoredPosition = start;
					progress = 0F;

					while (progress < 1F)
					{
						yield return null;

						// At speed 6 the slide takes about a sixth of a second; the assignment
						// after the switch snaps to end in both modes.
						progress += Time.smoothDeltaTime * speed;

						TransformAnimation.anchoredPosition = Vector2.Lerp(TransformAnimation.anchoredPosition, end, progress);
					}
					break;
				case _OpenMode.Immediate:
					break;
			}

			TransformAnimation.anchoredPosition = end;

			openRoutine = null;
			Opening = false;
		}

		internal virtual void Reset()
		{
			Close();

			// Cleared so the next Open runs RefreshStart again.
			RefreshStarted = false;
		}

		public virtual void Close()
		{
			if (openRoutine != null)
			{
				Main.Engine.StopCoroutine(openRoutine);

				openRoutine = null;
				Opening = false;
			}

			CloseWindows();
			gameObject.SetActive(false);

			switch (Type)
			{
				case _Type.Single:
					// Single and Multiple panels are removed from their parent's list and
					// destroyed.
					if (Parent) Parent.Windows.Remove(this);
					Destroy(gameObject);
					break;
				case _Type.Multiple:
					if (Parent) Parent.Windows.Remove(this);
					Destroy(gameObject);
					break;
				case _Type.Fixed:
					// Fixed draggable panels keep their last position for the next Open.
					if (UI.Drag && this is UIDrag) SavedPosition = Transform.anchoredPosition;
					break;
			}
		}

		internal void CloseWindows()
		{
			if (Windows.Count > 0)
			{
				// Loops backwards because each child's Close can remove that child from this list;
				// Clear then drops any Fixed children that remain.
				for (int i = Windows.Count - 1; i >= 0; i--)
				{
					Windows[i].Close();
				}

				Windows.Clear();
			}
		}

		private Vector2 SavedPosition = new Vector2(0F, -30F);

		#region Drag
		private float offsetX, offsetY;
		public void BeginDrag()
		{
			if (_Math.Inside(Input.mousePosition.x, 0F, Screen.width))
			{
				if (_Math.Inside(Input.mousePosition.y, 0F, Screen.height))
				{
					// The offset between panel and pointer is kept so the panel does not jump to
					// the pointer when dragging starts.
					offsetX = Transform.position.x - Input.mousePosition.x;
					offsetY = Transform.position.y - Input.mousePosition.y;
				}
			}
		}

		public void OnDrag(BaseEventData data)
		{
			if (_Math.Inside(Input.mousePosition.x, 0F, Screen.width))
			{
				if (_Math.Inside(Input.mousePosition.y, 0F, Screen.height))
				{
					Transform.position = new Vector3(offsetX + Input.mousePosition.x, offsetY + Input.mousePosition.y);
				}
			}
		}

		public void OnClickDown()
		{
			// Sibling index 2 puts the clicked panel above the siblings before it, the same index
			// Open uses.
			Transform.SetSiblingIndex(2);
		}
		#endregion

		public enum _OpenMode { Animation, Immediate }
		public enum _Append { Above, Below }
		public enum _Type { Fixed, Single, Multiple }
	}
}
