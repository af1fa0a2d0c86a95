/*
 * Holds several game-data types that read and change the shared static Instance state and look up
 * rows in the Lib tables. A poll snapshots country figures when it is opened, and its price falls
 * the further its turn is from the current one. A research project gets a duration from the game
 * speed and the number of finished researches, and it lists the laws, missions, banks and polls
 * tied to its ID. Tutorials open as popups that chain through Next and remember which messages
 * were seen. An abstract vote gathers party and lawmaker choices, runs them as a timed coroutine,
 * then records results and autosaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
namespace Politics
{
	[Serializable]
	public class _Poll : _Element
	{
		/// <summary>
		/// For the vote-intention poll each row is a party ID followed by its ideology numbers
		/// ordered by ideology ID; the law polls add one-element rows holding a law ID.
		/// </summary>
		internal List<List<int>> intData;
		internal List<float> floatData;
		internal int ID;
		/// <summary>
		/// Only the ID is kept; Data finds the definition at Lib.Polls[ID - 1], so it relies on
		/// poll IDs matching their list position plus one.
		/// </summary>
		public _Poll(_PollData d)
		{
			ID = d.ID;
			intData = new List<List<int>>();
			floatData = new List<float>();
			Icon = new _Icon(16, 4);
		}
		internal override int uiID
		{
			get { return 7; }
		}
		//INTERNAL
		internal override void Open(int id)
		{
			// Only id 2 fills the lists, and nothing clears them first, so each further call with
			// id 2 appends another set of rows.
			if (id == 2)
			{
				// The poll ID chooses which country figure is recorded; the case comments give
				// each poll's subject.
				switch (ID)
				{
					case 1: //Vote Intentions
						foreach (_Party p in Instance.Country.PartiesActive)
						{
							List<int> l = new List<int> { p.ID };
							foreach (_Ideology i in p.Ideologies.OrderBy(x => x.ID))
								l.Add(i.Number);
							intData.Add(l);
						}
						break;
					case 6: //Age
						intData.Add(new List<int> { Instance.Country.Trends.presidentAge });
						break;
					case 2: //President
						floatData.Add(Instance.Country.Trends.presidentMan);
						break;
					case 4: //Support Law
						if (Instance.Country.AvailableLawsWrite.Count > 0)
						{
							List<_Law> l;
							// Random is asked for one or two laws with equal chance.
							if (_Random.Probability(0.5f)) l = Instance.Country.AvailableLawsWrite.Random(1);
							else l = Instance.Country.AvailableLawsWrite.Random(2);
							// Trends.lawsApprove is emptied before the new IDs go in, so it holds
							// only the laws picked by the latest opening of this poll.
							Instance.Country.Trends.lawsApprove.Clear();
							foreach (_Law g in l)
							{
								Instance.Country.Trends.lawsApprove.Add(g.ID);
								intData.Add(new List<int> { g.ID });
							}
						}
						break;
					case 5: //Remove Law
						if (Instance.Country.AvailableLawsRemove.Count > 0)
						{
							List<_Law> l;
							if (_Random.Probability(0.5f)) l = Instance.Country.AvailableLawsRemove.Random(1);
							else l = Instance.Country.AvailableLawsRemove.Random(2);
							// Trends.lawsRemove is emptied and refilled the same way, keeping only
							// this poll's picks.
							Instance.Country.Trends.lawsRemove.Clear();
							foreach (_Law g in l)
							{
								Instance.Country.Trends.lawsRemove.Add(g.ID);
								intData.Add(new List<int> { g.ID });
							}
						}
						break;
					case 3: //Party Preferences
						foreach (_Party p in Instance.Country.PartiesActive)
						{
							// intData and floatData grow together here, so the party ID at index i
							// goes with the voter figure at the same index.
							intData.Add(new List<int> { p.ID });
							floatData.Add(p.Voters);
						}
						break;
				}
				Checked = true;
			}
		}
		//STATIC
		internal static int Price(_PollData d, int turn)
		{
			// The distance counts in either direction; for example, a Normal poll (23) three turns
			// away costs 23 - 1 = 22, and a Cheap poll (15) seven or more turns away costs 15 - 5
			// = 10.
			int r = Math.Abs(turn - Instance.Turn);
			int r2 = d.Money;
			switch (r)
			{
				case 0: r2 += 2; break;
				case 1: r2 += 1; break;
				case 2: break;
				case 3: r2 -= 1; break;
				case 4: r2 -= 2; break;
				case 5: r2 -= 3; break;
				case 6: r2 -= 4; break;
				default: r2 -= 5; break;
			}
			return Math.Max(5, r2);
		}
		//REFERENCES
		internal _PollData Data
		{
			get { return Lib.Polls[ID - 1]; }
		}
	}
	[Serializable]
	public class _PollData : _Data
	{
		public enum _Cost
		{
			Cheap,
			Normal,
			Overpriced,
			Expensive,
		}
		//REFERENCES
		public _ResearchData Research;
		public _Cost Cost;
		//CONSTRUCTOR
		public _PollData()
		{
		}
		//DATA
		public int Money
		{
			get
			{
				switch (Cost)
				{
					case _Cost.Cheap:
					// Any Cost value not listed also gets the Cheap price of 15.
					default: return 15;
					case _Cost.Normal: return 23;
					case _Cost.Overpriced: return 32;
					case _Cost.Expensive: return 40;
				}
			}
		}
	}
	[Serializable]
	public class _Research : _Alert
	{
		internal const string Name = "_Research";
		public enum _Time
		{
			Short,
			Medium,
			Long,
			Eternal,
		}
		public enum _Era
		{
			First,
			Second,
			Third,
		}
		//ENUMERATORS
		internal enum AddMode
		{
			Start,
			Game,
		}
		//INTEGER
		internal int Progress; //Current research progress
		internal int Time; //Time of the research in weeks
		internal int TurnResearched;
		internal int ID; //Project ID
		//CONSTRUCTOR
		public _Research()
		{
			Time = 300;
		}
		public _Research(_ResearchData data)
		{
			ID = data.ID;
			// The base time and the amount added for each finished research depend on game speed;
			// for example, Normal speed with 4 finished researches gives 18 + 40 = 58 weeks.
			switch (Instance.Data.Speed)
			{
				case 0:
				default: Time = 18; Time += (int)(Instance.Country.Researches.Count * 10f); break; //Normal
				case 1: Time = 15; Time += (int)(Instance.Country.Researches.Count * 8f); break; //Faster
				case 2: Time = 13; Time += (int)(Instance.Country.Researches.Count * 6.5f); break; //Fastest
			}
			// The length tier then scales that base; a Medium project from 58 becomes Round(58 *
			// 1.15) = Round(66.7) = 67.
			switch (data.Time)
			{
				case _Time.Short: break;
				case _Time.Medium: Time = _Math.Round(Time * 1.15f); break;
				case _Time.Long: Time = _Math.Round(Time * 1.3f); break;
				case _Time.Eternal: Time = _Math.Round(Time * 1.5f); break;
			}
		}
		//DATA
		internal float Percent
		{
			// The float cast stops integer division, so progress 29 of 58 gives 50.
			get { return Progress / (float)Time * 100; }
		}
		public List<_MediaData> Media
		{
			get { return Instance.Country.Data.Media.FindAll(x => x.Research.ID == ID); }
		}
		//INTERNAL
		internal static void Add(_Research research, AddMode mode)
		{
			// A research whose ID is already in the country's list is ignored, so adding it twice
			// does not stamp it twice.
			if (!Instance.Country.Researches.Any(x => x.ID == research.ID))
			{
				research.TurnResearched = Instance.Turn;
				Instance.Country.Researches.Add(research);
				// Start mode only records the research; Game mode also raises it as an alert and
				// refreshes the game view.
				if (mode == AddMode.Game)
				{
					_Alert.Add(research);
					Instance.Game.Refresh();
				}
			}
		}
		internal _ResearchData Data
		{
			// Unlike polls and tutorials, research definitions are looked up by ID itself, not ID
			// - 1.
			get { return Lib.Researches[ID]; }
		}
		public List<_Law> Laws
		{
			get
			{
				// Every access builds new _Law objects, so changes made to them are not kept
				// between reads.
				List<_Law> l = new List<_Law>();
				foreach (_LawData d in Lib.Laws.Values)
				{
					if (d.Science.ID == ID)
					{
						// A law with an Exclusive list is offered only to the countries in it; an
						// empty list offers it to every country.
						if (d.Exclusive.Count > 0)
						{
							if (!d.Exclusive.Any(x => x.ID == Instance.Country.ID)) continue;
						}
						l.Add(new _Law(d));
					}
				}
				return l;
			}
		}
		public List<_Mission> Missions
		{
			get
			{
				List<_Mission> l = new List<_Mission>();
				foreach (_MissionData d in Lib.Missions.Values)
				{
					if (d.Research.ID == ID) l.Add(new _Mission(d, false));
				}
				return l;
			}
		}
		public List<_Bank> Banks
		{
			get
			{
				List<_Bank> l = new List<_Bank>();
				foreach (_BankData d in Lib.Banks)
				{
					// A bank is listed only when it belongs to this research and also names the
					// player's country.
					if (d.Countries.Any(x => x.ID == Instance.Country.ID) && d.Research.ID == ID) l.Add(new _Bank(d));
				}
				return l;
			}
		}
		public List<_Poll> Polls
		{
			get
			{
				List<_Poll> l = new List<_Poll>();
				foreach (_PollData d in Lib.Polls)
				{
					if (d.Research.ID == ID) l.Add(new _Poll(d));
				}
				return l;
			}
		}
		//DESERIALIZER
		[System.Runtime.Serialization.OnDeserializing]
		private void SetCountryRegionDefault(System.Runtime.Serialization.StreamingContext sc)
		{
		}
	}
	public class _ResearchData : _Data
	{
		//REFERENCES
		public _Research._Time Time;
		public _ResearchData Parent;
		public List<_CountryData> Countries;
		public _Ideology[] Ideologies;
		//CONSTRUCTOR
		public _ResearchData()
		{
		}
		//DATA
		public _ParameterData Parameter
		{
			get { return Lib.Parameters.FirstOrDefault(x => x.Research.ID == ID); }
		}
		public _BankData[] Banks
		{
			get { return Lib.Banks.Where(x => x.Research.ID == ID).ToArray(); }
		}
	}
	public class _ScenarioData : _Data
	{
		//REFERENCES
		public _CountryData Country;
		public _PartyData Party;
		public _ScenarioData()
		{
		}
	}
	[Serializable]
	public class _Time
	{
		//INTEGER
		public int startYear;
		public int endYear;
		//CONSTRUCTOR
		public _Time(int start)
		{
			startYear = start;
		}
		//INTERNAL
		internal bool Check(_Time time)
		{
			// The other span must start at or after this start and end strictly before this end;
			// for this 1900–2000, a span ending in 2000 fails. endYear stays 0 unless it is set
			// elsewhere.
			if ((time.startYear >= startYear) && (time.endYear < endYear)) return true;
			return false;
		}
	}
	public class _Tutorial
	{
		//ENUMERATORS
		public enum _Position
		{
			Middle,
			Up,
			Down,
		}
		public enum _Type
		{
			Tutorial,
			Message,
			Information,
		}
		public enum _Option
		{
			Normal,
			Fix,
		}
		internal static class Code
		{
			internal const int Parliament1 = 15, Parliament2 = 16, Parliament3 = 19, Elections3 = 20, Presidential1 = 21, Revolution3 = 33;
		}
		//BOOLEAN
		internal static bool isActive;
		//REFERENCES
		private readonly int ID;
		//CONSTRUCTOR
		internal _Tutorial(_TutorialData d)
		{
			ID = d.ID;
		}
		//DATA
		internal _TutorialData Data
		{
			get { return Lib.Tutorials[ID - 1]; }
		}
		//INTERNAL
		internal static void Open(int id, _Type type, _Option option)
		{
			// The ID is checked to exist before the lookup, but the lookup at id - 1 assumes
			// tutorial IDs match list positions.
			if (Lib.Tutorials.Any(x => x.ID == id))
			{
				_TutorialData d = Lib.Tutorials[id - 1];
				switch (type)
				{
					case _Type.Tutorial:
						// In the tutorial sequence, ID 2 turns isActive on and ID 7 turns it off,
						// each logging an analytics event.
						if (id == 2) { isActive = true; _Analytics.Add("tutorial_start"); }
						if (id == 7) { isActive = false; _Analytics.Add("tutorial_end"); }
						break;
					case _Type.Message:
						// A message that Settings marks as already seen is not shown again.
						if (Settings.Data.Messages.Any(x => x == d.ID)) return;
						break;
					case _Type.Information:
						break;
				}
				switch (option)
				{
					case _Option.Normal: break;
					// The Fix option locks navigation before the popup opens.
					case _Option.Fix: UI.Navigation.Lock(); break;
				}
				Lib.UI.Tutorial.Tutorial = new _Tutorial(d);
				Lib.UI.Tutorial.Open(Instance.Game);
			}
		}
		internal static void Close(_TutorialData h)
		{
			// The ID is recorded and settings are saved before any chained tutorial opens.
			Settings.Data.Messages.Add(h.ID);
			Settings.Save();
			// The next tutorial always opens with Fix, so navigation stays locked through the
			// whole chain.
			if (h.Next != null) Open(h.Next.ID, _Type.Tutorial, _Option.Fix);
			else Lib.UI.Tutorial.Default();
		}
	}
	public class _TutorialData : _Data
	{
		//INTEGER
		public _Tutorial._Position Position;
		public int ObjectID;
		//TEXT
		public string Description;
		//REFERENCES
		public _TutorialData Next;
		//CONSTRUCTOR
		public _TutorialData()
		{
		}
		//DATA
		internal string Text
		{
			// Each "$r" in the stored text becomes a line break.
			get { return Description.Replace("$r", "\n"); }
		}
	}
	[Serializable]
	public abstract class _Vote : _Element
	{
		internal List<_Person> Present;
		internal List<_Person> Absent;
		internal int Population;
		internal int Suffrage;
		internal int Turnout;
		protected abstract void vote_prepare();
		protected abstract void vote_initialize();
		protected abstract int vote_partyAI(_Party p);
		protected abstract void vote_relations(_Party p, int a);
		protected abstract void vote_lawmaker(_Person p, List<List<int>> partyChoices);
		protected abstract void vote_citizens();
		/// <summary>
		/// The display fields are not serialized, so vote_begin rebuilds them for each run.
		/// </summary>
		[NonSerialized] internal List<float> displayValues;
		[NonSerialized] internal float displayTurnout;
		[NonSerialized] internal int displayStatus;
		protected abstract void vote_routine_prepare();
		protected abstract int vote_routine_value();
		protected abstract void vote_routine_lawmaker(_Person p);
		protected abstract void vote_routine_citizen(float time);
		protected abstract void vote_results();
		internal abstract void DisplayAll();
		protected _Vote()
		{
		}
		internal void vote_begin(int playerChoice)
		{
			vote_prepare();
			displayTurnout = 0;
			displayValues = new List<float>();
			// Registering this vote as the parliament's current routine keeps it active until
			// routine_end clears it.
			Instance.Country.Parliament.currentRoutine = this;
			Checked = true;
			// Attendance and population figures are copied at the start, so later changes do not
			// affect this vote.
			Present = Instance.Country.Parliament.Plenary.Present;
			Absent = Instance.Country.Parliament.Plenary.Absent;
			Population = Instance.Country.Population;
			Turnout = Instance.Country.TurnoutPersonCitizens.Count;
			Suffrage = Instance.Country.SuffrageCitizens.Count;
			//Start
			vote_initialize();
			List<List<int>> choices = new List<List<int>>();
			foreach (_Party pa in Instance.Country.Parliament.Parties)
			{
				// Each choice row is [party ID, choice]; the player's party uses playerChoice and
				// every other party is asked vote_partyAI.
				if (pa == Instance.Party) choices.Add(new List<int> { pa.ID, playerChoice });
				else choices.Add(new List<int> { pa.ID, vote_partyAI(pa) });
			}
			//Lobby
			foreach (_Party pa in Instance.Country.Parliament.Parties)
			{
				// First finds a row for every party because the loop above built one per
				// parliament party.
				int a = choices.First(x => x[0] == pa.ID)[1];
				vote_relations(pa, a);
			}
			//Lawmaker
			foreach (_Person pe in Present)
				vote_lawmaker(pe, choices);
			//Route Prepare
			Instance.Game.RefreshTurn();
			vote_routine_prepare();
			// The animated phase starts from whatever enumerator routine_data holds once
			// vote_routine_prepare has run.
			Main.Engine.StartCoroutine(routine_data);
		}
		protected System.Collections.IEnumerator vote_routine_lawmakers()
		{
			yield return _Routine.Wait01;
			// Sorting by random keys shuffles the voting order of present lawmakers.
			List<_Person> random = Present.OrderBy(x => _Random.Value.Next()).ToList();
			// The 5 seconds are split across all seats; with 100 seats each vote waits 0.05 s, so
			// any absences make the run shorter.
			float votetime = 5f / Instance.Country.Parliament.Plenary.SeatNumber;
			foreach (_Person p in random)
			{
				vote_routine_lawmaker(p);
				Instance.Game.Calendar.currentWindow.currentPage.Refresh();
				yield return new UnityEngine.WaitForSeconds(votetime);
			}
			routine_end();
		}
		protected System.Collections.IEnumerator vote_routine_citizens()
		{
			float max = vote_routine_value();
			float count = 0;
			yield return _Routine.Wait01;
			while (count < max)
			{
				// Each frame moves max / 3 per second, so the count reaches max in about three
				// seconds whatever its size; when max is 0 the loop is skipped.
				float voteTime = UnityEngine.Time.deltaTime * (max * 10 / 30);
				vote_routine_citizen(voteTime);
				//RefreshLocal
				Instance.Game.Calendar.currentWindow.currentPage.Refresh();
				// Turnout on screen is set from the count before this frame's step is added.
				displayTurnout = (count / max) * Turnout;
				count += voteTime;
				yield return null;
			}
			// After the loop the display shows the final state and the full turnout, whatever
			// fraction the last frame reached.
			displayStatus = 1;
			displayTurnout = Turnout;
			Instance.Game.Calendar.currentWindow.currentPage.Refresh();
			routine_end();
		}
		protected override void routine_end()
		{
			//Finish
			vote_results();
			Instance.Game.Calendar.Simple.Refresh(Instance.Week);
			Instance.Country.Parliament.RefreshPanel();
			//Close Routine
			Instance.Country.Parliament.currentRoutine = null;
			routine_data = null;
			Instance.Game.Refresh();
			// The autosave runs last, after the routine is cleared, so the save holds the results
			// and no active routine.
			Instance.Save(Instance._Type.Auto);
		}
	}
}
