/*
 * Switches the scene into a desktop layout and back. Set moves Refresh1 into Refresh2's slot, puts
 * a Background copy behind each AddBackground window, hides the Deactivate objects and shows
 * itself; Reset undoes each step.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Politics
{
	public class UIDesktop : MonoBehaviour
	{
		public Transform System;
		public GameObject Background;
		public GameObject[] Deactivate;
		public UIWindow[] AddBackground;
		public RectTransform NewsDirectory;
		public RectTransform Refresh1, Refresh2;

		private List<GameObject> Backgrounds;
		private UIMove Refresh;

		internal void Set()
		{
			Refresh = new UIMove(Refresh1, Refresh2);

			Backgrounds = new List<GameObject>();

			foreach (UIWindow x in AddBackground)
			{
				GameObject o = Instantiate(Background, x.transform, false);
				// First sibling, so the background draws behind the window's content.
				o.transform.SetAsFirstSibling();
				Backgrounds.Add(o);
			}

			foreach (GameObject o in Deactivate) o.SetActive(false);

			gameObject.SetActive(true);
		}

		internal void Reset()
		{
			// The activeSelf guard keeps Reset from touching Refresh and Backgrounds, which are
			// null until Set runs.
			if (gameObject.activeSelf == true)
			{
				Refresh.Revert();

				for (int i = Backgrounds.Count - 1; i >= 0; i--)
				{
					DestroyImmediate(Backgrounds[i]);
				}

				foreach (GameObject o in Deactivate) o.SetActive(true);

				gameObject.SetActive(false);
			}
		}
	}
}
