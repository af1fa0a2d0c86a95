/*
 * Base for calendar entries that can be opened, run as a coroutine and refunded. Subclasses fill
 * in routine_begin, routine_run and routine_end. They store the started coroutine in routine_data
 * so routine_stop can halt it and still run the end step.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Politics
{
	[Serializable]
	public abstract class _Element
	{
		protected bool Openend;

		internal bool Checked;

		internal int Turn;

		internal _Icon Icon;

		internal _Icon Mark;

		[NonSerialized]
		protected IEnumerator routine_data;

		internal int Expenditure;

		/// <summary>
		/// Looks up the calendar week for this element's turn on each access.
		/// </summary>
		internal _Week Week => Instance.Country.Calendar.GetWeek(Turn);

		internal abstract int uiID { get; }

		internal abstract void Open(int id);

		internal virtual void OnWeek()
		{
		}

		internal virtual void routine_begin()
		{
		}

		protected virtual IEnumerator routine_run()
		{
			yield break;
		}

		protected virtual void routine_end()
		{
		}

		/// <summary>
		/// The refund grows with the distance between the element's turn and now: 0 at distance 0,
		/// 30% at distance 1, rising by 10% each turn to 70% at 5 or more, truncated. Example:
		/// Expenditure 25 at distance 2 gives 10.
		/// </summary>
		internal virtual int Refund()
		{
			switch (Math.Abs(Turn - Instance.Turn))
			{
			case 0:
				return 0;
			case 1:
				return (int)(Expenditure * 0.3f);
			case 2:
				return (int)(Expenditure * 0.4f);
			case 3:
				return (int)(Expenditure * 0.5f);
			case 4:
				return (int)(Expenditure * 0.6f);
			default:
				return (int)(Expenditure * 0.7f);
			}
		}

		internal void routine_stop()
		{
			if (routine_data != null)
			{
				Main.Engine.StopCoroutine(routine_data);
			}
			// routine_end runs even when no coroutine was started.
			routine_end();
		}
	}
}
