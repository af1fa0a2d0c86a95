/*
 * Inserts the alert at the front of the player party's alerts and starts its movement coroutine.
 * An alert already in the list only gets its turn updated and its display refreshed.
 */
using System;
using System.Collections;

namespace Politics
{
	[Serializable]
	public class _Alert
	{
		internal int Turn;

		/// <summary>
		/// The running coroutine is not serialized, so a loaded alert has no Routine until Add runs
		/// it again.
		/// </summary>
		[NonSerialized]
		internal IEnumerator Routine;

		internal static void Add(_Alert a)
		{
			a.Turn = Instance.Turn;
			if (!Instance.Party.Alerts.Contains(a))
			{
				Instance.Party.Alerts.Insert(0, a);
				a.Routine = Instance.Game.Alerts.Move(a);
				Main.Engine.StartCoroutine(a.Routine);
			}
			else
			{
				Instance.Game.Alerts.Refresh(a);
			}
		}
	}
}
