/*
 * One tab of the party window that shows black-money figures and offers a wash action. Focus
 * enlarges and highlights the tab button, points help at entry 47, and builds the page on the
 * first focus or refreshes it after that. Refresh hides the laws and corruption rows when they are
 * zero and enables Wash only when the party's black balance covers washCost.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UIPartyBlack: UIElement {
		#region Variables (private)
		#endregion

		#region Variables (public)
		public UIParty Window;

		public Text Name;

		public Text CorruptionName;
		public Text CorruptionValue;
		public GameObject CorruptionObject;

		public Text LawsName;
		public Text LawsValue;
		public GameObject LawsObject;

		public Button WashButton;
		public Text WashName;
		public Text WashValue;

		public Button Button;
		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			Refresh();
		}

		internal override void Refresh() {
			if(Window.Party.BlackLaws > 0) {
				LawsObject.SetActive(true);
				LawsValue.text = Window.Party.BlackLaws.ToString();
			} else {
				LawsObject.SetActive(false);
			}
			if(Window.Party.BlackCorruption > 0) {
				CorruptionObject.SetActive(true);
				CorruptionValue.text = Window.Party.BlackCorruption.ToString();
			} else {
				CorruptionObject.SetActive(false);
			}
			WashValue.text = washCost.ToString();
			// The balance check reads Instance.Party, while the rows above read Window.Party.
			WashButton.interactable = Instance.Party.Black >= washCost ? true : false;
		}

		internal override void RefreshLanguage() {
			Name.text = Language.System.Black;
			Name.font = Language.Bold;
			CorruptionName.text = Language.System.Corruption;
			LawsName.text = Language.System.Laws;
			WashName.text = Language.System.Wash;
		}

		internal override void Focus() {
			Window.SetHelp(47);
			Button.image.rectTransform.sizeDelta = new Vector3(UIParty.buttonSizeMax, 0);
			Button.image.sprite = Window.Selected;
			if(!RefreshStarted) RefreshStart();
			else Refresh();
		}

		internal override void Unfocus() {
			Button.image.rectTransform.sizeDelta = new Vector3(UIParty.buttonSizeMin, 0);
			Button.image.sprite = Window.Normal;
		}
		#endregion

		#region Functions (public)
		public void Wash() {
			// The callback adds 10 money, raises country corruption by 2, refreshes the party view
			// and this tab, then autosaves.
			Instance.Party.RemoveBlack(washCost, () => {
				Instance.Party.AddMoney(10);
				Instance.Game.RefreshParty();
				Instance.Country.AddCorruption(2);
				Refresh();
				Instance.Save(Instance._Type.Auto);
			});
		}

		private int washCost {
			get {
				// The cost comes from the bracket index that _Math.Switch returns for country
				// corruption against the thresholds 20, 40, 60 and 80. Index 0 or any unlisted
				// value gives 35, and index 4 gives 15, so a higher index means a cheaper wash.
				switch(_Math.Switch(Instance.Country.Corruption, new float[] { 20, 40, 60, 80 })) {
					case 0:
					default: return 35;
					case 1: return 30;
					case 2: return 25;
					case 3: return 20;
					case 4: return 15;
				}
			}
		}
		#endregion
	}
}
