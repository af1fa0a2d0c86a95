/*
 * Runs a parliamentary election. Open(2) calls routine_begin, which snapshots population and
 * turnout and clears the plenary. It then splits seats among parties above an amendment-chosen
 * vote threshold by largest remainder, and records per-party results. It also schedules the next
 * election and a _VotePerson two turns after it. routine_run then animates vote bars and turnout
 * frame by frame, and routine_end finalizes the plenary, notifies missions and autosaves. While
 * the election runs, Parliament.currentRoutine points at it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

namespace Politics
{
	[Serializable]
	public class _Election : _Element
	{
		[Serializable]
		internal class _Data
		{
			internal int partyID;

			internal int Lawmakers;

			internal float Percent;

			internal float PercentPast;

			internal _Data(_Party party)
			{
				partyID = party.ID;
				Percent = party.Voters;
				PercentPast = party.VotersElection;
				Lawmakers = party.Lawmakers.Count;
			}

			internal _Party Party
			{
				get
				{
					return Instance.World.Parties.Find((_Party x) => x.ID == partyID);
				}
			}
		}

		internal int Population;

		internal int Suffrage;

		internal int Turnout;

		internal List<_Data> Data;

		/// <summary>
		/// Display fields are not serialized. They exist only while the results animation runs or
		/// is shown.
		/// </summary>
		[NonSerialized]
		internal List<float> displayVotes;

		[NonSerialized]
		internal float displayTurnout;

		internal enum DisplayStatus { Drawing, Results }

		[NonSerialized]
		internal DisplayStatus displayStatus;

		/// <summary>
		/// When set, the player's party gains 0.8 to 1.5 voters at the start of the election. The
		/// same amount is queued for removal in three equal parts.
		/// </summary>
		internal bool votersPaid;

		internal override int uiID => 1;

		internal int votersCost => 70;

		[OnDeserializing]
		private void SetCountryRegionDefault(StreamingContext sc)
		{
		}

		public _Election()
		{
			Icon = new _Icon(16, 2);
		}

		internal override void Open(int id)
		{
			switch (id)
			{
			case 2:
			{
				Checked = true;
				routine_begin();
				int interval = 0;
				// The election interval is chosen from amendment 3. Result 6 gives 30 turns, 9
				// gives 35 and 19 gives 40. Result 5 and any unlisted value fall back to 25.
				switch (Instance.Country.CheckAmendment(3))
				{
				case 5:
				default:
					interval = 25;
					break;
				case 6:
					interval = 30;
					break;
				case 9:
					interval = 35;
					break;
				case 19:
					interval = 40;
					break;
				}
				// Replace mode makes these calls overwrite what the calendar holds at those turns.
				Instance.Country.Calendar.Add(new _Election(), Instance.Turn + interval, _Calendar.Mode.Replace);
				Instance.Country.Calendar.Add(new _VotePerson(), Instance.Turn + interval + 2, _Calendar.Mode.Replace);
				break;
			}
			// Reopening shows the final turnout without replaying the animation.
			case 4:
				displayTurnout = Turnout;
				break;
			}
		}

		internal override void routine_begin()
		{
			if (votersPaid)
			{
				float voters = _Random.Range(0.8f, 1.5f);
				Instance.Party.AddVoters(voters);
				Instance.Party.RemoveVotersQueue(0.5f, 0f, voters / 3f, voters / 3f, voters / 3f);
			}
			Instance.Country.Parliament.currentRoutine = this;
			// The plenary is rebuilt only when the seat amendment differs from the one it was last
			// built with. It is then emptied before seats are handed out again.
			if (Instance.Country.AmendmentSeats != Instance.Country.Constitution.Find((_Law x) => x.ID == 1).Amendments[0])
			{
				Instance.Country.AmendmentSeats = Instance.Country.Constitution.Find((_Law x) => x.ID == 1).Amendments[0];
				Instance.Country.Parliament.Plenary.Recreate();
			}
			Instance.Country.Parliament.Plenary.Empty();
			Population = Instance.Country.Population;
			Suffrage = Instance.Country.SuffrageCitizens.Count;
			Turnout = Instance.Country.TurnoutElectionCitizens.Count;
			Data = new List<_Data>();
			int threshold = 0;
			// The threshold comes from amendment 77. Results 21 to 27 map to 3, 4, 5, 6, 7, 8 and
			// 10. Any other result gives 0, which lets every active party in.
			switch (Instance.Country.CheckAmendment(77))
			{
			case 21:
				threshold = 3;
				break;
			case 22:
				threshold = 4;
				break;
			case 23:
				threshold = 5;
				break;
			case 24:
				threshold = 6;
				break;
			case 25:
				threshold = 7;
				break;
			case 26:
				threshold = 8;
				break;
			case 27:
				threshold = 10;
				break;
			}
			// Voters acts as a percentage here: parties at or above the threshold, sorted by share
			// descending.
			List<_Party> parties = Instance.Country.PartiesActive.FindAll((_Party x) => x.Voters >= threshold).OrderByDescending((_Party x) => x.Voters).ToList();
			List<List<float>> allocations = new List<List<float>>();
			int seatNumber = Instance.Country.Parliament.Plenary.SeatNumber;
			foreach (_Party party in parties)
			{
				// Each party first gets the floor of its exact quota. Each allocation row holds
				// ID, share and seats.
				int seats = _Math.RoundDown(seatNumber / 100f * party.Voters);
				allocations.Add(new List<float>
				{
					party.ID,
					party.Voters,
					seats
				});
			}
			// Largest-remainder correction. For example, with 10 seats and shares 46, 34 and 20,
			// the floors are 4, 3 and 2, leaving 1 seat. seatShare is 10, so the remainders are 6,
			// 4 and 0, and the 46% party gets the extra seat, ending with 5, 3 and 2.
			int remaining = seatNumber - Mathf.RoundToInt(allocations.Sum((List<float> x) => x[2]));
			float seatShare = 100f / seatNumber;
			if (remaining > 0)
			{
				// Ties on remainder go to the larger share. The modulo cycles the extra seats if
				// there are more of them than parties.
				allocations = allocations.OrderByDescending((List<float> x) => x[1] % seatShare).ThenByDescending((List<float> x) => x[1]).ToList();
				for (int i = 0; i < remaining; i++)
				{
					allocations[i % allocations.Count][2] += 1f;
				}
			}
			else if (remaining < 0)
			{
				// Surplus seats are taken back from the rows with the smallest remainders first.
				allocations = allocations.OrderBy((List<float> x) => x[1] % seatShare).ToList();
				for (int j = 0; j < Mathf.Abs(remaining); j++)
				{
					allocations[j % allocations.Count][2] -= 1f;
				}
			}
			foreach (List<float> allocation in allocations)
			{
				for (int k = 0; k < allocation[2]; k++)
				{
					parties.Find((_Party x) => x.ID == allocation[0]).AddLawmaker();
				}
			}
			// Results cover every active party, including those below the threshold. The election
			// baselines are recorded so the next election can show change.
			foreach (_Party party in Instance.Country.PartiesActive)
			{
				Data.Add(new _Data(party));
				party.VotersElection = party.Voters;
				party.LawmakersElection = party.Lawmakers.Count;
				party.ActivistsElection = party.Activists.Count;
			}
			// Results are listed alphabetically by acronym, not by vote share.
			Data = Data.OrderBy((_Data x) => x.Party.Acronym).ToList();
			Instance.Game.Refresh();
			Main.Engine.StartCoroutine(routine_data = routine_run());
		}

		protected override IEnumerator routine_run()
		{
			// max is the highest vote share. The loop runs until a counter rising by 10 per second
			// reaches it, so a top share of 40 animates for about 4 seconds.
			float max = Data.OrderByDescending((_Data x) => x.Percent).FirstOrDefault().Percent;
			displayTurnout = 0f;
			displayVotes = new List<float>();
			for (int i = 0; i < Data.Count; i++)
			{
				displayVotes.Add(0f);
			}
			float count = 0f;
			yield return _Routine.Wait01;
			while (count < max)
			{
				float step = Time.deltaTime * 10f;
				for (int j = 0; j < Data.Count; j++)
				{
					if (Data[j].Percent > displayVotes[j])
					{
						displayVotes[j] += step;
					}
					else
					{
						// A bar that has reached its value is snapped to the exact share, so it
						// never overshoots.
						displayVotes[j] = Data[j].Percent;
					}
				}
				// Turnout grows in proportion to the counter's progress toward max.
				displayTurnout = count / max * Turnout;
				count += step;
				Instance.Game.Calendar.currentWindow.currentPage.Refresh();
				yield return null;
			}
			displayStatus = DisplayStatus.Results;
			displayTurnout = Turnout;
			Instance.Game.Calendar.currentWindow.currentPage.Refresh();
			routine_end();
		}

		/// <summary>
		/// Also reached through routine_stop, so it must tolerate an animation that was cut short.
		/// </summary>
		protected override void routine_end()
		{
			Instance.Country.Parliament.Plenary.Refresh();
			Instance.Country.Parliament.currentRoutine = null;
			routine_data = null;
			_Mission.OnElection();
			Instance.Save(Instance._Type.Auto);
		}
	}
}
