/*
 * Main tab of the party window. RefreshStart sets the party's full name, icon and founding year
 * once, then calls Refresh. Refresh redraws the member and lawmaker counts, popularity, average
 * age, best vote share, elections, interviews and the top two ideologies. Focus clears the help
 * button, enlarges and highlights the tab button, and runs RefreshStart only the first time; after
 * that it only runs Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UIPartyMain: UIElement {
		#region Variables (private)
		#endregion

		#region Variables (public)
		public UIParty Window;

		public Text PartyName;
		public Image PartyIcon;

		public Image Button;

		public Text membersName;
		public Text membersValue;
		public Image membersIcon;

		public Text lawmakersName;
		public Text lawmakersValue;
		public Image lawmakersIcon;

		public Text popularityName;
		public Text popularityValue;

		public Text electionsName;
		public Text electionsValue;
		public Image electionsIcon;

		public Text interviewsName;
		public Text interviewsValue;
		public Image interviewsIcon;

		public Text ideologyName;
		public Image[] ideologyIcon;

		public Text maxPercentageName;
		public Text maxPercentageValue;

		public Text averageAgeName;
		public Text averageAgeValue;

		public Text FoundedName;
		public Text FoundedValue;
		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			PartyName.text = Window.Party.Fullname;
			PartyIcon.sprite = Window.Party.ColorData.Party;
			// Real parties use the start year from their data. Custom and random parties use the
			// first year in the country calendar. Any other type leaves the text unchanged.
			switch(Window.Party.Type) {
				case _Party._Type.Real: FoundedValue.text = Window.Party.Data.Time.startYear.ToString(); break;
				case _Party._Type.Custom:
				case _Party._Type.Random: FoundedValue.text = Window.Party.Country.Calendar.Years[0].Date.ToString(); break;
			}
			Refresh();
		}

		internal override void Refresh() {
			// A count row shows the number with a party-coloured icon when it is positive.
			// Otherwise it shows a dash and hides the icon.
			if(Window.Party.Activists.Count > 0) {
				membersIcon.gameObject.SetActive(true);
				membersValue.text = Window.Party.Activists.Count.ToString();
				membersIcon.sprite = Window.Party.ColorData.Man;
			} else {
				membersValue.text = "-";
				membersIcon.gameObject.SetActive(false);
			}
			if(Window.Party.Lawmakers.Count > 0) {
				lawmakersIcon.gameObject.SetActive(true);
				lawmakersValue.text = Window.Party.Lawmakers.Count.ToString();
				lawmakersIcon.sprite = Window.Party.ColorData.ManLawmaker;
			} else {
				lawmakersValue.text = "-";
				lawmakersIcon.gameObject.SetActive(false);
			}
			// "F1" formats with one decimal place, so 12.345 becomes "12.3" (the decimal separator
			// follows the current culture).
			popularityValue.text = Window.Party.Popularity.ToString("F1");
			averageAgeValue.text = Window.Party.Age.ToString("F1");
			maxPercentageValue.text = Window.Party.Stats.percentageMax.ToString("F1");
			// A zero elections or interviews stat shows a dash and hides its icon.
			if(Window.Party.Stats.elections != 0) {
				electionsIcon.gameObject.SetActive(true);
				electionsValue.text = Window.Party.Stats.elections.ToString();
			} else {
				electionsIcon.gameObject.SetActive(false);
				electionsValue.text = "-";
			}
			if(Window.Party.Stats.interviews != 0) {
				interviewsIcon.gameObject.SetActive(true);
				interviewsValue.text = Window.Party.Stats.interviews.ToString();
			} else {
				interviewsIcon.gameObject.SetActive(false);
				interviewsValue.text = "-";
			}
			// Up to two top-ranked ideologies are shown. The first slot stays active but is
			// cleared when there are none. The second slot is hidden unless there are at least
			// two.
			if(Window.Party.Ideologies.Count > 0) {
				ideologyIcon[0].sprite = Window.Party.RankIdeologies[0].Data.Sprite;
				if(Window.Party.Ideologies.Count > 1) {
					ideologyIcon[1].gameObject.SetActive(true);
					ideologyIcon[1].sprite = Window.Party.RankIdeologies[1].Data.Sprite;
				} else {
					ideologyIcon[1].gameObject.SetActive(false);
					// The sprite is cleared as well as hidden, so a hidden slot keeps no icon from
					// an earlier refresh.
					ideologyIcon[1].sprite = null;
				}
			} else {
				ideologyIcon[0].sprite = null;
				ideologyIcon[1].gameObject.SetActive(false);
				ideologyIcon[1].sprite = null;
			}
		}

		internal override void RefreshLanguage() {
			membersName.text = Language.System.Members;
			lawmakersName.text = Language.System.Lawmakers;
			popularityName.text = Language.System.Popularity;
			averageAgeName.text = Language.Description.AverageAge;
			maxPercentageName.text = Language.Description.MostVoters;
			FoundedName.text = Language.System.Founded;
			interviewsName.text = Language.System.Interviews;
			electionsName.text = Language.System.Elections;
			ideologyName.text = Language.System.Ideology;
			// The bold font comes from Language, so it is reapplied together with the texts.
			PartyName.font = Language.Bold;
		}

		internal override void Focus() {
			Window.ResetHelp();
			Button.rectTransform.sizeDelta = new Vector3(UIParty.buttonSizeMax, 0);
			Button.sprite = Window.Selected;
			if(!RefreshStarted) RefreshStart();
			else Refresh();
		}

		/// <summary>
		/// Returns the tab button to its small size and normal sprite. Open calls this before
		/// hiding the tab.
		/// </summary>
		internal override void Unfocus() {
			Button.rectTransform.sizeDelta = new Vector3(UIParty.buttonSizeMin, 0);
			Button.sprite = Window.Normal;
		}
		#endregion
	}
}
