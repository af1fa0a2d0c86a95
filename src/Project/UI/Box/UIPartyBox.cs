/*
 * Shows a party tile with its colour icon and name. Select invokes whatever Action the creator
 * assigned, because RefreshStart never sets it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UIPartyBox: UIElement {
		[NonSerialized]
		internal _Party Party;
		[NonSerialized]
		internal Action Action;

		#region Variables (private)
		#endregion

		#region Variables (public)
		public Button Button;
		public Image Icon;
		public Text Name;
		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			Icon.sprite = Party.ColorData.Party;
			Name.text = Party.Name;
		}
		#endregion

		public void Select() => Action();
	}
}
