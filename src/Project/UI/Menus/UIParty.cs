/*
 * Draggable party window with seven tabs. RefreshStart binds it to Instance.Party and opens the
 * main tab. Open switches tabs by unfocusing and hiding the old tab, then focusing and showing the
 * new one, and does nothing while a child window is open. Tabs read Party through their Window
 * field and use its Normal and Selected sprites and button size constants. SetHelp shows the help
 * button with an entry ID, and ResetHelp hides it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace Politics {
	public class UIParty : UIDrag {
		#region Variables (private)
		#endregion

		#region Variables (public)
		[System.NonSerialized]
		internal _Party Party;
		[System.NonSerialized]
		internal UIElement current;

		public UIPartyMain Main;
		public UIPartyMoney Money;
		public UIPartyBlack Black;
		public UIPartyMembers Members;
		public UIPartyRelations Relations;
		public UIPartyMissions Missions;
		public UIPartyMessages Messages;


		public Sprite Normal;
		public Sprite Selected;

		internal const float buttonSizeMin = 80;
		internal const float buttonSizeMax = 95;

		internal const float iconPosMin = 0;
		internal const float iconPosMax = 8;

		public Image PartyImage;
		public Image MemberImage;

		public Button HelpButton;
		/// <summary>
		/// Keeps the last value given to SetHelp; ResetHelp only hides the button.
		/// </summary>
		internal int helpID;

		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			Party = Instance.Party;
			PartyImage.sprite = Instance.Party.ColorData.Party;
			MemberImage.sprite = Instance.Party.ColorData.Man;
			Open(Main);
		}

		internal override void RefreshAlways() {
			// The messages tab can be used only when the party has messages. RefreshAlways
			// refreshes the current tab, so current must already be set, which RefreshStart does
			// by opening Main.
			Messages.Button.interactable = Instance.Party.Messages.Count > 0 ? true : false;
			current.Refresh();
			current.RefreshLanguage();
		}

		internal override void RefreshLanguage() {
			Main.RefreshLanguage();
			Money.RefreshLanguage();
			Black.RefreshLanguage();
			Members.RefreshLanguage();
			Relations.RefreshLanguage();
			Missions.RefreshLanguage();
			Messages.RefreshLanguage();
		}
		#endregion

		#region Functions (public)
		public void Open(UIElement element) {
			if(Windows.Count > 0) return;
			// Opening the tab that is already shown does nothing, so it is not unfocused and
			// refocused.
			if(current == element) return;
			// current is empty before the first Open, so there is nothing to hide yet.
			if(current) {
				current.Unfocus();
				current.gameObject.SetActive(false);
			}
			current = element;
			// Focus runs before the tab is activated, so its content is filled in before it
			// becomes visible.
			current.Focus();
			current.gameObject.SetActive(true);
		}

		internal override void Reset() {
			base.Reset();
			Main.Reset();
			Money.Reset();
			Black.Reset();
			Members.Reset();
			Relations.Reset();
			Missions.Reset();
			Messages.Reset();
		}

		internal void SetHelp(int id) {
			HelpButton.gameObject.SetActive(true);
			helpID = id;
		}

		internal void ResetHelp() {
			HelpButton.gameObject.SetActive(false);
		}

		public void Help() => _Tutorial.Open(helpID, _Tutorial._Type.Information, _Tutorial._Option.Normal);
		#endregion
	}
}
