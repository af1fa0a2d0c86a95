/*
 * Exposes an arrow RectTransform for a tutorial highlight, set in the inspector.
 */
using UnityEngine;

namespace Politics
{
	public class UITutorialElement : MonoBehaviour
	{
		public RectTransform Arrow;
	}
}
