/*
 * Moves a RectTransform into another's place and back. The constructor saves o's parent, sibling
 * index, anchors, position and size, then copies d's values onto o; Revert restores the saved
 * values. d itself is not changed.
 */
using UnityEngine;

namespace Politics
{
	public class UIMove
	{
		internal RectTransform o;

		internal Transform saveParent;
		internal int savedSiblingIndex;
		internal Vector2 savedAnchorMin;
		internal Vector2 savedAnchorMax;
		internal Vector2 savedAnchoredPosition;
		internal Vector2 savedSizeDelta;

		public UIMove(RectTransform o, RectTransform d)
		{
			this.o = o;

			saveParent = o.parent;
			savedSiblingIndex = o.GetSiblingIndex();
			savedAnchorMin = o.anchorMin;
			savedAnchorMax = o.anchorMax;
			savedAnchoredPosition = o.anchoredPosition;
			savedSizeDelta = o.sizeDelta;

			o.SetParent(d.parent, false);
			o.SetSiblingIndex(d.GetSiblingIndex());
			
			o.anchorMin = d.anchorMin;
			o.anchorMax = d.anchorMax;
			o.anchoredPosition = d.anchoredPosition;
			o.sizeDelta = d.sizeDelta;
		}

		internal void Revert()
		{
			o.SetParent(saveParent);
			o.SetSiblingIndex(savedSiblingIndex);

			o.anchorMin = savedAnchorMin;
			o.anchorMax = savedAnchorMax;
			o.anchoredPosition = savedAnchoredPosition;
			o.sizeDelta = savedSizeDelta;
		}
	}
}
