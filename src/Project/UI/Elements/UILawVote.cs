/*
 * Holds the icon and vote images of one vote tile. Size turns it into a square by giving the
 * minimum and preferred width and height the same value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UILawVote: UIElement {
		#region Variables (private)
		#endregion

		#region Variables (public)
		public Image Icon;
		public Image Vote;
		public LayoutElement Layout;
		#endregion

		#region Functions (internal)
		internal void Size(int size) {
			Layout.minWidth = size;
			Layout.minHeight = size;
			Layout.preferredHeight = size;
			Layout.preferredWidth = size;
		}
		#endregion
	}
}
