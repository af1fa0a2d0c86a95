/*
 * Window that shows one message. It sets the date from the message's turn, then a subject and body
 * chosen by Message.ID. Each ID enables only the panels it needs (free text, person, one or two
 * parties with an arrow, money, or reward) and reads its arguments from Message.Data, looking up
 * persons and parties by ID. Close takes the window off the game's window list. Remove also
 * deletes the message from both message lists and refreshes the party window's focused tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UIMessage: UIWindow {
		#region Variables (private)
		#endregion

		#region Variables (public)
		public Text Subject;

		[NonSerialized]
		internal _Message Message;

		public GameObject FormatObject;
		public UIFormat Format;
		public Text Date;
		
		public GameObject Person;
		public Text PersonName;
		public Image PersonIcon;

		public GameObject Party;
		public Text PartyName;
		public Image PartyIcon;

		public GameObject Party2;
		public Text PartyName2;
		public Image PartyIcon2;

		public GameObject Money;
		public Text MoneyValue;

		public GameObject Popularity;
		public Text PopularityValue;

		public GameObject Experience;
		public Text ExperienceValue;

		public GameObject Reward;
		public GameObject Arrow;
		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			// The turn maps to a calendar week, and the date reads the week ID, a dot, then the
			// year. For example, week 12 of 1990 gives "12.1990".
			var week = Instance.Country.Calendar.GetWeek(Message.Turn);
			Date.text = week.ID + "." + week.Year.Date;
			// An ID with no case here sets only the date and the subject font.
			switch(Message.ID) {
				case 0:
					Subject.text = "Test";
					FormatObject.SetActive(true);
					Format.Set("This is just a test");
					break;
				case 1: {
					Subject.text = Language.Messages[Message.ID].Elements[0];
					// Data[0] holds a person ID and Data[1] a party ID.
					var person = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]);
					var party = Instance.Country.Parties.Find(x => x.ID == Message.Data[1]);
					Person.SetActive(true);
					PersonName.text = person.Name;
					PersonIcon.sprite = person.Sprite;
					break;
				}
				// Shows the person together with two parties: the party found from Data[1], an
				// arrow, then the person's current party. The person's portrait is hidden.
				case 2: {
					Subject.text = Language.Messages[Message.ID].Elements[0];
					var person = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]);
					var party = Instance.Country.Parties.Find(x => x.ID == Message.Data[1]);
					Person.SetActive(true);
					PersonName.text = person.Name;
					PersonIcon.gameObject.SetActive(false);
					Party.SetActive(true);
					PartyName.text = party.Name;
					PartyIcon.sprite = party.ColorData.Party;
					Arrow.SetActive(true);
					Party2.SetActive(true);
					PartyName2.text = person.Party.Name;
					PartyIcon2.sprite = person.Party.ColorData.Party;
					break;
				}
				case 3:
					Subject.text = Language.Messages[Message.ID].Elements[0];
					FormatObject.SetActive(true);
					Format.Set(Language.Ideologies[Message.Data[0]].Elements[0]);
					break;
				case 4:
					Subject.text = Language.Messages[Message.ID].Elements[0];
					FormatObject.SetActive(true);
					Format.Set("$i9.0 " + Language.Banks[Message.Data[0]]);
					break;
				case 5:
					Subject.text = Language.Messages[Message.ID].Elements[0];
					FormatObject.SetActive(true);
					// The country name is joined directly to the second text element, with no
					// separator added.
					Format.Set(Language.Countries[Instance.Country.ID] + Language.Messages[Message.ID].Elements[1]);
					break;
				case 6:
					Subject.text = Language.Messages[Message.ID].Elements[0];
					FormatObject.SetActive(true);
					Format.Set(Language.Messages[Message.ID].Elements[1]);
					Money.SetActive(true);
					// Data[0] is shown as the money amount.
					MoneyValue.text = Message.Data[0].ToString();
					break;
				case 7:
					Subject.text = Language.Messages[Message.ID].Elements[0];
					Person.SetActive(true);
					// The name is followed by the age in parentheses, so a person aged 45 gives
					// "Name (45)".
					PersonName.text = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]).Name + " (" + Instance.Country.Persons.Find(x => x.ID == Message.Data[0]).Age + ")";
					PersonIcon.sprite = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]).Sprite;
					break;
				case 8: {
					Subject.text = Language.Messages[Message.ID].Elements[0];
					var party = Instance.Country.Parties.Find(x => x.ID == Message.Data[0]);
					FormatObject.SetActive(true);
					// party.Sprite is placed in front of the party name, and both go into a single
					// format string.
					Format.Set(party.Sprite + party.Name);
					break;
				}
				case 9:
					Subject.text = Language.Messages[Message.ID].Elements[0];
					Person.SetActive(true);
					PersonName.text = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]).Name;
					PersonIcon.sprite = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]).Sprite;
					// The reward panel always appears. Popularity comes from Data[1] and
					// experience from Data[2], and each is shown only when positive.
					Reward.SetActive(true);
					if(Message.Data[1] > 0) {
						Popularity.SetActive(true);
						PopularityValue.text = Message.Data[1].ToString();
					}
					if(Message.Data[2] > 0) {
						Experience.SetActive(true);
						ExperienceValue.text = Message.Data[2].ToString();
					}
					break;
				case 10: {
					Subject.text = Language.Messages[Message.ID].Elements[0];
					var person = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]);
					Person.SetActive(true);
					PersonName.text = person.Name;
					PersonIcon.sprite = person.Sprite;
					break;
				}
				case 11: {
					Subject.text = Language.Messages[Message.ID].Elements[0];
					var party = Instance.Country.Parties.Find(x => x.ID == Message.Data[0]);
					Party.SetActive(true);
					PartyName.text = party.Name;
					PartyIcon.sprite = party.ColorData.Party;
					break;
				}
				case 12:
					Subject.text = Language.Messages[Message.ID].Elements[0];
					Person.SetActive(true);
					PersonName.text = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]).Name + " (" + Instance.Country.Persons.Find(x => x.ID == Message.Data[0]).Age + ")";
					PersonIcon.sprite = Instance.Country.Persons.Find(x => x.ID == Message.Data[0]).Sprite;
					break;
			}
			Subject.font = Language.Bold;
		}
		#endregion

		#region Functions (public)
		/// <summary>
		/// The window leaves the game's window list before the base close runs.
		/// </summary>
		public override void Close() {
			Lib.UI.Game.Windows.Remove(this);
			base.Close();
		}
		
		/// <summary>
		/// Closes the window, removes the message from both Instance.Game.Party.Messages and
		/// Instance.Party.Messages, then refreshes the party window's focused tab so the list
		/// reflects the removal.
		/// </summary>
		public void Remove() {
			Close();
			Instance.Game.Party.Messages.Remove(Message);
			Instance.Party.Messages.Remove(Message);
			Instance.Game.Party.RefreshFocused();
		}
		#endregion
	}
}
