/*
 * Drives the tutorial overlay. RefreshAlways lays out the current step's text, button, highlighted
 * element and screen position, and Continue performs the step's game action before opening the
 * next step or closing the window. OpenChoice shows the start-or-skip selection, and StartTutorial
 * switches to tutorial mode and opens step 2. Default resets the shared state (current element,
 * Tutorial, the static isActive flag and the navigation lock); OpenChoice and SkipTutorial both
 * call it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	public class UITutorial : UIWindow
	{
		[NonSerialized]
		public _Tutorial Tutorial;

		public RectTransform RectTransform;

		public Transform Elements;

		public Image Background;

		public Image Button;

		public GameObject General;

		public GameObject Selection;

		internal GameObject currentElement;

		public Text StartName;

		public Text ResumeName;

		public Sprite Game;

		public Sprite Menu;

		public UIFormat Format;

		/// <summary>
		/// Does nothing until a step is assigned to Tutorial; the background sprite depends on
		/// whether the game or the menu is showing.
		/// </summary>
		internal override void RefreshAlways()
		{
			if (this.Tutorial == null)
			{
				return;
			}
			if (UI.Navigation.inGame)
			{
				this.Background.sprite = this.Game;
			}
			else
			{
				this.Background.sprite = this.Menu;
			}
			this.Background.gameObject.SetActive(true);
			base.Transform.gameObject.SetActive(true);
			this.Format.Set(Language.Tutorials[this.Tutorial.Data.ID]);
			switch (this.Tutorial.Data.ID)
			{
			// The steps listed here hide the button image. For other steps the button shows
			// Forward in game when a next step exists, Exit in game on the last step, and ExitMenu
			// outside the game.
			case 5:
			case 36:
			case 38:
			case 39:
			case 40:
			case 41:
			case 42:
			case 43:
			case 44:
			case 45:
			case 46:
			case 48:
			case 49:
			case 50:
			case 51:
				this.Button.enabled = false;
				break;
			default:
				this.Button.enabled = true;
				if (UI.Navigation.inGame)
				{
					if (this.Tutorial.Data.Next)
					{
						this.Button.sprite = Lib.Sprite.Forward;
					}
					else
					{
						this.Button.sprite = Lib.Sprite.Exit;
					}
				}
				else
				{
					this.Button.sprite = Lib.Sprite.ExitMenu;
				}
				break;
			}
			// ObjectID selects a child of Elements by index to highlight; zero or less hides and
			// forgets the previous highlight. A new highlight does not hide the old one here,
			// because Continue hides it before the next step opens.
			if (this.Tutorial.Data.ObjectID > 0)
			{
				this.currentElement = this.Elements.GetChild(this.Tutorial.Data.ObjectID).gameObject;
			}
			else if (this.currentElement != null)
			{
				this.currentElement.SetActive(false);
				this.currentElement = null;
			}
			// Anchors the box at the middle, top or bottom centre; y moves it 400 down from the
			// top edge or 450 up from the bottom edge.
			int y = 0;
			switch (this.Tutorial.Data.Position)
			{
			case _Tutorial._Position.Middle:
				this.RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
				this.RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
				y = 0;
				break;
			case _Tutorial._Position.Up:
				this.RectTransform.anchorMin = new Vector2(0.5f, 1f);
				this.RectTransform.anchorMax = new Vector2(0.5f, 1f);
				y = -400;
				break;
			case _Tutorial._Position.Down:
				this.RectTransform.anchorMin = new Vector2(0.5f, 0f);
				this.RectTransform.anchorMax = new Vector2(0.5f, 0f);
				y = 450;
				break;
			}
			this.RectTransform.anchoredPosition = new Vector2(0f, y);
			if (this.currentElement != null)
			{
				this.General.SetActive(true);
				this.currentElement.SetActive(true);
			}
		}

		internal override void RefreshLanguage()
		{
			this.StartName.text = Language.System.Tutorial.ToUpper();
			this.StartName.font = Language.Bold;
			this.ResumeName.text = Language.System.Resume.ToUpper();
			this.ResumeName.font = Language.Bold;
		}

		public void Continue()
		{
			// Ignored while Instance.RTurn is set.
			if (Instance.RTurn != null)
			{
				return;
			}
			if (this.currentElement)
			{
				this.currentElement.SetActive(false);
			}
			// Each step ID triggers the UI action that step asks for. For example, 39 opens week
			// index 2 of the selected calendar year, and 42, 44 and 50 invoke the first entry of
			// the interview's person, media or mission list.
			switch (this.Tutorial.Data.ID)
			{
			case 5:
				Instance.Game.Turn();
				break;
			case 7:
				this.EndTutorial();
				break;
			case 36:
			case 38:
				Instance.Game.OpenCalendar();
				break;
			case 39:
				Instance.Game.Calendar.Open(Instance.Game.Calendar.SelectedYear.Weeks[2]);
				break;
			case 40:
				Instance.Game.Calendar.currentWindow.PrepareInterview();
				break;
			case 41:
				(Instance.Game.Calendar.currentWindow.currentPage as UICalendarInterview).OpenPersons();
				break;
			case 42:
				(Instance.Game.Calendar.currentWindow.currentPage as UICalendarInterview).personList.Directory.GetChild(0).GetComponent<UIPersonElement>().Action();
				break;
			case 43:
				(Instance.Game.Calendar.currentWindow.currentPage as UICalendarInterview).OpenMedia();
				break;
			case 44:
				(Instance.Game.Calendar.currentWindow.currentPage as UICalendarInterview).mediaList.Directory.GetChild(0).GetComponent<UIMediaBox>().Action();
				break;
			case 45:
				Instance.Game.Calendar.SelectedConfirm();
				break;
			case 46:
				Instance.Game.Turn();
				break;
			case 48:
				Instance.Game.Turn();
				break;
			case 49:
				(Instance.Game.Calendar.currentWindow.currentPage as UICalendarInterview).OpenMissions();
				break;
			case 50:
				(Instance.Game.Calendar.currentWindow.currentPage as UICalendarInterview).missionList.Directory.GetChild(0).GetComponent<UIMissionBox>().Action();
				break;
			case 51:
				Instance.Game.Calendar.SelectedConfirm();
				break;
			}
			// When a next step exists the tutorial continues in Fix mode; on the last step the
			// window closes and the step is reported closed.
			if (this.Tutorial.Data.Next)
			{
				_Tutorial.Open(this.Tutorial.Data.Next.ID, _Tutorial._Type.Tutorial, _Tutorial._Option.Fix);
			}
			else
			{
				base.Close();
				_Tutorial.Close(this.Tutorial.Data);
			}
		}

		internal void OpenChoice()
		{
			// Marks the tutorial as offered and saves settings before showing the choice, then
			// locks navigation.
			Settings.Data.Tutorial = true;
			Settings.Save();
			this.Default();
			this.Selection.SetActive(true);
			base.gameObject.SetActive(true);
			this.Background.gameObject.SetActive(false);
			UI.Navigation.Lock();
			this.RefreshLanguage();
		}

		public void StartTutorial()
		{
			Instance.Data.Mode = Instance._Mode.Tutorial;
			// Clears and replans the country calendar before opening step 2.
			Instance.Country.Calendar.RemoveAll();
			Instance.Country.Calendar.Plan();
			_Tutorial.Open(2, _Tutorial._Type.Tutorial, _Tutorial._Option.Fix);
			this.Selection.SetActive(false);
		}

		internal void EndTutorial()
		{
			Instance.Data.Mode = Instance._Mode.Random;
			Settings.Data.Tutorial = true;
			Settings.Save();
		}

		public void SkipTutorial()
		{
			base.Close();
			this.Selection.SetActive(false);
			_Analytics.Add("tutorial_skip");
			this.Default();
		}

		public void Pause()
		{
			// Pause unlocks navigation while the game pauses, and Resume locks it again.
			Lib.UI.Game.Pause();
			UI.Navigation.Unlock();
		}

		internal static void Resume()
		{
			UI.Navigation.Lock();
		}

		internal void Default()
		{
			if (this.currentElement)
			{
				this.currentElement.SetActive(false);
			}
			this.Background.gameObject.SetActive(false);
			base.Transform.gameObject.SetActive(false);
			// Clearing Tutorial makes RefreshAlways return early until a new step is assigned.
			this.Tutorial = null;
			this.General.SetActive(false);
			_Tutorial.isActive = false;
			UI.Navigation.Unlock();
		}
	}
}
