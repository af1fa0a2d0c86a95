/*
 * Static UI hub. Initialize stores the Engine, switches to mobile mode, scales and initializes the
 * menus. SetMode moves shared widgets between the main menu and the desktop layout, sets the
 * animation and drag flags, and refreshes the active UIWindows; Scale shrinks desktop game panels
 * on short screens. Navigation runs one window transition at a time as a coroutine on the Engine,
 * sliding windows out and in before it swaps Current. Sprite looks up icons and falls back to the
 * first sprite of the first icon set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

namespace Politics
{
	public class UI
	{
		internal static Engine Engine;
		internal static _Mode Mode;

		/// <summary>
		/// Screen size recorded by the last Scale call.
		/// </summary>
		internal static int savedWidth, savedHeight;
		internal static int w { get { return Screen.width; } }
		internal static int h { get { return Screen.height; } }
		internal static float safew { get { return Screen.safeArea.width; } }
		internal static float safeh { get { return Screen.safeArea.height; } }
		internal static float scaledWidth { get { return Lib.UI.CanvasTransform.rect.width; } }
		internal static float scaledHeight { get { return Lib.UI.CanvasTransform.rect.height; } }
		/// <summary>
		/// Aspect ratio of the scaled canvas, width divided by height.
		/// </summary>
		internal static float wh { get { return scaledWidth / scaledHeight; } }
		internal static float longest { get { return w >= h ? w : h; } }

		/// <summary>
		/// Reference portrait resolution; Scale uses these values as bounds and as a base for
		/// offsets.
		/// </summary>
		internal const int refWidth = 720;
		internal const int refHeight = 1280;

		/// <summary>
		/// Animation lets Navigation slide windows; Drag turns on draggable UIDrag behaviour in
		/// UIWindow.Open and Close.
		/// </summary>
		internal static bool Animation;
		internal static bool Drag;

		internal static Color DisabledColor = new Color32(200, 200, 200, 128);

		internal static void Initialize(Engine e)
		{
			Engine = e;
			SetMode(_Mode.Mobile);
			Scale();

			Lib.UI.Loadgame.Initialize();
			Lib.UI.Parties.Initialize();
			Lib.UI.Countries.Initialize();
			Lib.UI.Missions.Initialize();
		}

		internal static void SetMode(_Mode mode)
		{
			Mode = mode;

			switch (mode)
			{
				case _Mode.Mobile:
					Animation = true;
					Drag = false;

					// The threshold is 2.5% of the longest screen side, e.g. 48 pixels on a
					// 1920x1080 screen, so a small finger movement still counts as a tap.
					Engine.EventSystem.pixelDragThreshold = (int)(0.025F * longest);
					Lib.UI.MenuCanvas.transform.localScale = new Vector3(1F, 1F, 1F);

					Lib.UI.Main.Logo.transform.SetParent(Lib.UI.Main.transform, false);
					Lib.UI.Main.Logo.transform.SetSiblingIndex(0);

					Lib.UI.Main.Version.transform.SetParent(Lib.UI.Main.transform, false);
					Lib.UI.Main.LanguageButton.transform.SetParent(Lib.UI.Main.transform, false);

					Lib.UI.Desktop.Reset();
					break;
				case _Mode.Desktop:
					Animation = false;
					Drag = true;

					// Desktop uses a zero drag threshold and shrinks the menu canvas to 70%.
					Engine.EventSystem.pixelDragThreshold = 0;
					Lib.UI.MenuCanvas.transform.localScale = new Vector3(0.7F, 0.7F, 1F);

					Lib.UI.Main.Logo.transform.SetParent(Lib.UI.Desktop.System, false);
					Lib.UI.Main.Version.transform.SetParent(Lib.UI.Desktop.transform, false);
					Lib.UI.Main.LanguageButton.transform.SetParent(Lib.UI.Desktop.transform, false);

					// Desktop sends news to the desktop's own directory; mobile mode leaves
					// News.Directory unchanged.
					Lib.UI.News.Directory = Lib.UI.Desktop.NewsDirectory;

					Lib.UI.Desktop.Set();
					break;
			}

			// Scales are reset to 1 after reparenting, whichever mode was chosen.
			Lib.UI.Main.Logo.transform.localScale = new Vector3(1F, 1F, 1F);
			Lib.UI.Main.Version.transform.localScale = new Vector3(1F, 1F, 1F);
			Lib.UI.Main.LanguageButton.transform.localScale = new Vector3(1F, 1F, 1F);

			// Existing windows redraw for the new mode; FindObjectsOfType returns only active
			// objects.
			UIWindow[] windows = UnityEngine.Object.FindObjectsOfType<UIWindow>();

			foreach (UIWindow window in windows) window.RefreshAlways();
		}

		internal static void SetParent(Transform t, _Mode mode)
		{
			switch (mode)
			{
				case _Mode.Mobile: t.SetParent(Lib.UI.Main.transform); break;
				case _Mode.Desktop: t.SetParent(Lib.UI.Desktop.transform); break;
			}
		}

		internal static void Scale()
		{
			savedWidth = w;
			savedHeight = h;

			// Screen size is recorded in every mode, but only desktop mode rescales.
			if (Mode != _Mode.Desktop) return;
			
			// The ratio comes from _Math.Linear on the screen height, with bounds 720 and 1080 and
			// outputs 0.75 and 1.
			float ratio = _Math.Linear(h, refWidth, refWidth * 1.5F, 0.75F, 1F, true);

			// VerticalScale panels shrink only in height, and MainScale panels shrink evenly.
			foreach (RectTransform line in Lib.UI.Game.VerticalScale)
			{
				line.localScale = new Vector2(1F, ratio);
			}
			foreach (RectTransform scale in Lib.UI.Game.MainScale)
			{
				scale.localScale = new Vector2(ratio, ratio);
			}

			// Shift distance in canvas units: a ratio of 0.75 gives 0.25 * 1280 * 0.1 = 32.
			float distance = (1f - ratio) * refHeight * 0.1f;

			// The original anchored positions are captured once, so each later Scale shifts from
			// them and does not add to the previous shift.
			if (rememberScale == null)
			{
				rememberScale = new List<Vector2>();

				for (int i = 0; i < Lib.UI.Game.ShiftScale.Length; i++)
				{
					rememberScale.Add(Lib.UI.Game.ShiftScale[i].anchoredPosition);
				}
			}

			for (int i = 0; i < Lib.UI.Game.ShiftScale.Length; i++)
			{
				Lib.UI.Game.ShiftScale[i].anchoredPosition = new Vector2(rememberScale[i].x, rememberScale[i].y - distance);
			}

			// The calendar is rebuilt only while a game screen is shown or being moved to, or
			// while paused.
			if (UI.Navigation.inGame || UI.Navigation.Current == Lib.UI.Pause)
			{
				Instance.Game.Calendar.Simple.Initialize();
			}
		}

		/// <summary>
		/// Returns sprite b of icon set a, or sprite 0 of set 0 when either index is too large;
		/// e.g. Sprite(2, 9) with only 4 sprites in set 2 gives the fallback.
		/// </summary>
		internal static Sprite Sprite(int a, int b)
		{
			if (Lib.Icons.Length > a)
			{
				if (Lib.Icons[a].Sprites.Count > b) return Lib.Icons[a].Sprites[b];
				else return Lib.Icons[0].Sprites[0];
			}
			else return Lib.Icons[0].Sprites[0];
		}

		#region Animation
		/// <summary>
		/// Static transition state: Current is the visible window, Next is the incoming one until
		/// the routine ends, and Routine is non-null while a transition runs.
		/// </summary>
		public class Navigation
		{
			/// <summary>
			/// Set by Lock; Unlock acts only while it is true.
			/// </summary>
			internal static bool Locked;

			/// <summary>
			/// True while the game window is visible or is the target of a running transition.
			/// </summary>
			internal static bool inGame
			{
				get
				{
					if (Current == Lib.UI.Game || Next == Lib.UI.Game) return true;
					return false;
				}
			}

			internal static UIWindow Last;
			internal static UIWindow Current;
			internal static UIWindow Next;
			private static IEnumerator Routine;

			private static Vector3 middle = Vector3.zero;

			/// <summary>
			/// The shorter overloads wrap their windows into one-element arrays and pass empty
			/// callbacks to the full Move.
			/// </summary>
			internal static void Move(UIWindow current, Direction d, UIWindow next)
			{
				Move(new UIWindow[] { current }, d, new UIWindow[] { next }, () => { }, () => { });
			}

			internal static void Move(UIWindow current, Direction d, UIWindow next, Action before)
			{
				Move(new UIWindow[] { current }, d, new UIWindow[] { next }, before, () => { });
			}

			internal static void Move(UIWindow current, Direction d, UIWindow next, Action before, Action after)
			{
				Move(new UIWindow[] { current }, d, new UIWindow[] { next }, before, after);
			}

			internal static void Move(UIWindow[] current, Direction d, UIWindow[] next)
			{
				Move(current, d, next, () => { }, () => { });
			}

			internal static void Move(UIWindow[] current, Direction d, UIWindow[] next, Action before)
			{
				Move(current, d, next, before, () => { });
			}

			internal static void Move(UIWindow[] current, Direction d, UIWindow[] next, Action before, Action after)
			{
				// A call made while another transition runs is ignored, including its before and
				// after callbacks.
				if (Routine != null) return;

				// Last and Current both take the first outgoing window, and Next takes the first
				// incoming one.
				Last = current[0];
				Current = current[0];
				Next = next[0];

				// before runs synchronously, ahead of the coroutine's first frame.
				before();

				UI.Engine.StartCoroutine(Routine = MoveRoutine(current, d, next, after));
			}

			/// <summary>
			/// Reused buffers of five transforms, so each side of a move holds at most five
			/// windows.
			/// </summary>
			private static RectTransform[] _current = new RectTransform[5];
			private static RectTransform[] _next = new RectTransform[5];
			private const float speed = 2.5F;
			private static IEnumerator MoveRoutine(UIWindow[] current, Direction d, UIWindow[] next, Action after)
			{
				for (int i = 0; i < current.Length; i++) _current[i] = current[i].Transform;
				// Incoming windows are opened with no parent and activated before any movement.
				for (int i = 0; i < next.Length; i++) { next[i].Open(null); next[i].gameObject.SetActive(true); _next[i] = next[i].Transform; }

				// The off-screen offsets are one canvas width to the left or right, read again at
				// the start of each move.
				width = scaledWidth;
				left = new Vector3(-width, 0F, 0F);
				right = new Vector3(width, 0F, 0F);

				progress = 0F;

				if (Animation)
				{
					switch (d)
					{
						case Direction.FORWARD:
							for (int i = 0; i < next.Length; i++) _next[i].localPosition = right;

							while (progress < 1F)
							{
								yield return null;

								// At speed 2.5, progress reaches 1 in about 0.4 seconds; since
								// each Lerp starts from the current position, the motion eases
								// out.
								progress += Time.smoothDeltaTime * speed;

								for (int i = 0; i < current.Length; i++) _current[i].localPosition = Vector3.Lerp(_current[i].localPosition, left, progress);
								for (int i = 0; i < next.Length; i++) _next[i].localPosition = Vector3.Lerp(_next[i].localPosition, middle, progress);
							}
							break;
						case Direction.BACK:
							for (int i = 0; i < next.Length; i++) _next[i].localPosition = left;

							while (progress < 1F)
							{
								yield return null;

								progress += Time.smoothDeltaTime * speed;

								for (int i = 0; i < current.Length; i++) _current[i].localPosition = Vector3.Lerp(_current[i].localPosition, right, progress);
								for (int i = 0; i < next.Length; i++) _next[i].localPosition = Vector3.Lerp(_next[i].localPosition, middle, progress);
							}
							break;
						// UP and DOWN have no animation and jump straight to the final layout.
						case Direction.UP: break;
						case Direction.DOWN: break;
					}
				}

				// Outgoing windows are hidden and recentred so they open in place next time.
				for (int i = 0; i < current.Length; i++) { current[i].gameObject.SetActive(false); _current[i].localPosition = middle; }
				for (int i = 0; i < next.Length; i++) _next[i].localPosition = middle;
				
				Current = Next;
				Next = null;

				// after runs while Routine is still set, so a Move started inside it is ignored.
				after();
				Routine = null;
			}

			private static float width;
			private static Vector3 left;
			private static Vector3 right;
			private static float progress;

			/// <summary>
			/// Both canvases stop receiving raycasts, which blocks input until Unlock.
			/// </summary>
			internal static void Lock()
			{
				Lib.UI.GameCanvas.blocksRaycasts = false;
				Lib.UI.MenuCanvas.blocksRaycasts = false;

				Locked = true;
			}

			internal static void Unlock()
			{
				if (Locked)
				{
					Lib.UI.GameCanvas.blocksRaycasts = true;
					Lib.UI.MenuCanvas.blocksRaycasts = true;

					Locked = false;
				}
			}
		}

		public enum Direction { FORWARD, BACK, UP, DOWN }
		#endregion

		#region Drag
		/// <summary>
		/// Original ShiftScale positions, filled on the first desktop Scale.
		/// </summary>
		private static List<Vector2> rememberScale;
		#endregion
	}
}
