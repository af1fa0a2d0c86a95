/*
 * Shows a poll's name, taken as the first of its localized elements, and runs the assigned Action
 * when selected; Action does nothing until replaced.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	public class UIPollBox : UIElement
	{
		[NonSerialized]
		internal _PollData Poll;

		public Text Name;

		public Button Button;

		[NonSerialized]
		internal Action Action = delegate()
		{
		};

		internal override void RefreshStart()
		{
			RefreshLanguage();
		}

		internal override void RefreshLanguage()
		{
			this.Name.text = Language.Polls[this.Poll.ID].Elements[0];
		}

		public void Select()
		{
			this.Action();
		}
	}
}
