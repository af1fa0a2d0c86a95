/*
 * Holds the simulated state of one country and advances it week by week and year by year:
 * citizens, parties, laws and amendments, research, budget, corruption, turnout and yearly
 * statistics. For the player's country, Initialize builds citizens, parameters, laws, parliament,
 * calendar and starting parties, and then EndWeek and EndYear update them. The nested _Trends
 * object fires timed random happenings, each behind its own cooldown. Other countries on which
 * Initialize runs get the lighter nested _AI, which keeps its own population, happiness and
 * parameter values for ranks and the yearbook. Most derived figures, such as happiness, budget
 * balance, turnout and democracy, are getters recomputed from the current lists on every read, and
 * after a save is read, Load must run to rebuild the scene object and the back-references that
 * serialization skips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;

using UnityEngine;

namespace Politics {
  /// <summary>
  /// Serializable so a save can hold the country. Fields marked NonSerialized are not stored, so
  /// Load and the OnDeserializing hook below have to restore them.
  /// </summary>
  [System.Serializable]
  public class _Country {
    /// <summary>
    /// Scene transform that groups this country's objects under the engine's country directory. It
    /// is not saved, so both the constructor and Load create it.
    /// </summary>
    [System.NonSerialized]
    internal Transform Directory;
    internal _Calendar Calendar;
    internal _Parliament Parliament;

    internal List<_Party> Parties;

    internal List<_Law> Laws;
    /// <summary>
    /// Set in Initialize to the first amendment of the constitutional law with ID 1, so it depends
    /// on that law having received an amendment from the country's amendment data.
    /// </summary>
    internal _Amendment AmendmentSeats;

    /// <summary>
    /// Raised by one in ResearchCheck each time a research with a non-positive ID completes, and
    /// copied into the yearbook every year.
    /// </summary>
    internal int Points;

    internal List<_Event> Events;

    /// <summary>
    /// Key into Lib.Countries and into the world rank lists; readonly, so it is fixed at
    /// construction.
    /// </summary>
    internal readonly int ID;

    /// <summary>
    /// Only created for countries that are not Instance.Country; player-only members such as Trends
    /// and Parliament stay unset on those.
    /// </summary>
    internal _AI AI;

    [System.Serializable]
    public class _AI {
      [System.NonSerialized]
      internal _Country Country;

      /// <summary>
      /// Kept apart from _Country.Population, which counts Citizens. This value grows only in
      /// EndWeek and is what AddYearbookAI records.
      /// </summary>
      internal int Population;
      internal int Happiness;
      internal int Budget;
      internal int Corruption;

      /// <summary>
      /// Each inner list is a pair: [0] is a parameter ID from Lib.Parameters and [1] is its
      /// current level, kept between 0 and Instance.World.maxParameter by EndWeek.
      /// </summary>
      internal List<List<int>> Parameters;

      internal int BehaviourID;

      /// <summary>
      /// Builds a new _Behaviour from BehaviourID on every read, so nothing stored on the returned
      /// object survives between reads.
      /// </summary>
      internal _Behaviour Behaviour {
        get { return new _Behaviour(BehaviourID); }
      }
      public class _Behaviour {
        internal const int Length = 3;

        public _Behaviour(int mode) {
          switch (mode) {
            default: break;
            case 1: break;
            case 2: break;
            case 3: break;
          }
        }
      }

      /// <summary>
      /// Must run after the owner's Parties list exists, because it appends to it. It selects the
      /// country's real parties whose active years contain the game's start year, the same filter
      /// the player branch uses for startParties.
      /// </summary>
      internal void Initialize(_Country c) {
        Country = c;

        var Parties = Politics.Parties.All
          .Where(x => x.Data.Country.ID == Country.ID)
          .Where(x => x.Type == _Party._Type.Real)
          .Where(x => x.Data.Time.startYear <= Instance.Data.startYear)
          .Where(x => x.Data.Time.endYear >= Instance.Data.startYear)
          .ToList();

        // The AI adds parties straight to Country.Parties and calls Initialize, bypassing
        // AddParty. So no starting money, colour change, activists or member stats are applied
        // here.
        foreach (_Party party in Parties.DeepClone()) {
          Country.Parties.Add(party);
          party.Initialize(Country);
        }

        Population = Country.Data.Population;

        // Each parameter starts at the value _Random.Range(0, 2) returns; EndWeek then moves it
        // one step at a time.
        Parameters = new List<List<int>>(); {
          foreach (_ParameterData id in Lib.Parameters)
            Parameters.Add(new List<int> { id.ID, _Random.Range(0, 2) });
        }

        // _Behaviour.Length (3) is passed as the upper argument of the draw.
        BehaviourID = _Random.Range(0, _Behaviour.Length);
      }

      /// <summary>
      /// Chance of population growing by one this week. It starts at 0.3 and is multiplied by
      /// factors for population rank, point rank, difficulty and happiness. At the strongest
      /// setting of each it is 0.3 × 1.1 × 1.1 × 1.08 × 1.25 ≈ 0.49.
      /// </summary>
      internal void EndWeek() {
        float probability = 0.3f;
        // Rank factors are skipped in the first year, when the world rank lists may not reflect
        // play yet.
        if (Instance.Year > 1) {
          switch (_Math.Switch(Country.RankPopulation, 2, 4, 6, 8, 10)) {
            case 0: probability *= 1.1f; break;
            case 1: probability *= 1.06f; break;
            case 2: probability *= 1.03f; break;
            case 3: probability *= 0.97f; break;
            case 4: probability *= 0.95f; break;
            case 5: probability *= 0.9f; break;
          }

          switch (_Math.Switch(Country.Rank, 2, 4, 6, 8, 10)) {
            case 0: probability *= 1.1f; break;
            case 1: probability *= 1.06f; break;
            case 2: probability *= 1.03f; break;
            case 3: probability *= 0.97f; break;
            case 4: probability *= 0.95f; break;
            case 5: probability *= 0.9f; break;
          }
        }

        // Difficulty only ever raises the chance, from ×1 at M1 up to ×1.08 at M7.
        switch (Instance.Difficulty.Main) {
          case _Difficulty._Main.M1: probability *= 1f; break;
          case _Difficulty._Main.M2: probability *= 1.02f; break;
          case _Difficulty._Main.M3: probability *= 1.04f; break;
          case _Difficulty._Main.M4: probability *= 1.05f; break;
          case _Difficulty._Main.M5: probability *= 1.06f; break;
          case _Difficulty._Main.M6: probability *= 1.07f; break;
          case _Difficulty._Main.M7: probability *= 1.08f; break;
        }

        // Country.Happiness for an AI country returns this object's Happiness, which is reassigned
        // just below. So growth here uses the value drawn in the previous week.
        switch (_Math.Switch(Country.Happiness, -2, -1, 0, 2, 4, 6, 8)) {
          case 0: probability *= 0.7f; break;
          case 1: probability *= 0.8f; break;
          case 2: probability *= 0.9f; break;
          case 3: probability *= 1f; break;
          case 4: probability *= 1.1f; break;
          case 5: probability *= 1.15f; break;
          case 6: probability *= 1.2f; break;
          case 7: probability *= 1.25f; break;
        }

        if (_Random.Probability(probability))
          Population++;

        // AI happiness is redrawn every week with no memory of earlier weeks.
        Happiness = _Random.Range(-5, 5);

        // Each parameter has a 30% chance per week to move. Up is more likely for countries with a
        // better point rank from the second year on: the base is 0.5, rising to 0.6 for the top
        // bucket and falling to 0.4 for the bottom one.
        for (int a = 0; a < Parameters.Count; a++) {
          if (_Random.Probability(0.3f)) {
            // probability is reused from the population step above, so it must be reset here
            // before the rank adjustments are added.
            probability = 0.5f;
            if (Instance.Year > 1) {
              switch (_Math.Switch(Country.Rank, 2, 4, 6, 8, 10)) {
                case 0: probability += 0.1f; break;
                case 1: probability += 0.06f; break;
                case 2: probability += 0.04f; break;
                case 3: probability -= 0.04f; break;
                case 4: probability -= 0.06f; break;
                case 5: probability -= 0.1f; break;
              }
            }

            // Upward steps are capped at Instance.World.maxParameter and downward steps stop at 0,
            // so a level always stays in that range.
            if (_Random.Probability(probability)) {
              Parameters[a][1]++;
              if (Parameters[a][1] > Instance.World.maxParameter)
                Parameters[a][1] = Instance.World.maxParameter;
            } else {
              Parameters[a][1]--;
              if (Parameters[a][1] < 0)
                Parameters[a][1] = 0;
            }
          }
        }

        // Budget and corruption are not simulated for AI countries; they are reset to fixed values
        // each week, and those values go into the yearbook.
        Budget = 100;
        Corruption = 50;
      }

      /// <summary>
      /// Runs before fields are read back from a save; it sets nothing for the AI.
      /// </summary>
      [OnDeserializing]
      private void SetCountryRegionDefault(StreamingContext sc) { }
    }

    /// <summary>
    /// Creates only the empty containers and the scene object. Game data such as citizens, laws and
    /// parties is filled later by Initialize, or restored from a save and then completed by Load.
    /// </summary>
    public _Country(_CountryData d) {
      this.ID = d.ID;

      // The GameObject is named after the country's data name and parented under the engine's
      // country directory.
      Directory = new GameObject(d.Name).transform;
      Directory.parent = Main.Engine.CountryDirectory;

      this.Citizens = new List<_Citizen>();
      this.Parties = new List<_Party>();

      this.Laws = new List<_Law>();
      this.Researches = new List<_Research>();

      this.Events = new List<_Event>();

      this.Credits = new List<_Bank>();

      this.PersonsMission = new List<List<int>>();
      this.PersonsAbsence = new List<List<int>>();
      this.PersonsAssassination = new List<List<int>>();

      this.PopulationBalance = new _Random._Data();
      this.LifeExpectancyValues = new List<float>();
    }

    /// <summary>
    /// The 1-based position of this country in the world's points ranking. If the country is
    /// missing from that list, FindIndex gives -1, so the result is 0.
    /// </summary>
    internal int Rank {
      get {
        return Instance.World.RankPoints.FindIndex(x => x.ID == this.ID) + 1;
      }
    }
    internal int RankPopulation {
      get {
        return Instance.World.RankPopulation.FindIndex(x => x.ID == this.ID) + 1;
      }
    }
    internal int RankHappiness {
      get {
        return Instance.World.RankHappiness.FindIndex(x => x.ID == this.ID) + 1;
      }
    }
    /// <summary>
    /// Active parties sorted by voters, highest first. It is a new list each call, so sorting does
    /// not touch Parties.
    /// </summary>
    internal List<_Party> RankPartiesVoters {
      get {
        return PartiesActive.OrderByDescending(x => x.Voters).ToList();
      }
    }
    internal List<_Party> RankPartiesLawmakers {
      get {
        return PartiesActive.OrderByDescending(x => x.Lawmakers.Count).ToList();
      }
    }
    /// <summary>
    /// Builds fresh _Ideology objects whose Number is the count of citizens holding that ideology.
    /// Ideologies with no citizens are left out, and the rest are sorted largest first.
    /// </summary>
    internal List<_Ideology> RankIdeologies {
      get {
        var temp = new List<_Ideology>();

        foreach (_Ideology i in Ideologies)
          if (Citizens.Any(x => x.ideologyID == i.ID))
            temp.Add(new _Ideology(Citizens.Count(x => x.ideologyID == i.ID), i.Data));

        return temp.OrderByDescending(x => x.Number).ToList();
      }
    }

    /// <summary>
    /// Every other country in the world, freshly collected as an array on each read.
    /// </summary>
    internal _Country[] Competitors {
      get {
        return Instance.World.Countries.FindAll(x => x != this).ToArray();
      }
    }
    /// <summary>
    /// Parties split by status. Both lists are rebuilt from Parties on each read, so changes to
    /// them are not kept.
    /// </summary>
    internal List<_Party> PartiesActive {
      get {
        return Parties.FindAll(x => x.Status == _Party._Status.Active);
      }
    }
    internal List<_Party> PartiesInactive {
      get {
        return Parties.FindAll(x => x.Status == _Party._Status.Inactive);
      }
    }

    #region MEDIA
    /// <summary>
    /// Media outlets from the country data, limited to those whose research has been completed.
    /// </summary>
    public List<_MediaData> Media {
      get {
        return Data.Media.FindAll(x => Researches.Any(y => y.ID == x.Research.ID));
      }
    }

    /// <summary>
    /// Unlike Media, polls come from the global library rather than the country data, again limited
    /// by completed research.
    /// </summary>
    public List<_PollData> Polls {
      get { return Lib.Polls.Where(x => Researches.Any(y => y.ID == x.Research.ID)).ToList(); }
    }
    #endregion

    #region LAW
    /// <summary>
    /// Each entry is [law ID, weeks left]. A law listed here cannot be proposed, removed or changed
    /// through the Available* lists. EndWeek counts the weeks down and drops an entry when it
    /// reaches zero.
    /// </summary>
    internal List<List<int>> VotesCooldown;

    /// <summary>
    /// A law's Time counts down the weeks until it takes effect. Only laws with Time 0 count as
    /// active for happiness, budget, research and amendment checks.
    /// </summary>
    internal List<_Law> LawsActive {
      get { return Laws.FindAll(x => x.Time == 0); }
    }

    /// <summary>
    /// Laws are split by type: CONSTITUTIONAL laws form the constitution, and every other type is
    /// ordinary. These getters include laws still waiting for Time to reach 0.
    /// </summary>
    internal List<_Law> Constitution {
      get { return Laws.FindAll(x => x.Data.Type == _Law._Type.CONSTITUTIONAL); }
    }
    internal List<_Law> ConstitutionActive {
      get { return Constitution.FindAll(x => x.Time == 0); }
    }

    internal List<_Law> Ordinary {
      get { return Laws.FindAll(x => x.Data.Type != _Law._Type.CONSTITUTIONAL); }
    }
    internal List<_Law> OrdinaryActive {
      get { return Ordinary.FindAll(x => x.Time == 0); }
    }
    #endregion

    #region EVENT 
    /// <summary>
    /// Events whose TurnsLeft is still above zero.
    /// </summary>
    internal List<_Event> EventsActive {
      get { return Events.FindAll(x => x.TurnsLeft > 0); }
    }
    #endregion

    #region HAPPINESS
    /// <summary>
    /// For the player's country, happiness is the sum of all parameter values plus the law, event
    /// and difficulty terms. For example, parameters totalling 4 with laws +2, events -1 and
    /// difficulty M1 (+2) give 7.
    /// </summary>
    internal int Happiness {
      get {
        if (Instance.Country == this) {
          int a = 0;

          foreach (_Parameter id in Parameters)
            a += id.Value;

          a += HappinessLaws;
          a += HappinessEvents;
          a += HappinessDifficulty;

          return a;
        } else {
          // Other countries report the AI's weekly random value.
          return AI.Happiness;
        }
      }
    }

    internal int HappinessLaws {
      get { return LawsActive.Sum(x => x.happiness); }
    }
    internal int HappinessEvents {
      get { return Events.Sum(x => x.happiness); }
    }

    /// <summary>
    /// Easier difficulties add a fixed bonus: 2 at M1, 1 at M2 to M4, 0 from M5 on.
    /// </summary>
    internal int HappinessDifficulty {
      get {
        switch (Instance.Difficulty.Main) {
          case _Difficulty._Main.M1: return 2;
          case _Difficulty._Main.M2: return 1;
          case _Difficulty._Main.M3: return 1;
          case _Difficulty._Main.M4: return 1;
          case _Difficulty._Main.M5: return 0;
          case _Difficulty._Main.M6: return 0;
          case _Difficulty._Main.M7: return 0;
          default: return 0;
        }
      }
    }
    #endregion

    #region EVENT
    /// <summary>
    /// System events that list this country and whose required science has been researched.
    /// set_events draws from this list.
    /// </summary>
    internal List<_EventData> AvailableEvents {
      get {
        return Lib.Events
          .Where(x => x.Type == _Event._Type.System)
          .Where(x => x.Countries.Any(y => y.ID == this.ID))
          .Where(x => Researches.Any(y => y.ID == x.Science.ID))
          .ToList();
      }
    }
    #endregion

    #region INITIALIZATION
    /// <summary>
    /// Sets up a country at the start of a new game. The player branch is long and ordered:
    /// citizens must exist before parameters and demands, laws before AmendmentSeats, and the
    /// calendar and parliament before parties are added.
    /// </summary>
    internal void Initialize() {
      // Yearbook lists are created for both branches, because both end by appending the first
      // year's record.
      InitializeYearbook();

      RelationsParties = new _Relations();
      // Only the player's country gets citizens, laws, research, parliament and trends. Every
      // other country takes the _AI branch at the end.
      if (Instance.Country == this) {
        // Parties
        TurnoutTrend = Data.Turnout;
        AvailableCitizens = new List<_Person>();

        // Unassigned Citizens
        AddAvailableCitizens();

        // Citizens
        var startParties = Politics.Parties.All
          .Where(x => x.Data.Country.ID == this.ID)
          .Where(x => x.Type == _Party._Type.Real)
          .Where(x => x.Data.Time.startYear <= Instance.Data.startYear)
          .Where(x => x.Data.Time.endYear >= Instance.Data.startYear)
          .ToList();
        // Work table: column 0 holds each library ideology's ID, and column 1 holds its summed
        // weight across the starting parties.
        var Ideologies = new int[Lib.Ideologies.Length, 2];

        this.Ideologies = new List<_Ideology>();

        float population = Data.Population;
        for (int a = 0; a < Lib.Ideologies.Length; a++) {
          Ideologies[a, 0] = Lib.Ideologies[a].ID;
          foreach (_Party b in startParties) {
            // Only positive weights are added, so a party's negative stance on an ideology cannot
            // lower that ideology's share.
            if (b.Ideologies.First(x => x.ID == Lib.Ideologies[a].ID).Number > 0)
              Ideologies[a, 1] += b.Ideologies.First(x => x.ID == Lib.Ideologies[a].ID).Number;
          }

          this.Ideologies.Add(new _Ideology(Ideologies[a, 1], Lib.Ideologies[a]));
        }

        foreach (_Ideology b in this.Ideologies) {
          // Each ideology gets the rounded-down share of the population by weight. For example, a
          // population of 100 with weights 1, 1 and 1 gives 33 citizens each, which leaves 1 for
          // the loop below.
          var citizens = _Math.RoundDown(population * b.Number / this.Ideologies.Sum(x => x.Number));
          for (int c = 0; c < citizens; c++)
            Citizens.Add(new _Citizen(0, b.ID));
        }

        // The citizens lost to rounding are added with random ideologies, so the total equals
        // Data.Population.
        var remaining = population - Citizens.Count;
        for (int a = 0; a < remaining; a++)
          Citizens.Add(new _Citizen(0, this.Ideologies.Random().ID));

        // Shuffles the citizens so that the ages given next are not grouped by ideology.
        Citizens = Citizens.OrderBy(x => _Random.Value.Next()).ToList();

        // Ages are spread evenly from 0 up to just under 75. With 100 citizens the step is 0.75,
        // so citizen 99 gets (int)74.25 = 74.
        var ageStep = 75f / population;
        for (int i = 0; i < Citizens.Count; i++)
          Citizens[i].Age = (int)(i * ageStep);

        // Starts the life-expectancy history with the country's base figure. LifeExpectancy
        // averages this list.
        LifeExpectancyValues.Add(Data.Life);

        // Parameters
        Parameters = new List<_Parameter>(); {
          foreach (_ParameterData id in Lib.Parameters)
            Parameters.Add(new _Parameter(id, this));
        }

        // Budget
        Budget = Data.Budget;

        // Laws
        VotesCooldown = new List<List<int>>();

        // Creates a law object for every library law that lists this country.
        foreach (_LawData id in Lib.Laws.Values.Where(x => x.Countries.Contains(this.Data)))
          Laws.Add(new _Law(id));

        // For each amendment the country data lists, any existing amendments on the matching law
        // are replaced, so each law ends up with at most the last listed amendment.
        foreach (_AmendmentData id in Lib.Amendments.Where(x => x.Countries.Contains(this.Data))) {
          foreach (_Law law in Laws) {
            if (law.ID == id.Law.ID) {
              law.Amendments.Clear();
              law.Amendments.Add(new _Amendment(id));
            }
          }
        }

        // Relies on constitutional law 1 being present with at least one amendment after the step
        // above.
        AmendmentSeats = Constitution.Find(x => x.ID == 1).Amendments[0];

        // Researches
        if (Instance.Data.allResearches) {
          foreach (_ResearchData id in Lib.Researches.Values)
            _Research.Add(new _Research(id), _Research.AddMode.Start);
          ResearchCurrent = new _Research();
        } else {
          foreach (_ResearchData id in Lib.Researches.Values.Where(x => x.Countries.Any(y => y.ID == ID)))
            _Research.Add(new _Research(id), _Research.AddMode.Start);
        }

        // SetDemands is handed to _Thread.Run here. EndWeek later calls it directly.
        _Thread.Run(SetDemands);

        // Calendar
        Parliament = new _Parliament();
        // Parliament needs its Country link before Initialize and Create run.
        Parliament.Country = this;
        Parliament.Initialize();
        Parliament.Create();

        Calendar = new _Calendar();

        // The player's party is looked up by the chosen PartyID and DeepClone is applied before it
        // is added below.
        var party = Politics.Parties.All.Find(x => x.ID == Instance.Data.PartyID).DeepClone();
        var mode = Instance._Data._StartVoters.Auto;

        // A party with an ID at or above Politics.Parties.offsetID, or a custom start-percentage
        // setting, uses the player's chosen starting share instead of one based on party size.
        if (party.ID >= Politics.Parties.offsetID) {
          mode = Instance._Data._StartVoters.Custom;
        } else if (Instance.Data.startPercentage == Instance._Data._StartVoters.Custom) {
          mode = Instance._Data._StartVoters.Custom;
        }

        // Player's starting voter share in Auto mode, by party size: 3 (size 1 or other), 5, 7.5,
        // 10 or 12.
        var voters = 0f;
        switch (mode) {
          case Instance._Data._StartVoters.Auto:
            switch (party.Data.Size) {
              default: voters = 3f; break;
              case 2: voters = 5f; break;
              case 3: voters = 7.5f; break;
              case 4: voters = 10f; break;
              case 5: voters = 12f; break;
            }

            break;
          case Instance._Data._StartVoters.Custom:
            voters = Instance.Data.startPercentageValue;
            break;
        }

        // Every other starting party gets a random weight by size, with larger sizes drawing from
        // higher ranges.
        var companions = startParties.FindAll(x => x.ID != party.ID).DeepClone();
        var populationN = new float[companions.Count];

        for (int a = 0; a < companions.Count; a++) {
          switch (companions[a].Data.Size) {
            default: populationN[a] = _Random.Range(2, 5); break;
            case 2: populationN[a] = _Random.Range(5, 7); break;
            case 3: populationN[a] = _Random.Range(7, 9); break;
            case 4: populationN[a] = _Random.Range(9, 11); break;
            case 5: populationN[a] = _Random.Range(11, 14); break;
          }
        }

        // The remaining share, maxTurnout (100) minus the player's share, is split by weight. For
        // example, a player share of 7.5 and weights 6 and 10 give the rival parties 92.5 × 6/16 ≈
        // 34.7 and 92.5 × 10/16 ≈ 57.8, for a total of 100.
        var populationT = populationN.Sum();
        for (int a = 0; a < companions.Count; a++) {
          AddParty(companions[a]);
          companions[a].AddVotersStart(populationN[a] * (maxTurnout - voters) / populationT);
        }

        // The player's party is added last, after all rival parties already exist.
        AddParty(party);
        party.AddVotersStart(voters);

        // Trends
        Trends = new _Trends(this);

        AddYearbook();
      } else {
        // Non-player countries only build the AI. Their yearbook entry comes from the AI's fields.
        AI = new _AI();
        AI.Initialize(this);

        AddYearbookAI();
      }
    }
    #endregion

    #region WEEK
    /// <summary>
    /// One week of play, written as an iterator so that each party's EndWeek can be yielded in
    /// turn. The player's country runs the full update; other countries delegate to the AI.
    /// </summary>
    internal IEnumerator EndWeek() {
      if (Instance.Country == this) {
        // The budget is changed first, using the balance from the laws, events and credits that
        // were in place before this week's changes.
        AddBudget(BudgetBalance);

        EndWeekPopulation();
        EndWeekCorruption();
        EndWeekRelations();
        EndWeekResearch();



        // Pending laws come one week closer to taking effect; laws already at 0 stay active.
        for (int a = 0; a < Laws.Count; a++) {
          if (Laws[a].Time > 0)
            Laws[a].Time--;
        }

        // Walks backwards so that RemoveAt does not skip the entry after a removed one.
        for (int a = VotesCooldown.Count - 1; a >= 0; a--) {
          if (VotesCooldown[a][1] > 0) {
            VotesCooldown[a][1]--;
            if (VotesCooldown[a][1] == 0)
              VotesCooldown.RemoveAt(a);
          }
        }

        // Chance that governing parties lose voters this week. Low happiness gives up to 0.3, and
        // a poor budget balance adds up to 0.3 more, so the total can reach 0.6.
        float probability = 0;
        switch (_Math.Switch(Happiness, -6, -4, -2, 0, 2, 4)) {
          case 0: probability = 0.3f; break;
          case 1: probability = 0.25f; break;
          case 2: probability = 0.2f; break;
          case 3: probability = 0.15f; break;
          case 4: probability = 0.1f; break;
          case 5: probability = 0.05f; break;
          case 6: break;
        }

        switch (_Math.Switch(BudgetBalance, -14, -4, -2, 0)) {
          case 0: probability += 0.3f; break;
          case 1: probability += 0.2f; break;
          case 2: probability += 0.15f; break;
          case 3: probability += 0.1f; break;
          case 4: probability += 0.05f; break;
          case 5: break;
        }

        // The president's party and the largest party in parliament are each tested separately, so
        // one party can lose voters twice in the same week.
        if (Parliament.Government.President != null && _Random.Probability(probability))
          Parliament.Government.President.Party.RemoveVoters(_Random.Range(0.1f, 0.6f));

        if (_Random.Probability(probability))
          RankPartiesLawmakers.First().RemoveVoters(_Random.Range(0.1f, 0.6f));

        // Small independent random swings: a queued voter gain for one random active party, a loss
        // for another, and a gain for the player's party scaled by its leader's popularity.
        if (_Random.Probability(0.05f)) {
          PartiesActive
            .Random()
            .AddVotersQueue(
              0.7f,
              _Random.Range(0.2f, 0.5f),
              _Random.Range(0.2f, 0.5f),
              _Random.Range(0.2f, 0.5f),
              _Random.Range(0.2f, 0.5f)
            );
        }

        if (_Random.Probability(0.05f)) {
          PartiesActive
            .Random()
            .RemoveVoters(_Random.Range(0.1f, 0.8f));
        }

        if (_Random.Probability(0.05f)) {
          Instance.Party.AddVoters(Instance.Party.Leader.Popularity.Value * 0.05f);
        }

        // Each active party's weekly update runs after the country-level voter changes above.
        foreach (_Party p in PartiesActive) {
          yield return p.EndWeek();
        }

        // Each credit's debt falls by its weekly cost, the same amount BudgetCredit subtracts from
        // the balance. A credit is dropped once its debt reaches zero or less.
        for (int a = Credits.Count - 1; a >= 0; a--) {
          Credits[a].Debt -= Credits[a].Data.Cost;

          if (Credits[a].Debt <= 0)
            Credits.Remove(Credits[a]);
        }

        // Demands and trends are recomputed after parties and credits have been updated this week.
        SetDemands();
        Trends.EndWeek();

        // Walks backwards because finished events are removed inside the loop.
        for (int a = Events.Count - 1; a >= 0; a--) {
          Events[a].TurnsLeft--;

          // Events 1, 8 and 9 give the event person's party extra voters. The gain is largest when
          // the party has no lawmakers, smaller when it has lawmakers but no president, and
          // smallest when it holds the presidency.
          switch (Events[a].ID) {
            case 1:
              if (Events[a].Person.Party.Lawmakers.Count == 0)
                Events[a].Person.Party.AddVoters(_Random.Range(0.1f, 0.4f));
              else if (Events[a].Person.Party.President == null)
                Events[a].Person.Party.AddVoters(_Random.Range(0.1f, 0.3f));
              else
                Events[a].Person.Party.AddVoters(_Random.Range(0.05f, 0.1f));

              break;
            case 8:
              if (Events[a].Person.Party.Lawmakers.Count == 0)
                Events[a].Person.Party.AddVoters(_Random.Range(0.1f, 0.4f));
              else if (Events[a].Person.Party.President == null)
                Events[a].Person.Party.AddVoters(_Random.Range(0.1f, 0.3f));
              else
                Events[a].Person.Party.AddVoters(_Random.Range(0.05f, 0.1f));

              break;
            case 9:
              if (Events[a].Person.Party.Lawmakers.Count == 0)
                Events[a].Person.Party.AddVoters(_Random.Range(0.1f, 0.3f));
              else if (Events[a].Person.Party.President == null)
                Events[a].Person.Party.AddVoters(_Random.Range(0.1f, 0.2f));
              else
                Events[a].Person.Party.AddVoters(_Random.Range(0.05f, 0.15f));

              break;
          }

          // The event is removed in the same week its TurnsLeft reaches zero, so it is not counted
          // by Events afterwards.
          if (Events[a].TurnsLeft <= 0)
            Events.Remove(Events[a]);
        }

        // The current calendar week's element, if any, runs last, after every other weekly change.
        if (Calendar.Week.Element != null)
          Calendar.Week.Element.OnWeek();
      } else {
        AI.EndWeek();
      }
    }
    #endregion

    #region YEAR
    /// <summary>
    /// Ages the population for every country. Only the player's country then rerolls the president
    /// trend, replaces the pool of available citizens and runs each party's yearly update.
    /// </summary>
    internal IEnumerator EndYear() {
      EndYearPopulation();

      if (Instance.Country == this) {
        Trends.Set(5);
        AddAvailableCitizens();

        foreach (_Party party in Parties) {
          yield return party.EndYear();
        }
      }
    }
    #endregion

    #region PARTY
    /// <summary>
    /// Adds a party to the country and prepares it. This sets the player's starting funds, moves a
    /// rival off any colour already taken, adds activists and gives random stats to some members.
    /// </summary>
    internal _Party AddParty(_Party party) {
      Parties.Add(party);

      // Initialize runs after the party joins Parties, so code it calls sees the party in the
      // country's list.
      party.Initialize(this);

      // The player's party gets fixed starting money and black money depending on the game mode.
      // Outside sandbox, tutorial and benchmark modes the amounts depend on the corruption bucket:
      // low corruption gives 120 and 0, and the highest bucket gives 80 and 100.
      if (Instance.Party == party) {
        switch (Instance.Data.Mode) {
          case Instance._Mode.Benchmark:
          case Instance._Mode.Tutorial:
            party.Money = 250;
            party.Black = 100;
            break;
          default:
            if (Instance.Data.sandbox) {
              party.Money = 2000;
              party.Black = 2000;
            } else {
              switch (_Math.Switch(Corruption, 25, 35, 45, 55, 65)) {
                case 0:
                  party.Money = 120;
                  party.Black = 0;
                  break;
                case 1:
                  party.Money = 120;
                  party.Black = 20;
                  break;
                case 2:
                  party.Money = 100;
                  party.Black = 40;
                  break;
                case 3:
                  party.Money = 100;
                  party.Black = 60;
                  break;
                case 4:
                  party.Money = 80;
                  party.Black = 80;
                  break;
                case 5:
                  party.Money = 80;
                  party.Black = 100;
                  break;
              }
            }

            break;
        }
      } else if (party.Competitors.Any(x => x.ColorID == party.ColorID) || party.ColorID == Politics.Parties.All.Find(x => x.ID == Instance.Data.PartyID).ColorID) {
        // A rival whose colour matches a competitor or the player's chosen party takes the first
        // colour, in random order, that no party in this country uses. If none is free, it keeps
        // its colour.
        foreach (_ColorData colorData in Lib.Colors.OrderRandom())
          if (!Parties.Any(x => x.ColorID == colorData.ID)) {
            party.ColorID = colorData.ID;
            break;
          }
      }

      // Every party gets the same activists setup, whatever its size.
      party.AddActivists(3, 1);

      // Runs once per size step. Each stat picks its own random member, so the three values can
      // land on different members, and a member can be picked again and overwritten.
      var size = party.Data.Size;
      for (int a = 0; a < size; a++) {
        party.Members.Random().Loyalty.Value = _Random.Range(2, 4);
        party.Members.Random().Popularity.Value = _Random.Range(1, 3);
        party.Members.Random().Experience.Value = _Random.Range(1, 2);
      }

      party.InitializeYearbook();

      return party;
    }
    #endregion


    /// <summary>
    /// Country data is looked up in Lib.Countries by ID on every access rather than stored, so it
    /// is never part of a save.
    /// </summary>
    internal _CountryData Data {
      get { return Lib.Countries[ID]; }
    }

    /// <summary>
    /// Must run after a save has been read. It recreates the scene object and puts back the links
    /// that serialization drops. For the player, the Parliament's Create comes before its Load, and
    /// the game is initialized last.
    /// </summary>
    internal void Load() {
      Directory = new GameObject(Data.Name).transform;
      Directory.parent = Main.Engine.CountryDirectory;

      if (Instance.Country == this) {
        // Parameters
        foreach (_Parameter id in Parameters)
          id.Country = this;

        // Parties
        foreach (_Party party in Parties)
          party.Load();

        // Parliament
        Parliament.Country = this;
        Parliament.Create();
        Parliament.Load();

        Trends.Initialize(this);

        Instance.Game.Initialize();
      } else {
        // AI countries only need the AI's Country link back.
        AI.Country = this;
      }
    }


    /// <summary>
    /// Runs before saved fields are read, so VotesCooldown already holds an empty list if the save
    /// does not set it; a saved value replaces it.
    /// </summary>
    [OnDeserializing]
    private void SetCountryRegionDefault(StreamingContext sc) {
      VotesCooldown = new List<List<int>>();
    }
    /// <summary>
    /// Starts the coroutine only when none is recorded, so calling this twice does not start two
    /// loops.
    /// </summary>
    internal void StartAnimation() {
      if (RRoutine == null)
        Main.Engine.StartCoroutine(RRoutine = Routine());
    }
    private IEnumerator Routine() {
      while (true) {
        yield return _Routine.Wait05;
      }
    }
    /// <summary>
    /// Stops the coroutine stored in RRoutine and clears it, so StartAnimation can start a fresh
    /// one.
    /// </summary>
    internal void StopAnimation() {
      Main.Engine.StopCoroutine(RRoutine);
      RRoutine = null;
    }


    /// <summary>
    /// Handle to the running animation coroutine, or null when none is running.
    /// </summary>
    IEnumerator RRoutine;

    internal int Budget;
    internal List<_Bank> Credits;

    #region FINANCE
    /// <summary>
    /// Weekly budget change added in EndWeek: laws + events + difficulty + corruption + credits.
    /// For example, laws +3, events -2, M3 (+3), corruption -1 and one credit costing 4 give -1.
    /// </summary>
    internal int BudgetBalance {
      get { return BudgetLaws + BudgetEvents + BudgetDifficulty + BudgetCorruption + BudgetCredit; }
    }

    internal int BudgetLaws {
      get { return LawsActive.Sum(x => x.budget); }
    }
    internal int BudgetLawsPositive {
      get { return LawsActive.Where(x => x.budget > 0).Sum(x => x.budget); }
    }
    internal int BudgetLawsNegative {
      get { return LawsActive.Where(x => x.budget < 0).Sum(x => x.budget); }
    }

    internal int BudgetConstitutionPositive {
      get { return Constitution.FindAll(x => x.budget > 0).Sum(x => x.budget); }
    }
    internal int BudgetConstitutionNegative {
      get { return Constitution.FindAll(x => x.budget < 0).Sum(x => x.budget); }
    }

    internal int BudgetEvents {
      get { return Events.Sum(x => x.budget); }
    }
    internal int BudgetEventsPositive {
      get { return Events.Where(x => x.budget > 0).Sum(x => x.budget); }
    }
    internal int BudgetEventsNegative {
      get { return Events.Where(x => x.budget < 0).Sum(x => x.budget); }
    }

    /// <summary>
    /// Each credit's cost counts against the balance while the credit is held.
    /// </summary>
    internal int BudgetCredit {
      get { return Credits.Sum(x => -x.Data.Cost); }
    }

    /// <summary>
    /// Easier difficulties add more each week: 5 at M1, falling to 1 at M6 and M7.
    /// </summary>
    internal int BudgetDifficulty {
      get {
        switch (Instance.Difficulty.Main) {
          case _Difficulty._Main.M1: return 5;
          case _Difficulty._Main.M2: return 4;
          case _Difficulty._Main.M3: return 3;
          case _Difficulty._Main.M4: return 2;
          case _Difficulty._Main.M5: return 2;
          case _Difficulty._Main.M6: return 1;
          case _Difficulty._Main.M7: default: return 1;
        }
      }
    }
    /// <summary>
    /// Corruption costs 0 in the lowest bucket and up to 5 per week in the highest.
    /// </summary>
    internal int BudgetCorruption {
      get {
        switch (_Math.Switch(Corruption, 50, 60, 70, 80, 90)) {
          default: return 0;
          case 1: return -1;
          case 2: return -2;
          case 3: return -3;
          case 4: return -4;
          case 5: return -5;
        }
      }
    }

    /// <summary>
    /// In sandbox games the budget never changes through these two methods.
    /// </summary>
    internal void AddBudget(int a) {
      if (Instance.Data.sandbox)
        return;

      Budget += a;
    }
    internal void RemoveBudget(int a) {
      if (Instance.Data.sandbox)
        return;

      Budget -= a;
    }

    /// <summary>
    /// Banks that list this country and whose research has been completed, built afresh each call.
    /// </summary>
    internal List<_BankData> Banks {
      get {
        var temp = new List<_BankData>();
        foreach (_BankData id in Lib.Banks)
          if (id.Countries.Any(x => x.ID == this.ID) && Researches.Any(x => x.ID == id.Research.ID))
            temp.Add(id);

        return temp;
      }
    }
    #endregion

    /// <summary>
    /// Base corruption from the country data, plus drift from actions, plus the law term, clamped
    /// to 0..100. For example, base 45, actions +8 and the law bonus -10 give 43.
    /// </summary>
    internal float Corruption {
      get {
        float a = Data.Corruption;
        a += CorruptionActions;
        a += CorruptionLaws;

        return Mathf.Min(Mathf.Max(a, 0), 100f);
      }
    }
    /// <summary>
    /// Running total from AddCorruption, RemoveCorruption and the weekly drift. It is not clamped
    /// itself; only the sum in Corruption is.
    /// </summary>
    private float CorruptionActions;

    #region CORRUPTION
    /// <summary>
    /// -10 only while active law 43 carries amendment 18.
    /// </summary>
    internal float CorruptionLaws {
      get {
        if (CheckAmendment(43) == 18)
          return -10;
        else
          return 0;
      }
    }

    /// <summary>
    /// Changes are accepted only while the clamped total is below 100, or above 0 for removal. A
    /// single call can still push the raw total past the limit.
    /// </summary>
    internal void AddCorruption(int a) {
      if (Corruption < 100f)
        CorruptionActions += a;
    }
    internal void RemoveCorruption(int a) {
      if (Corruption > 0)
        CorruptionActions -= a;
    }

    /// <summary>
    /// Mostly pulls the action total back toward zero: 5% a week it moves one step closer,
    /// otherwise 3% it moves one step further. At exactly zero, 5% a week moves it one step either
    /// way.
    /// </summary>
    private void EndWeekCorruption() {
      if (CorruptionActions > 0) {
        if (_Random.Probability(0.05f)) {
          CorruptionActions--;
        } else if (_Random.Probability(0.03f)) {
          CorruptionActions++;
        }
      } else if (CorruptionActions < 0) {
        if (_Random.Probability(0.05f)) {
          CorruptionActions++;
        } else if (_Random.Probability(0.03f)) {
          CorruptionActions--;
        }
      } else {
        if (_Random.Probability(0.05f)) {
          if (_Random.Bool())
            CorruptionActions++;
          else
            CorruptionActions--;
        }
      }
    }
    internal float Activeness {
      get { return Data.Activeness; }
    }
    #endregion

    #region DEMOCRACY
    /// <summary>
    /// Where the constitution sits between its least and most democratic possible form, as a
    /// percentage from 0 to 100.
    /// </summary>
    internal int Democracy {
      get {
        float dMax = 0;
        float dMin = 0;
        float amDem = 0;

        // dMax sums every positive constitutional law value plus, per law, the best positive
        // amendment. dMin sums the negative law values plus the worst negative amendment.
        foreach (var constitutionLaw in Lib.Laws.Values.Where(x => x.Type == _Law._Type.CONSTITUTIONAL).ToList()) {
          var amendments = Lib.Amendments.Where(x => x.Law.ID == constitutionLaw.ID).ToList();

          #region LAW
          if (constitutionLaw.Democracy > 0) dMax += constitutionLaw.Democracy;
          else if (constitutionLaw.Democracy < 0) dMin += constitutionLaw.Democracy;
          #endregion

          #region AMENDMENTS
          // Max
          if (amendments.Count(x => x.Democracy > 0) > 0)
            dMax += amendments.Where(x => x.Democracy > 0).OrderByDescending(x => x.Democracy).First().Democracy;


          // Min
          if (amendments.Count(x => x.Democracy < 0) > 0)
            dMin += amendments.Where(x => x.Democracy < 0).OrderBy(x => x.Democracy).First().Democracy;
            #endregion
        }

        // Only the amendments this country currently holds count toward its own score.
        foreach (_Law il in Constitution.Where(x => x.Amendments.Count > 0))
          amDem += il.Amendments.Sum(x => x.Data.Democracy);

        // Shifts by |dMin| and divides by the full range. For example, dMax 20, dMin -10 and amDem
        // 5 give (5 + 10) / (20 + 10) = 0.5, which is 50.
        return _Math.RoundUp(((amDem + Mathf.Abs(dMin)) / (dMax + Mathf.Abs(dMin))) * 100f);
      }
    }
    #endregion

    #region LAWS
    /// <summary>
    /// A law whose ID is already present is ignored. Otherwise it waits CostTurns weeks before
    /// becoming active, and its budget cost is charged at once.
    /// </summary>
    internal void AddLaw(_Law law) {
      if (!Laws.Any(x => x.ID == law.ID)) {
        law.Time = law.CostTurns;
        RemoveBudget(law.CostBudget);
        Laws.Add(law);

        // Law 84 clears every upcoming election and _VotePerson week from the calendar.
        switch (law.ID) {
          case 84:
            foreach (_Week a in Calendar.GetNextWeeks().FindAll(x => x.Element is _Election || x.Element is _VotePerson))
              a.Element = null;

            break;
        }
      }
    }
    /// <summary>
    /// Removes every law with a matching ID. Removing law 84 forces an election 8 turns ahead and a
    /// person vote 10 turns ahead.
    /// </summary>
    internal void RemoveLaw(_Law law) {
      if (Laws.Any(x => x.ID == law.ID)) {
        Laws.RemoveAll(x => x.ID == law.ID);

        switch (law.ID) {
          case 84:
            Calendar.Add(new _Election(), Instance.Turn + 8, _Calendar.Mode.Force);
            Calendar.Add(new _VotePerson(), Instance.Turn + 10, _Calendar.Mode.Force);

            break;
        }
      }
    }
    /// <summary>
    /// The law is removed and then added again, so its CostTurns wait and CostBudget charge apply
    /// again.
    /// </summary>
    internal void ReplaceLaw(_Law law) {
      RemoveLaw(law);
      AddLaw(law);
    }
    #endregion

    #region PARAMETERS
    /// <summary>
    /// One _Parameter per library parameter, created only for the player's country. Happiness sums
    /// their values.
    /// </summary>
    internal List<_Parameter> Parameters;

    /// <summary>
    /// Parameters whose research has been completed.
    /// </summary>
    internal List<_Parameter> ParametersActive {
      get {
        return Parameters
          .Where(x => Researches.Any(y => y.ID == x.Data.Research.ID))
          .ToList();
      }
    }
    #endregion

    #region LAWS_AVAILABLE
    /// <summary>
    /// A new _Law copy, built from the data, for every law unlocked by each completed research. A
    /// law unlocked by more than one research appears more than once.
    /// </summary>
    internal List<_Law> AvailableLaws {
      get {
        var temp = new List<_Law>();

        foreach (_Research research in Researches)
          foreach (_Law law in research.Laws)
            temp.Add(new _Law(law.Data));

        return temp;
      }
    }
    /// <summary>
    /// Like AvailableLaws but leaves out laws the country already has. It shows what could be
    /// written, ignoring cooldowns and votes already scheduled.
    /// </summary>
    internal List<_Law> AvailableLawsWriteUI {
      get {
        var temp = new List<_Law>();

        foreach (_Research research in Researches)
          foreach (_Law law in research.Laws) {
            if (Laws.Any(x => x.ID == law.ID))
              continue;

            temp.Add(new _Law(law.Data));
          }

        return temp;
      }
    }
    /// <summary>
    /// The options from AvailableLawsWriteUI that can actually be put to a vote now: nothing on
    /// cooldown and nothing already scheduled in NextVotes.
    /// </summary>
    internal List<_Law> AvailableLawsWrite {
      get {
        var temp = new List<_Law>();

        foreach (_Law law in AvailableLawsWriteUI) {
          if (VotesCooldown.Any(x => x[0] == law.ID)) continue;
          if (NextVotes.Any(x => x.ID == law.ID)) continue;

          temp.Add(new _Law(law.Data));
        }

        return temp;
      }
    }

    /// <summary>
    /// Active laws that are not System laws. Unlike the write lists, these are the country's own
    /// law objects, not copies.
    /// </summary>
    internal List<_Law> AvailableLawsRemoveUI {
      get {
        var temp = new List<_Law>();

        foreach (_Law law in LawsActive
          .Where(x => x.Data.Plan != _Law._Plan.System)) {
          temp.Add(law);
        }

        return temp;
      }
    }
    /// <summary>
    /// AvailableLawsRemoveUI with the same cooldown and scheduled-vote filters as
    /// AvailableLawsWrite.
    /// </summary>
    internal List<_Law> AvailableLawsRemove {
      get {
        var temp = new List<_Law>();

        foreach (_Law law in LawsActive.Where(x => x.Data.Plan != _Law._Plan.System)) {
          if (VotesCooldown.Any(x => x[0] == law.ID)) continue;
          if (NextVotes.Any(x => x.ID == law.ID)) continue;

          temp.Add(law);
        }

        return temp;
      }
    }

    /// <summary>
    /// A constitutional law is changeable only if it has at least two possible amendments, so there
    /// is an alternative to the current one.
    /// </summary>
    internal List<_Law> AvailableLawsChangeUI {
      get {
        var temp = new List<_Law>();

        foreach (_Law law in Constitution)
          if (AvailableAmendments(law).Count > 1)
            temp.Add(law);

        return temp;
      }
    }
    /// <summary>
    /// The changeable constitutional laws, with the cooldown and scheduled-vote filters applied.
    /// </summary>
    internal List<_Law> AvailableLawsChange {
      get {
        var temp = new List<_Law>();

        foreach (_Law law in Constitution) {
          if (VotesCooldown.Any(x => x[0] == law.ID)) continue;
          if (NextVotes.Any(x => x.ID == law.ID)) continue;
          if (AvailableAmendments(law).Count <= 1) continue;

          temp.Add(law);
        }

        return temp;
      }
    }

    /// <summary>
    /// Sums, over the player country's available laws, the Number of each law's entry for parameter
    /// id. set_events compares a parameter's Supply against this total.
    /// </summary>
    internal int AvailableLawsParameter(int id) {
      return Instance.Country.AvailableLaws.Sum(x => x.Data.Parameters.FirstOrDefault(y => y.ID == id).Number);
    }
    #endregion

    #region AMENDMENT
    /// <summary>
    /// The data ID of the first amendment on active law lawID, or 0 when that law is inactive or
    /// has no amendment. VoteAge, TurnoutBase and CorruptionLaws use it to branch.
    /// </summary>
    internal int CheckAmendment(int lawID) {
      if (LawsActive.Any(x => x.Data.ID == lawID) && LawsActive.Find(x => x.Data.ID == lawID).Amendments.Count > 0)
        return LawsActive.Find(x => x.Data.ID == lawID).Amendments[0].Data.ID;

      return 0;
    }
    /// <summary>
    /// Searches the constitution, including laws not yet active, in law order, and returns the
    /// first amendment matching any of the given IDs. The order of idList does not affect which
    /// match is returned.
    /// </summary>
    internal _Amendment ActiveAmendment(params int[] idList) {
      foreach (_Law law in Constitution) {
        foreach (_Amendment amendment in law.Amendments) {
          foreach (int id in idList) {
            if (id == amendment.ID)
              return amendment;
          }
        }
      }

      return null;
    }
    /// <summary>
    /// A new _Amendment for each library amendment of law l.
    /// </summary>
    internal List<_Amendment> AvailableAmendments(_Law l) {
      var temp = new List<_Amendment>();

      foreach (_AmendmentData amendment in Lib.Amendments.Where(x => x.Law.ID == l.ID))
        temp.Add(new _Amendment(amendment));

      return temp;
    }
    #endregion

    #region VOTING
    /// <summary>
    /// Laws that have a _VoteLaw in the weeks Calendar.Year.Next(0) returns. The write, remove and
    /// change lists use this so the same law is never put to two votes at once.
    /// </summary>
    internal List<_Law> NextVotes {
      get {
        var temp = new List<_Law>();
        foreach (_Week week in Calendar.Year.Next(0).Where(x => x.Element is _VoteLaw)) {
          temp.Add(((_VoteLaw)week.Element).Law);
        }

        return temp;
      }
    }
    /// <summary>
    /// Laws with a _VoteLaw among the weeks Calendar.Year.Past(18) returns.
    /// </summary>
    internal List<_Law> PastVotes {
      get {
        var temp = new List<_Law>();
        foreach (_Week week in Calendar.Year.Past(18).Where(x => x.Element is _VoteLaw)) {
          temp.Add(((_VoteLaw)week.Element).Law);
        }

        return temp;
      }
    }
    #endregion

    #region DEMANDS
    /// <summary>
    /// Total demand slots shared by all ideologies: one per completed research, with a minimum of
    /// 2.
    /// </summary>
    internal int Demands {
      get {
        return Mathf.Max(Researches.Count, 2);
      }
    }
    /// <summary>
    /// Splits the Demands slots among ideologies and then fills each ideology's Demands list with
    /// parameter IDs.
    /// </summary>
    internal void SetDemands() {
      var remaining = Demands;

      // Each ideology's Demands list is cleared and its Number is set from the current citizens
      // before the steps below read them.
      foreach (_Ideology i in Ideologies) {
        i.Demands.Clear();
        i.Number = Citizens.Count(x => x.ideologyID == i.ID);
      }

      var additset = new List<List<int>>();
      foreach (_Ideology id in Ideologies)
        additset.Add(new List<int> { id.ID, 0 });

      // Only ideologies at or above 4% receive slots; they are handled largest first.
      var minPercentage = 4f;
      var ideologies = Ideologies
        .Where(x => x.Percent >= minPercentage)
        .OrderByDescending(x => x.Percent)
        .ToList();

      // First pass. The largest ideology gets count slots, the next count-1, and so on. For
      // example, 10 slots with 3 qualifying ideologies gives count = min(RoundUp(4), 3) = 3, so
      // they get 3, 2 and 1, leaving 4.
      var count = Mathf.Min(_Math.RoundUp(remaining / 2.5f), ideologies.Count);

      foreach (_Ideology ideology in ideologies) {
        for (int a = 0; a < count; a++) {
          if (remaining > 0) {
            var entry = additset.First(x => x[0] == ideology.ID);
            entry[1]++;

            remaining--;
          } else break;
        }

        if (count > 0)
          count--;
      }

      // Second pass. Leftover slots go round-robin in order of descending Percent % most. For
      // example, Percents 50, 30 and 15 with 4 left give most = 23.75 and remainders 2.5, 6.25 and
      // 15, so the final counts are 4, 3 and 3.
      var sum = ideologies.Sum(x => x.Percent);
      var most = sum / remaining;

      while (remaining > 0) {
        foreach (_Ideology ideology in ideologies.OrderByDescending(x => x.Percent % most)) {
          if (remaining > 0) {
            var entry = additset.Find(x => x[0] == ideology.ID);
            entry[1]++;

            remaining--;
          } else break;
        }
      }

      // Shared across all ideologies, so the alternation of fallback demands continues from one
      // ideology to the next rather than restarting.
      bool generic = false;

      foreach (var ideologyList in additset) {
        var ideologyDemands = new List<_ParameterData>();
        var ideology = Ideologies.Find(x => x.ID == ideologyList[0]);
        // Only demand parameters whose research has been completed can be used.
        foreach (_ParameterData parameter in ideology.Data.Demands) {
          if (parameter.Research != null) {
            if (Researches.Any(x => x.ID == parameter.Research.ID)) {
              ideologyDemands.Add(parameter);
            }
          }
        }

        var length = ideologyList[1];
        var a = 0;

        // An ideology first takes its usable demand parameters in their listed order. For any
        // slots left over, parameter IDs 9 and 8 are added in turn, starting with 9.
        for (; length > 0; length--) {
          if (ideologyDemands.Count > a) {
            ideology.Demands.Add(ideologyDemands[a].ID);
            a++;
          } else {
            if (generic) {
              ideology.Demands.Add(8);
            } else {
              ideology.Demands.Add(9);
            }

            generic = !generic;
          }
        }
      }
    }
    #endregion

    #region POPULATION
    /// <summary>
    /// The player's population is simply the citizen count.
    /// </summary>
    internal int Population {
      get { return Citizens.Count; }
    }
    /// <summary>
    /// A fraction from 0 to 1, unlike the Adults and Children percentages, which run from 0 to 100.
    /// </summary>
    internal float Suffrage {
      get { return (float)SuffrageCitizens.Count / (float)Citizens.Count; }
    }
    internal List<_Citizen> SuffrageCitizens {
      get {
        return Citizens.FindAll(x => x.Age >= VoteAge);
      }
    }
    /// <summary>
    /// Voting age is 18 unless law 80 carries amendment 29 (15), 30 (16) or 32 (21).
    /// </summary>
    internal int VoteAge {
      get {
        switch (CheckAmendment(80)) {
          default: return 18;
          case 29: return 15;
          case 30: return 16;
          case 32: return 21;
        }
      }
    }
    internal List<_Citizen> Adults {
      get { return Citizens.FindAll(x => x.Age >= 18); }
    }
    /// <summary>
    /// Both percentages divide by Population, so they only make sense once citizens exist.
    /// </summary>
    internal float AdultsPercentage {
      get { return ((float)Adults.Count / (float)Population) * 100f; }
    }
    internal List<_Citizen> Children {
      get { return Citizens.FindAll(x => x.Age < 18); }
    }
    internal float ChildrenPercentage {
      get { return ((float)Children.Count / (float)Population) * 100f; }
    }
    #endregion


    internal float TurnoutCorruption {
      get { return -Corruption * 0.2f; }
    }
    internal float TurnoutHappiness {
      get { return Happiness; }
    }

    /// <summary>
    /// Turnout is the trend, plus corruption × -0.2, plus happiness. For example, trend 60,
    /// corruption 40 and happiness 3 give 60 - 8 + 3 = 55. With amendment 37 on law 94 it is
    /// instead a random value from 95 up to maxTurnout.
    /// </summary>
    private float TurnoutBase {
      get {
        switch (CheckAmendment(94)) {
          default: return TurnoutTrend + TurnoutCorruption + TurnoutHappiness;
          case 37: return _Random.Range(95f, maxTurnout);
        }
      }
    }
    internal _Person MajorityLeader {
      get {
        return null;
      }
    }
    internal _Person OppositionLeader {
      get {
        return null;
      }
    }

    /// <summary>
    /// Election turnout is not clamped. Referendums use 5 points less and person votes 5 points
    /// more, both clamped to 0..100.
    /// </summary>
    internal float TurnoutElection {
      get { return TurnoutBase; }
    }
    internal float TurnoutReferendum {
      get { return Mathf.Clamp(TurnoutBase - 5, 0, 100); }
    }
    internal float TurnoutPerson {
      get { return Mathf.Clamp(TurnoutBase + 5, 0, 100); }
    }
    internal float TurnoutInterview {
      get {
        return TurnoutBase;
      }
    }

    /// <summary>
    /// Samples that share of eligible voters at random using Guid ordering. For example, 1000
    /// eligible at 55% gives 550 citizens, and the count is truncated by the int cast.
    /// </summary>
    internal List<_Citizen> TurnoutElectionCitizens {
      get {
        var temp = (int)(SuffrageCitizens.Count * TurnoutElection * 0.01f);
        return SuffrageCitizens.OrderBy(x => Guid.NewGuid()).Take(temp).ToList();
      }
    }
    internal List<_Citizen> TurnoutPersonCitizens {
      get {
        var temp = (int)(SuffrageCitizens.Count * TurnoutPerson * 0.01f);
        return SuffrageCitizens.OrderBy(x => Guid.NewGuid()).Take(temp).ToList();
      }
    }
    internal List<_Citizen> TurnoutReferendumCitizens {
      get {
        var temp = (int)(SuffrageCitizens.Count * TurnoutReferendum * 0.01f);
        return SuffrageCitizens.OrderBy(x => Guid.NewGuid()).Take(temp).ToList();
      }
    }
    internal List<_Citizen> TurnoutinterviewCitizens {
      get {
        var temp = (int)(SuffrageCitizens.Count * TurnoutInterview * 0.01f);
        return SuffrageCitizens.OrderBy(x => Guid.NewGuid()).Take(temp).ToList();
      }
    }

    internal List<_Citizen> Undecided {
      get { return SuffrageCitizens.FindAll(x => x.partyID == 0); }
    }
    /// <summary>
    /// A fraction from 0 to 1 of eligible voters with partyID 0, not a percentage.
    /// </summary>
    internal float UndecidedPercentage {
      get { return (float)Undecided.Count / (float)SuffrageCitizens.Count; }
    }


    #region CITIZENS
    /// <summary>
    /// Average of every value recorded in LifeExpectancyValues; Initialize adds the first one.
    /// </summary>
    internal float LifeExpectancy {
      get { return LifeExpectancyValues.Average(); }
    }

    internal List<_Citizen> Citizens;
    internal List<_Person> AvailableCitizens;

    /// <summary>
    /// EndWeekPopulation only removes citizens through happiness while the population is above
    /// this.
    /// </summary>
    private const int minPopulation = 70;

    /// <summary>
    /// TurnoutTrend is held between these limits by AddTurnout and RemoveTurnout.
    /// </summary>
    private const float maxTurnout = 100f;
    private const float minTurnout = 20f;

    /// <summary>
    /// The country's ideologies, with Number and Demands kept up to date by SetDemands. Initialize
    /// fills this only for the player's country.
    /// </summary>
    internal List<_Ideology> Ideologies;
    internal _Random._Data PopulationBalance;

    /// <summary>
    /// Long-running turnout level. It starts at the country data's turnout and drifts each week in
    /// EndWeekPopulation.
    /// </summary>
    internal float TurnoutTrend;
    internal List<float> LifeExpectancyValues;

    /// <summary>
    /// Current and former members of every party, collected fresh on each call; the person lookups
    /// in EndWeekPopulation search this.
    /// </summary>
    internal List<_Person> Persons {
      get {
        var temp = new List<_Person>();
        foreach (_Party party in Parties) {
          temp.AddRange(party.Members);
          temp.AddRange(party.FormerMembers);
        }

        return temp;
      }
    }
    #endregion

    #region ORGANISATION  
    /// <summary>
    /// Each of these lists holds [person ID, weeks left] pairs, counted down in EndWeekPopulation.
    /// </summary>
    internal List<List<int>> PersonsMission;
    internal List<List<int>> PersonsAbsence;
    internal List<List<int>> PersonsAssassination;
    #endregion

    #region POPULATION
    /// <summary>
    /// A new citizen of random age, from 1 up to the rounded-up life expectancy.
    /// </summary>
    internal void AddCitizenRandom() {
      AddCitizen(_Random.Range(1, _Math.RoundUp(LifeExpectancy)));
    }
    /// <summary>
    /// Chooses a new citizen's ideology. For the player's country, a negative budget gives a 10%
    /// chance of ideology 2 or 3. Otherwise there is a 20% chance of the world's main ideology, and
    /// the rest pick a random country ideology.
    /// </summary>
    internal void AddCitizen(int age) {
      if (Instance.Country == this) {
        if (Budget < 0 && _Random.Probability(0.1f)) {
          Citizens.Add(new _Citizen(
            age,
            _Random.Choice(2, 3)
          ));
        } else {
          if (_Random.Probability(0.2f)) {
            Citizens.Add(new _Citizen(
              age,
              Instance.World.mainIdeologyID
            ));
          } else {
            Citizens.Add(new _Citizen(
              age,
              Ideologies.Random().ID
            ));
          }
        }
      } else {
        // Other countries use the same 20% main-ideology rule without the budget check.
        if (_Random.Probability(0.2f)) {
          Citizens.Add(new _Citizen(
            age,
            Instance.World.mainIdeologyID
          ));
        } else {
          Citizens.Add(new _Citizen(
            age,
            Ideologies.Random().ID
          ));
        }
      }
    }

    /// <summary>
    /// Replaces the pool of unaffiliated people with a fresh random-sized batch. Each is built with
    /// no party, given Degree None and initialized before being added.
    /// </summary>
    internal void AddAvailableCitizens() {
      AvailableCitizens.Clear();

      var amount = _Random.Range(2, 3);
      for (int i = 0; i < amount; i++) {
        var person = new _Person(null, Data);
        person.Degree = _Person._Degree.None;
        person.Initialize(0);

        AvailableCitizens.Add(person);
      }
    }

    /// <summary>
    /// Raising turnout stops at maxTurnout (100); RemoveTurnout never lets it fall below minTurnout
    /// (20).
    /// </summary>
    internal void AddTurnout(float a) {
      TurnoutTrend += a;
      if (TurnoutTrend > maxTurnout)
        TurnoutTrend = maxTurnout;
    }
    /// <summary>
    /// Each removal picks a random citizen and has a 20% chance to lower turnout by 0.5.
    /// </summary>
    internal void RemoveCitizens(int number) {
      for (int i = 0; i < number; i++) {
        Citizens.RemoveAt(Citizens.RandomIndex());

        if (_Random.Probability(0.2f)) {
          RemoveTurnout(0.5f);
        }
      }
    }
    internal void RemoveTurnout(float a) {
      TurnoutTrend -= a;
      if (TurnoutTrend < minTurnout)
        TurnoutTrend = minTurnout;
    }

    /// <summary>
    /// The player's weekly population step, which handles births, deaths, turnout drift, mission,
    /// absence and assassination countdowns, and dead members of parliament.
    /// </summary>
    private void EndWeekPopulation() {
      #region PopulationBalance
      // Happiness drives growth: a weight of 0.1 × happiness is drawn through PopulationBalance,
      // then drawn again 1 lower while it stays positive. For example, happiness 15 gives draws at
      // 1.5 and 0.5.
      if (Happiness > 0) {
        for (float a = 0.1f * Happiness; a > 0; a--)
          if (PopulationBalance.Probability(a, 0.2f)) AddCitizenRandom();
      } else if (Happiness < 0 && Population > minPopulation) {
        // Unhappiness removes citizens with a 0.08 weight per point, but only while the population
        // is above minPopulation.
        for (float a = 0.08f * Mathf.Abs(Happiness); a > 0; a--)
          if (PopulationBalance.Probability(a, 0.2f)) Instance.Country.RemoveCitizens(1);
      }
      #endregion

      #region Turnout
      // Turnout drifts back toward the country's data turnout. Above the ±3 band it is more likely
      // to fall, below the band more likely to rise, and inside the band a 20% chance moves it
      // either way.
      if (TurnoutBase > Data.Turnout + 3) {
        if (_Random.Probability(0.15f))
          RemoveTurnout(_Random.Range(0f, 0.5f));
        else if (_Random.Probability(0.1f))
          AddTurnout(_Random.Range(0f, 0.5f));
      } else if (TurnoutBase < Data.Turnout - 3) {
        if (_Random.Probability(0.15f))
          AddTurnout(_Random.Range(0f, 0.5f));
        else if (_Random.Probability(0.1f))
          RemoveTurnout(_Random.Range(0f, 0.5f));
      } else {
        if (_Random.Probability(0.2f)) {
          if (_Random.Bool())
            AddTurnout(_Random.Range(0f, 0.5f));
          else
            RemoveTurnout(_Random.Range(0f, 0.5f));
        }
      }
      #endregion

      #region Missions
      // The lists are walked from the end so that removals while iterating do not shift the
      // entries still to visit.
      for (int i = PersonsMission.Count - 1; i >= 0; i--) {
        PersonsMission[i][1]--;
        if (PersonsMission[i][1] <= 0) {
          Persons.Find(x => x.ID == PersonsMission[i][0]).EndMission();
        }
      }
      #endregion

      #region Absences
      // While time remains, the person's Absence counter rises each week; at zero or below,
      // EndAbsence is called.
      for (int i = PersonsAbsence.Count - 1; i >= 0; i--) {
        PersonsAbsence[i][1]--;
        var person = Persons.Find(x => x.ID == PersonsAbsence[i][0]);
        if (PersonsAbsence[i][1] <= 0) {
          person.EndAbsence();
        } else {
          person.Absence++;
        }
      }
      #endregion

      #region Deaths
      // Dead members of parliament leave their seats. A lawmaker's seat gets a new lawmaker from
      // the same party, a president's seat is emptied, and an activist's seat is left as it is.
      for (int i = Parliament.Members.Count - 1; i >= 0; i--) {
        if (Parliament.Members[i] != null) {
          if (Parliament.Members[i].Status == _Person._Status.Dead) {
            var person = Parliament.Members[i];
            // Any open person window showing the dead person is closed first, so the UI does not
            // keep showing a removed member.
            var elementUI = Instance.Game.Windows.OfType<UIPerson>().FirstOrDefault(x => x.Person == person);

            if (elementUI != null)
              elementUI.Close();

            var seat = person.Seat;
            switch (person.Degree) {
              case _Person._Degree.Activist: break;
              case _Person._Degree.Lawmaker: seat.Person = person.Party.AddLawmaker(); break;
              case _Person._Degree.President: person.Seat.Person = null; break;
            }
            // The person moves to FormerMembers and the party then chooses a leader, so leadership
            // never rests on the dead person.
            person.Party.Members.Remove(person);
            person.Party.FormerMembers.Add(person);
            person.Party.ChooseLeader();

            seat.Refresh();
            seat.Chair.Refresh();
          }
        }
      }
      #endregion

      #region Assassinations
      // When an assassination countdown ends, the person dies and the player country's corruption
      // rises by 5.
      for (int i = PersonsAssassination.Count - 1; i >= 0; i--) {
        PersonsAssassination[i][1]--;
        if (PersonsAssassination[i][1] <= 0) {
          Persons.Find(x => x.ID == PersonsAssassination[i][0]).Die(_Person._DeathType.Assassination);
          Instance.Country.AddCorruption(5);
        }
      }

      #endregion
    }

    /// <summary>
    /// Every citizen ages one year. Deaths are collected first and removed afterwards, because
    /// Citizens cannot be changed during the foreach.
    /// </summary>
    internal void EndYearPopulation() {
      var citizensRemove = new List<_Citizen>();

      foreach (_Citizen citizen in Citizens) {
        citizen.Age++;
        // The yearly death chance rises by age bucket, from 2% for the youngest up to 35% for the
        // oldest. Anyone reaching 100 is always removed.
        if (citizen.Age < 100) {
          switch (_Math.Switch(citizen.Age, 65, 70, 75, 80, 85, 90, 95)) {
            default:
              if (_Random.Probability(0.02f))
                citizensRemove.Add(citizen);

              break;
            case 1:
              if (_Random.Probability(0.05f))
                citizensRemove.Add(citizen);
              break;
            case 2:
              if (_Random.Probability(0.1f))
                citizensRemove.Add(citizen);
              break;
            case 3:
              if (_Random.Probability(0.15f))
                citizensRemove.Add(citizen);
              break;
            case 4:
              if (_Random.Probability(0.2f))
                citizensRemove.Add(citizen);
              break;
            case 5:
              if (_Random.Probability(0.25f))
                citizensRemove.Add(citizen);
              break;
            case 6:
              if (_Random.Probability(0.3f))
                citizensRemove.Add(citizen);
              break;
            case 7:
              if (_Random.Probability(0.35f))
                citizensRemove.Add(citizen);
              break;
          }
        } else {
          citizensRemove.Add(citizen);
        }
      }

      // add citizens
      foreach (_Citizen citizen in citizensRemove) {
        // Each death is replaced at once by a young citizen, so this step never changes the
        // population size.
        Citizens.Remove(citizen);
        AddCitizen(_Random.Range(0, 5));
      }
    }
    #endregion

    #region RELATIONS
    internal _Relations RelationsParties;

    /// <summary>
    /// Pairwise relation scores between parties. Each entry is [first party ID, second party ID,
    /// score], and the score is kept within ±20 by Set.
    /// </summary>
    [System.Serializable]
    internal class _Relations {
      private const int maxRelation = 20;

      internal List<int> Parties;
      internal List<List<int>> Elements;

      internal _Relations() {
        Parties = new List<int>();
        Elements = new List<List<int>>();
      }

      /// <summary>
      /// A new party gets a zero-score pair with every party added before it. For example, 4
      /// parties give 6 entries.
      /// </summary>
      internal void Add(_Party p) {
        if (Parties.Count > 0) {

          foreach (int a in Parties)
            Elements.Add(new List<int> { a, p.ID, 0 });

        }

        Parties.Add(p.ID);
      }

      /// <summary>
      /// Adds v to the pair's score and then clamps it to ±maxRelation. The lookup matches the two
      /// IDs in either order.
      /// </summary>
      internal void Set(_Party a, _Party b, int v) {
        Elements.Find(x => (x[0] == a.ID || x[1] == a.ID) && (x[0] == b.ID || x[1] == b.ID))[2] += v;

        if (Elements.Find(x => (x[0] == a.ID || x[1] == a.ID) && (x[0] == b.ID || x[1] == b.ID))[2] > maxRelation) {
          Elements.Find(x => (x[0] == a.ID || x[1] == a.ID) && (x[0] == b.ID || x[1] == b.ID))[2] = maxRelation;
        } else if (Elements.Find(x => (x[0] == a.ID || x[1] == a.ID) && (x[0] == b.ID || x[1] == b.ID))[2] < -maxRelation) {
          Elements.Find(x => (x[0] == a.ID || x[1] == a.ID) && (x[0] == b.ID || x[1] == b.ID))[2] = -maxRelation;
        }
      }

      /// <summary>
      /// Current score for the pair, found regardless of argument order.
      /// </summary>
      internal int Value(_Party a, _Party b) {
        return Elements.Find(x => (x[0] == a.ID || x[1] == a.ID) && (x[0] == b.ID || x[1] == b.ID))[2];
      }
    }

    /// <summary>
    /// Each week there is a 10% chance that one random pair moves one step toward 0, and a 3%
    /// chance that the player party's relation with the last of its IdeologyCompetitors drops by 1.
    /// </summary>
    private void EndWeekRelations() {
      if (RelationsParties.Elements.Count > 0) {
        if (_Random.Probability(0.1f)) {
          var temp = RelationsParties.Elements.RandomIndex();
          if (RelationsParties.Elements[temp][2] > 0) {
            RelationsParties.Elements[temp][2]--;
          } else if (RelationsParties.Elements[temp][2] < 0) {
            RelationsParties.Elements[temp][2]++;
          }
        }
      }

      if (_Random.Probability(0.03f))
        RelationsParties.Set(Instance.Party, Instance.Party.IdeologyCompetitors.Last(), -1);
    }
    #endregion

    #region RESEARCH
    internal _Research ResearchCurrent;
    internal List<_Research> Researches;
    /// <summary>
    /// Weekly research progress from laws, events and a bonus of 1 when happiness is 3 or more,
    /// never below zero.
    /// </summary>
    internal int ResearchBalance {
      get { return Mathf.Max(0, (ResearchLaws + ResearchEvents + ResearchHappiness)); }
    }
    internal int ResearchLaws {
      get { return LawsActive.Sum(x => x.Data.Research); }
    }
    internal int ResearchEvents {
      get { return Events.Sum(x => x.research); }
    }
    internal int ResearchHappiness {
      get {
        if (Happiness >= 3) return 1; else return 0;
      }
    }

    /// <summary>
    /// Unresearched entries whose parent research has been completed.
    /// </summary>
    internal List<_ResearchData> ResearchesAvailable {
      get {
        return Lib.Researches.Values
          .Where(x => !Researches.Any(i => i.ID == x.ID))
          .Where(x => Researches.Any(i => i.ID == x.Parent.ID))
          .ToList();
      }
    }

    /// <summary>
    /// Progress is only added while a research is selected.
    /// </summary>
    private void EndWeekResearch() {
      if (ResearchCurrent != null) {
        ResearchCurrent.Progress += ResearchBalance;
        ResearchCheck();
      }
    }

    /// <summary>
    /// Once progress reaches the research's Time, a research with a positive ID is unlocked, and a
    /// non-positive ID adds a point instead.
    /// </summary>
    internal void ResearchCheck() {
      if (ResearchCurrent.Progress >= ResearchCurrent.Time) {
        if (ResearchCurrent.ID > 0)
          _Research.Add(ResearchCurrent, _Research.AddMode.Game);
        else
          Points++;

        ResearchCurrent = null;

        // While unresearched entries remain, the next pick is scheduled as a research vote 10
        // turns ahead. Otherwise a default research is started so progress keeps counting.
        if (Lib.Researches.Count > Researches.Count) {
          Calendar.Add(new _VoteResearch(), Instance.Turn + 10, _Calendar.Mode.Shift);
        } else {
          ResearchCurrent = new _Research();
        }
      }
    }
    #endregion

    #region YEARBOOK
    /// <summary>
    /// One value per year, indexed by year ID; AddYearbook or AddYearbookAI appends the next year's
    /// value.
    /// </summary>
    internal List<int> YearbookPoints;
    internal List<int> YearbookPopulation;
    internal List<int> YearbookBudget;
    internal List<float> YearbookCorruption;
    internal List<int> YearbookHappiness;


    /// <summary>
    /// The difference from the previous year. For example, 120 points this year and 100 last year
    /// give 20.
    /// </summary>
    internal int YearbookPointsChange(_Year year) {
      return YearbookPoints[year.ID] - YearbookPoints[year.ID - 1];
    }
    internal int YearbookPopulationChange(_Year year) {
      return YearbookPopulation[year.ID] - YearbookPopulation[year.ID - 1];
    }
    internal int YearbookBudgetChange(_Year year) {
      return YearbookBudget[year.ID] - YearbookBudget[year.ID - 1];
    }
    internal float YearbookCorruptionChange(_Year year) {
      return YearbookCorruption[year.ID] - YearbookCorruption[year.ID - 1];
    }
    internal int YearbookHappinessChange(_Year year) {
      return YearbookHappiness[year.ID] - YearbookHappiness[year.ID - 1];
    }

    /// <summary>
    /// Must run before any AddYearbook call; Initialize calls it first.
    /// </summary>
    internal void InitializeYearbook() {
      YearbookPoints = new List<int>();
      YearbookPopulation = new List<int>();
      YearbookBudget = new List<int>();
      YearbookCorruption = new List<float>();
      YearbookHappiness = new List<int>();
    }
    internal void AddYearbook() {
      YearbookPoints.Add(Points);
      YearbookPopulation.Add(Population);
      YearbookBudget.Add(Budget);
      YearbookCorruption.Add(Corruption);
      YearbookHappiness.Add(Happiness);
    }
    /// <summary>
    /// AI countries record the AI's own fields rather than the country's citizen-based getters.
    /// </summary>
    internal void AddYearbookAI() {
      YearbookPoints.Add(Points);
      YearbookPopulation.Add(AI.Population);
      YearbookBudget.Add(AI.Budget);
      YearbookCorruption.Add(AI.Corruption);
      YearbookHappiness.Add(AI.Happiness);
    }
    #endregion

    #region TRENDS
    internal _Trends Trends;

    /// <summary>
    /// Timed random happenings for the player's country. Each ID in List maps to a handler and to a
    /// _Trend in Elements. When a trend's EndWeek reports it is due, its handler runs and usually
    /// sets the next cooldown.
    /// </summary>
    [System.Serializable]
    public class _Trends {
      [System.NonSerialized]
      internal _Country Country;
      /// <summary>
      /// The handler delegates are not saved, so Load must call Initialize again to rebuild them.
      /// </summary>
      [System.NonSerialized]
      internal Dictionary<int, _TrendFunc> List;

      /// <summary>
      /// Saved per-trend state, keyed by the same IDs as List.
      /// </summary>
      internal Dictionary<int, _Trend> Elements;

      #region ELEMENTS
      #region PRESIDENT
      /// <summary>
      /// A man is favoured at 50% or more. The distance is |man - woman|; for example, 56% gives
      /// |56 - 44| = 12.
      /// </summary>
      internal _Person._Sex presidentSex {
        get {
          if (presidentMan >= 50f)
            return _Person._Sex.Man;
          return _Person._Sex.Woman;
        }
      }
      internal float presidentWoman {
        get {
          return 100f - presidentMan;
        }
      }
      internal float presidentSexDistance {
        get {
          return Math.Abs(presidentMan - presidentWoman);
        }
      }
      internal float presidentMan;
      internal int presidentAge;
      #endregion

      #region IDEOLOGIES
      internal List<int> Ideologies;
      #endregion

      #region EVENTS
      internal List<int> lawsApprove;
      internal List<int> lawsRemove;
      #endregion
      #endregion

      /// <summary>
      /// Runs before saved fields are read; it sets nothing here.
      /// </summary>
      [OnDeserializing]
      private void SetCountryRegionDefault(StreamingContext sc) { }

      #region INITIALIZATION
      /// <summary>
      /// Loads all the trends.
      /// </summary>
      public _Trends(_Country c) {
        Initialize(c);

        // One _Trend per handler, created after Initialize has filled List.
        Elements = new Dictionary<int, _Trend>();
        foreach (var element in List) {
          Elements.Add(element.Key, new _Trend(element.Key));
        }

        // Trends 1, 3, 9, 10, 12 and 13 start on random delays, so they do not fire right away.
        Elements[1].Cooldown = _Random.Range(60, 200);
        Elements[3].Cooldown = _Random.Range(5, 20);

        Elements[9].Cooldown = _Random.Range(30, 100);
        Elements[10].Cooldown = _Random.Range(50, 200);

        Elements[12].Cooldown = _Random.Range(30, 150);
        Elements[13].Cooldown = _Random.Range(10, 150);

        // Ideology, president and the constitutional referendum trend (6) run once at game start.
        Set(4);
        Set(5);
        Set(6);
      }
      /// <summary>
      /// Sets the owner and the handler table. It also creates empty law poll lists; those are
      /// replaced on load if the save holds them.
      /// </summary>
      internal void Initialize(_Country c) {
        Country = c;

        List = new Dictionary<int, _TrendFunc>() {
          { 1, set_events },
          { 2, set_parties_laws },
          { 3, set_parties_events },
          { 4, set_ideologies },
          { 5, set_president },
          { 6, set_europeanUnion },
          { 7, set_messageBudget },
          { 8, set_unknownSupporter },
          { 9, set_parties_new },
          { 10, set_mission_new },
          { 11, set_poll_laws },
          { 12, set_citizens_laws },
          { 13, set_parties_voters }
        };

        lawsApprove = new List<int>();
        lawsRemove = new List<int>();
      }
      #endregion

      /// <summary>
      /// Runs the handler of every trend whose EndWeek returns true.
      /// </summary>
      internal void EndWeek() {
        foreach (KeyValuePair<int, _Trend> entry in Elements) {
          if (entry.Value.EndWeek())
            Set(entry.Key);
        }
      }

      /// <summary>
      /// Does nothing in benchmark mode; otherwise runs the handler for id with its _Trend.
      /// </summary>
      internal void Set(int id) {
        if (Instance.Data.Mode == Instance._Mode.Benchmark)
          return;

        List[id](Elements[id]);
      }

      #region EVENTS
      /// <summary>
      /// Tries available events in random order and fires at most one. The chance is non-zero only
      /// for events with a Prevention parameter: 0.4 for positive events, and 0.3 to 0.45 for
      /// negative events depending on difficulty.
      /// </summary>
      private void set_events(_Trend trend) {
        if (Instance.Data.disableEvents) {
          return;
        }

        foreach (_EventData e in Country.AvailableEvents.OrderRandom()) {
          var probability = 0f;

          if (e.Prevention != null) {
            switch (e.Effect) {
              case _Event._Effect.Positive: probability = 0.4f; break;
              case _Event._Effect.Negative:
                switch (Instance.Difficulty.Main) {
                  default: probability = 0.3f; break;
                  case _Difficulty._Main.M3:
                  case _Difficulty._Main.M4:
                  case _Difficulty._Main.M5:
                    probability = 0.4f; break;
                  case _Difficulty._Main.M6:
                  case _Difficulty._Main.M7:
                    probability = 0.45f; break;
                }

                break;
            }

            // When the prevention parameter's supply covers what available laws provide, positive
            // events double (0.4 becomes 0.8) and negative events halve.
            if (Country.Parameters.First(x => x.ID == e.Prevention.ID).Supply >= Country.AvailableLawsParameter(e.Prevention.ID)) {
              switch (e.Effect) {
                case _Event._Effect.Positive: probability *= 2; break;
                case _Event._Effect.Negative: probability *= 0.5f; break;
              }
            }
          }

          // A fired event sets a longer cooldown (20 to 50 with 80% chance). Each failed draw sets
          // a short 1 to 10 retry delay, so the last failure decides the delay.
          if (_Random.Probability(probability)) {
            _Event.Add(e, e.Elements.RandomIndex());

            if (_Random.Probability(0.8f)) {
              trend.Cooldown = _Random.Range(20, 50);
            } else {
              trend.Cooldown = _Random.Range(1, 25);
            }
            return;
          } else {
            trend.Cooldown = _Random.Range(1, 10);
          }
        }
      }
      #endregion

      #region PARTY - NEW
      /// <summary>
      /// Below the party limit, each of the country's parties that has started and is not present
      /// yet joins with a 20% chance. Rarely (3.5%), every custom party not present joins as well.
      /// </summary>
      private void set_parties_new(_Trend trend) {
        if (Country.PartiesActive.Count < Politics.Parties.maxAllowed) {
          var list = new List<_Party>();

          var all = Politics.Parties.All
            .Where(x => x.Data.Country.ID == Country.ID)
            .Where(x => Country.Calendar.Year.Date >= x.Data.Time.startYear)
            .ToList();

          foreach (_Party p in all.OrderRandom()) {
            if (Country.Parties.Any(x => x.ID == p.ID))
              continue;

            if (_Random.Probability(0.2f))
              list.Add(p.DeepClone());
          }

          // Custom parties are added as they are, without the DeepClone applied to real parties.
          if (_Random.Probability(0.035f)) {
            foreach (_Party p in Politics.Parties.Data.Custom.OrderRandom()) {
              if (Country.Parties.Any(x => x.ID == p.ID))
                continue;

              list.Add(p);
            }
          }

          foreach (_Party element in list) {
            Country.AddParty(element);

            _Message.Add(
              id: 11,
              idData: element.ID
            );

            // Each new party gets a message and queued voter gains.
            element.AddVotersQueue(0.7f,
              _Math.Values(_Random.Range(0.1f, 0.3f), _Random.Range(10, 50))
            );
          }
        }

        // This cooldown is set even when no party joined.
        trend.Cooldown = _Random.Range(25, 80);
      }
      #endregion

      #region PARTIES - LAWS
      /// <summary>
      /// Has rival parties in parliament propose one to three laws for vote, steered by budget
      /// pressure and the rivals' ideologies. It returns early, leaving the cooldown unchanged, if
      /// any gate fails.
      /// </summary>
      private void set_parties_laws(_Trend trend) {
        if (Instance.Party.CompetitorsParliament.Length == 0)
          return;

        float probability;

        var rivals = Instance.Party.CompetitorsParliament.ToList();
        if (rivals == null) return;

        // The first gate depends on the country's activeness and is higher when the player's party
        // holds seats.
        if (_Random.Probability(Instance.Party.Lawmakers.Count > 0 ? _Math.Linear(Country.Data.Activeness, 30, 90, 0.7f, 0.85f) : _Math.Linear(Country.Data.Activeness, 30, 90, 0.5f, 0.65f))) {
          // A better budget raises the chance: 0.7 in the lowest bucket, up to 1 in the highest.
          switch (_Math.Switch(Country.Budget, -50, 0, 50)) {
            case 0: probability = 0.7f; break;
            case 1: probability = 0.8f; break;
            case 2: probability = 0.9f; break;
            default: case 3: probability = 1f; break;
          }

          if (_Random.Probability(probability)) {
            // More available laws raise the chance slightly, from 0.65 to 0.75.
            switch (_Math.Switch(Country.AvailableLaws.Count, 10, 30, 50)) {
              case 0: probability = 0.65f; break;
              case 1: probability = 0.7f; break;
              case 2: probability = 0.72f; break;
              default: case 3: probability = 0.75f; break;
            }

            if (_Random.Probability(probability)) {
              var laws = 0;

              // One law 90% of the time, two 9% and three 1%. Each choice also sets a short
              // cooldown.
              if (_Random.Probability(0.9f)) {
                laws = 1;
                trend.Cooldown = _Random.Range(1, 3);
              } else if (_Random.Probability(0.9f)) {
                laws = 2;
                trend.Cooldown = _Random.Range(1, 4);
              } else {
                laws = 3;
                trend.Cooldown = _Random.Range(2, 7);
              }

              // Each proposal picks a rival party with a free lawmaker. If none has one, the whole
              // round stops.
              for (int i = 0; i < laws; i++) {
                var party =
                  rivals.Where(x => x.Lawmakers.Count(y => y.Busy == 0) > 0)
                    .RandomOrDefault();

                if (party == null) return;

                List<_Law> l = null;
                // level is matched against each law's Change value in the fallback choice below.
                int level = _Random.Sequence(0.5f, 0.4f, 0.3f, 0.2f, 0.1f, 0.05f);

                _Law._Mode mode;
                if (_Random.Probability(0.69f)) {
                  mode = _Law._Mode.Write;


                  // Under a deficit below -50, a 30% chance looks for tax laws to write or costly
                  // laws to remove. With over 200 in budget and a positive balance, it looks for
                  // spending laws instead.
                  if (Country.Budget < -50 && _Random.Probability(0.3f))
                    l = Country.AvailableLawsWrite.FindAll(x => x.Data.Type == _Law._Type.TAX);
                  if (Country.Budget > 200 && Country.BudgetBalance > 0 && _Random.Probability(0.3f))
                    l = Country.AvailableLawsWrite.FindAll(x => x.budget < 0);
                  // The Change-level fallback runs only when l is still null. An empty list from
                  // the budget branches is kept, and the filter below then ends the round.
                  if (l == null) l = Country.AvailableLawsWrite.FindAll(x => (int)x.Data.Change == level);
                } else {
                  mode = _Law._Mode.Remove;

                  if (Country.Budget < -50 && _Random.Probability(0.3f))
                    l = Country.AvailableLawsRemove.FindAll(x => x.Data.Budget < 0);
                  if (Country.Budget > 200 && Country.BudgetBalance > 0 && _Random.Probability(0.3f))
                    l = Country.AvailableLawsRemove.FindAll(x => x.budget > 0);
                  if (l == null) l = Country.AvailableLawsRemove.FindAll(x => (int)x.Data.Change == level);
                }

                // Only laws meant for all or for parties can be proposed; an empty list ends the
                // round.
                l = l.FindAll(x => x.Data.Plan == _Law._Plan.All || x.Data.Plan == _Law._Plan.Parties);
                if (l.Count == 0) return;

                var person = party.Lawmakers.Where(x => x.Busy == 0).RandomOrDefault();
                _Law law = null;

                switch (mode) {
                  case _Law._Mode.Write:
                  case _Law._Mode.Change:
                  default:
                    // Written laws favour the proposer's ideologies. For each random law, its
                    // strongest ideologies are checked against the party's ranking, with chances
                    // of 1, 0.7, 0.5, 0.3 and then 0.1 by the party's rank of that ideology.
                    var ideologies = party.Ideologies.FindAll(x => x.Number > 0);
                    ideologies = ideologies.OrderByDescending(x => x.Number).ToList();

                    foreach (_Law randomLaw in l.OrderRandom()) {
                      var sorted = randomLaw.Data.Ideologies.Where(x => x.Number > 0).ToList();
                      sorted = sorted.OrderByDescending(x => x.Number).ToList();

                      foreach (_Ideology ideology in sorted) {
                        if (ideologies.Any(x => x.ID == ideology.ID)) {
                          var index = ideologies.FindIndex(x => x.ID == ideology.ID);

                          switch (index) {
                            default: probability = 0.1f; break;
                            case 0: probability = 1f; break;
                            case 1: probability = 0.7f; break;
                            case 2: probability = 0.5f; break;
                            case 3: probability = 0.3f; break;
                          }

                          if (_Random.Probability(probability)) {
                            law = randomLaw;
                            law.Lawmaker = person;

                            break;
                          }
                        }
                      }

                      if (law != null)
                        break;
                    }

                    // If no ideology match succeeds, any law from the list is taken.
                    if (law == null) {
                      law = l.RandomOrDefault();
                    }

                    law.Lawmaker = person;

                    break;
                  case _Law._Mode.Remove:
                    law = l.RandomOrDefault();

                    break;
                }

                var vote = new _VoteLaw(mode, law, person);
                var turn = Instance.Turn;

                // The vote is usually 2 to 6 turns ahead, with rarer wider ranges.
                if (_Random.Probability(0.7f)) {
                  turn += _Random.Range(2, 6);
                } else if (_Random.Probability(0.7f)) {
                  turn += _Random.Range(1, 7);
                } else {
                  turn += _Random.Range(3, 15);
                }

                // Votes that would fall after the current year's last week are dropped. A lawmaker
                // whose vote is scheduled becomes busy for 2 turns, or 3 for a removal.
                if (turn <= Instance.Year * _Year.WeekNumber) {
                  if (Country.Calendar.Add(vote, turn, _Calendar.Mode.Shift)) {
                    switch (mode) {
                      case _Law._Mode.Write:
                      case _Law._Mode.Change:
                        person.Busy = 2;
                        break;
                      case _Law._Mode.Remove:
                        person.Busy = 3;
                        break;
                    }
                  }
                }
              }
            }
          }
        }
      }
      #endregion

      #region PARTIES - EVENTS
      /// <summary>
      /// Small rival parties (5% of voters or less), largest in parliament first, each have a 10%
      /// chance of starting library event 0 about their leader for 2 to 6 turns. Active law 49
      /// blocks this.
      /// </summary>
      private void set_parties_events(_Trend trend) {
        if (Country.LawsActive.Any(x => x.ID == 49))
          return;

        if (Instance.Party.Competitors.Any(x => x.Voters <= 5f)) {
          var list = Instance.Party.Competitors.Where(x => x.Voters <= 5f).ToList();

          foreach (_Party party in list.OrderByDescending(x => x.Lawmakers.Count).ToList()) {
            if (_Random.Probability(0.1f)) {
              var e = new _Event(Lib.Events[0], 0);
              e.personID = party.Leader.ID;
              e.Turns = _Random.Range(2, 6);
              e.TurnsLeft = e.Turns;
              // The cooldown is only reset when an event is scheduled; otherwise the trend can
              // fire again as soon as it is due.
              Country.Calendar.Add(e, Instance.Turn, _Calendar.Mode.Eventually);

              if (_Random.Probability(0.7f)) {
                trend.Cooldown = _Random.Range(30, 100);
              } else {
                trend.Cooldown = _Random.Range(10, 60);
              }

              return;
            }
          }
        }
      }
      #endregion

      #region PARTIES - VOTERS
      /// <summary>
      /// Half the time, a random rival gets queued voter gains; the cooldown is always reset.
      /// </summary>
      private void set_parties_voters(_Trend trend) {
        if (_Random.Probability(0.5f))
          Instance.Party.Competitors.Random().AddVotersQueue(0.5f, _Math.Values(_Random.Range(0.1f, 0.3f), _Random.Range(3, 15)));

        trend.Cooldown = _Random.Range(10, 140);
      }
      #endregion

      #region MISSION
      /// <summary>
      /// A 30% chance to add mission 6. Only then is the cooldown set, with bounds that rise with
      /// corruption through _Math.Linear.
      /// </summary>
      private void set_mission_new(_Trend trend) {
        if (_Random.Probability(0.3f)) {
          _Mission.Add(6, true);

          // Both bounds are rounded up, and the cooldown is drawn between them.
          var min = _Math.RoundUp(_Math.Linear(Country.Corruption, 20, 80, 25, 80, true));
          var max = _Math.RoundUp(_Math.Linear(Country.Corruption, 20, 80, 50, 300, true));

          trend.Cooldown = _Random.Range(min, max);
        }
      }
      #endregion


      #region Laws Approve-Remove
      /// <summary>
      /// Refreshes the two poll lists with at most one law each: a non-tax writable law with
      /// Person[0] ≥ 0, and a removable law with Person[0] ≤ 0. It sets no cooldown.
      /// </summary>
      private void set_poll_laws(_Trend trend) {
        lawsApprove.Clear();

        if (Country.AvailableLawsWrite.Count(x => x.Data.Type != _Law._Type.TAX && x.Data.Person[0] >= 0) > 0)
          lawsApprove.Add(Country.AvailableLawsWrite.Where(x => x.Data.Type != _Law._Type.TAX && x.Data.Person[0] >= 0).RandomOrDefault().ID);

        lawsRemove.Clear();

        if (Country.AvailableLawsRemove.Count(x => x.Data.Person[0] <= 0) > 0)
          lawsRemove.Add(Country.AvailableLawsRemove.Where(x => x.Data.Person[0] <= 0).RandomOrDefault().ID);
      }
      #endregion

      #region CITIZENS - LA
      /// <summary>
      /// While the country has law 81, a 20% chance schedules a citizens' referendum on a random
      /// writable law. Amendment 33 makes it half write and half remove.
      /// </summary>
      private void set_citizens_laws(_Trend trend) {
        if (Instance.Country.Laws.Any(x => x.ID == 81) && _Random.Probability(0.2f)) {
          _Law law;
          var mode = _Law._Mode.Write;

          switch (Country.CheckAmendment(81)) {
            case 33:
              mode = _Random.Probability(0.5f) ? _Law._Mode.Write : _Law._Mode.Remove;
              break;
            case 34: break;
          }

          switch (mode) {
            case _Law._Mode.Write:
            default:
              if (Country.AvailableLawsWrite.Count > 0) {
                mode = _Law._Mode.Write;
                law = Country.AvailableLawsWrite.Random();
              } else return;

              break;
            case _Law._Mode.Remove:
              if (Country.AvailableLawsRemove.Count > 0) {
                mode = _Law._Mode.Remove;
                law = Country.AvailableLawsRemove.Random();
              } else return;

              break;
          }

          // The referendum works on a fresh copy of the law. Its lawmaker is a random person from
          // organization 2.
          law = new _Law(law.Data);
          law.Lawmaker = Instance.World.Organizations.Find(x => x.ID == 2).Persons.Random();

          var vote = new _Referendum(mode, law, law.Lawmaker);

          // The turn is drawn from turn 15 or the current turn, whichever is later, up to the last
          // week of the current year.
          var turn = _Random.Range(Math.Max(15, Instance.Turn), Instance.Year * _Year.WeekNumber);
          Country.Calendar.Add(vote, turn, _Calendar.Mode.Shift);

          trend.Cooldown = _Random.Range(25, 100);
        }
      }
      #endregion

      #region IDEOLOGIES
      /// <summary>
      /// Picks two random ideology IDs, which may be the same one.
      /// </summary>
      private void set_ideologies(_Trend trend) {
        Ideologies = new List<int>();

        for (int a = 0; a < 2; a++) {
          Ideologies.Add(Country.Ideologies.Random().ID);
        }

        trend.Cooldown = _Random.Range(15, 45);
      }
      #endregion  

      #region PRESIDENT
      /// <summary>
      /// Simulates the president's sex by a coin flip per eligible voter and stores the share of
      /// men as a percentage. For example, 520 heads out of 1000 gives 52.
      /// </summary>
      private void set_president(_Trend trend) {
        float amount = Country.SuffrageCitizens.Count;
        var man = 0;
        var woman = 0;

        for (int a = 0; a < amount; a++) {
          if (_Random.Bool()) {
            man++;
          } else {
            woman++;
          }
        }

        // Age is drawn from 30 to 60, and the trend waits a fixed 100 weeks.
        presidentMan = (man / amount) * 100f;
        presidentAge = _Random.Range(30, 60);

        trend.Cooldown = 100;
      }
      #endregion

      #region Referendum EU
      /// <summary>
      /// While constitutional law 71 is present, writes or removes a random law through a _VoteLaw
      /// led by a person from organization 1, half the time each. Law 71 itself is never picked for
      /// removal.
      /// </summary>
      private void set_europeanUnion(_Trend trend) {
        if (Country.Constitution.Any(x => x.ID == 71)) {
          _Law a;
          _Law._Mode mode;

          if (_Random.Probability(0.5f)) {
            if (Country.AvailableLawsWrite.Count > 0) {
              mode = _Law._Mode.Write;
              a = Country.AvailableLawsWrite.Random();
            } else return;
          } else {
            if (Country.AvailableLawsRemove.Count(x => x.ID != 71) > 0) {
              mode = _Law._Mode.Remove;
              a = Country.AvailableLawsRemove.Where(x => x.ID != 71).RandomOrDefault();
            } else return;
          }

          a = new _Law(a.Data);
          a.Lawmaker = Instance.World.Organizations.Find(x => x.ID == 1).Persons.Random();
          var vote = new _VoteLaw(mode, a, a.Lawmaker);

          var turn = _Random.Range(Math.Max(15, Instance.Turn), Instance.Year * _Year.WeekNumber);
          Country.Calendar.Add(vote, turn, _Calendar.Mode.Shift);

          trend.Cooldown = _Random.Range(70, 120);
        }
      }
      #endregion  

      #region Budget
      /// <summary>
      /// A budget below -50 sends message 5 and waits 25 weeks; otherwise the trend is checked
      /// again when next due.
      /// </summary>
      private void set_messageBudget(_Trend trend) {
        if (Country.Budget < -50) {
          _Message.Add(id: 5);

          trend.Cooldown = 25;
        }
      }
      #endregion

      #region Unknown Supporter
      /// <summary>
      /// When the player's party has less than 75 money, a 2% chance grants 30, 40 or 50 with
      /// message 6 and sets a cooldown of 30 to 70 weeks.
      /// </summary>
      private void set_unknownSupporter(_Trend trend) {
        if (Instance.Party.Money < 75) {
          if (_Random.Probability(0.02f)) {
            var amount = _Random.Choice(30, 40, 50);

            Instance.Party.AddMoney(amount);
            _Message.Add(
              id: 6,
              idData: amount
            );

            trend.Cooldown = _Random.Range(30, 70);
          }
        }
      }
      #endregion
    }
    #endregion
  }
}
