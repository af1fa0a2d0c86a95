/*
 * Window for one mission. It shows an icon based on type and status, the description, a law tile
 * for mission 6, reward rows, and Accept and Decline buttons for proposals. Accept makes the
 * mission active and adds 5 corruption. Decline removes 2 corruption and drops the mission from
 * the party. Both also clear the mission's alert.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UIMission: UIWindow {
		#region Variables (private)
		#endregion

		#region Variables (public)
		[NonSerialized]
		public _Mission Mission;
		public Image Icon;
		public UIFormat Format;
		public GameObject Reward;
		public Text RewardText;
		public GameObject RewardMoney;
		public Text RewardMoneyValue;
		public GameObject RewardBlack;
		public Text RewardBlackValue;
		public GameObject ExitObject;
		public GameObject AcceptObject;
		public GameObject DeclineObject;
		public Transform LawDirectory;
		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			Icon.sprite = Sprite(Mission);
			switch(Mission.ID) {
				case 3:
				case 4: Format.Set(Language.Missions[Mission.ID].Elements[1], Mission.Settings.Value.ToString()); break;
				default: Format.Set(Language.Missions[Mission.ID].Elements[0]); break;
			}
			switch(Mission.ID) {
				// Mission 6 builds a new _Law from the Lib.Laws entry at intData[0] and shows it
				// as a law tile under LawDirectory, initialized with this window as its owner.
				case 6: {
					var uiLaw = Instantiate(Lib.Prefab.LawBox, LawDirectory, false);
					uiLaw.Law = new _Law(Lib.Laws[Mission.intData[0]]);
					uiLaw.Initialize(this);
					break;
				}
			}
			// Only proposals hide Exit and show Accept and Decline. Other statuses leave the
			// buttons as they are.
			switch(Mission.Status) {
				case _Mission._Status.Proposal: {
					ExitObject.SetActive(false);
					AcceptObject.SetActive(true);
					DeclineObject.SetActive(true);
					break;
				}
			}
			// The reward header appears when either amount is positive. Each amount row is then
			// enabled on its own.
			if(Mission.Money > 0 || Mission.Black > 0) {
				Reward.SetActive(true);
				RewardText.text = Language.System.Reward;
				RewardText.font = Language.Bold;
			} else {
				Reward.SetActive(false);
			}
			if(Mission.Money > 0) {
				RewardMoney.SetActive(true);
				RewardMoneyValue.text = Mission.Money.ToString();
			}
			if(Mission.Black > 0) {
				RewardBlack.SetActive(true);
				RewardBlackValue.text = Mission.Black.ToString();
			}
		}
		#endregion

		#region Functions (internal)
		/// <summary>
		/// Victory missions have separate icons for proposal, active, completed and failed.
		/// Statement missions use one icon whatever their status. Other types show completed and
		/// failed icons, and any other status, Proposal included, gets the active icon.
		/// </summary>
		internal static Sprite Sprite(_Mission mission) {
			switch(mission.Data.Type) {
				case _Mission._Type.Victory:
					switch(mission.Status) {
						case _Mission._Status.Proposal: return UI.Sprite(6, 8);
						case _Mission._Status.Active:
						default: return UI.Sprite(6, 4);
						case _Mission._Status.Completed: return UI.Sprite(6, 6);
						case _Mission._Status.Failed: return UI.Sprite(6, 7);
					}
				case _Mission._Type.Statement: return UI.Sprite(6, 5);
				default:
					switch(mission.Status) {
						case _Mission._Status.Active:
						default: return UI.Sprite(6, 1);
						case _Mission._Status.Completed: return UI.Sprite(6, 2);
						case _Mission._Status.Failed: return UI.Sprite(6, 3);
					}
			}	
		}
		#endregion

		#region Functions (public)
		public void Accept() {
			Mission.Status = _Mission._Status.Active;
			Instance.Country.AddCorruption(5);
			Instance.Game.Alerts.Remove(Mission);
			Close();
		}

		public void Decline() {
			Close();
			Instance.Country.RemoveCorruption(2);
			Instance.Game.Alerts.Remove(Mission);
			// The declined mission is removed from the party's mission list entirely.
			Instance.Party.Missions.Remove(Mission);
		}

		public override void Close() {
			Lib.UI.Game.Windows.Remove(this);
			base.Close();
		}
		#endregion
	}
}
