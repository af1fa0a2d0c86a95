/*
 * Models one political party inside a country: its names, members, money, black money, voter
 * share, missions, loans, yearly records and, for every party other than Instance.Party, an AI
 * that scores votes on laws, persons and research. The constructor or Generate fills in identity
 * only, and Initialize must run next to create the member, mission, credit and voter-queue lists
 * that the weekly code reads. EndWeek and EndYear are coroutines that do all their work before
 * yielding nothing. Each week they roll chances for member ageing, death, absence, scandal and
 * defection, then for money, missions, loans and voter drift. Voters is a 0 to 100 share traded
 * with Competitors, so a gain here is taken from the other active parties and a loss is handed
 * back to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Politics
{
    [Serializable]
    public partial class _Party : _Group
{
        #region Elements
        /// <summary>
        /// Original and international name and acronym pairs; the Name and Acronym properties pick
        /// one by language and fall back to the other when the chosen one is empty.
        /// </summary>
        public string NameOriginal;

        public string AcronymOriginal;

        public string NameInternational;

        public string AcronymInternational;

        /// <summary>
        /// Set to Inactive by Remove; nothing else in this class reads it.
        /// </summary>
        internal _Status Status;

        internal List<_Trait> Traits;

        internal _Type Type;

        internal List<_Mission> Missions;

        internal List<_Alert> Alerts;

        internal List<_Message> Messages;

        /// <summary>
        /// Identity used to build Sprite, to match citizens through partyID in VotersCitizen, in
        /// message calls and to pick the next Custom ID in Generate.
        /// </summary>
        internal int ID;

        /// <summary>
        /// One-based index into Lib.Colors, since ColorData reads Lib.Colors[ColorID - 1]; Generate
        /// sets it to 1.
        /// </summary>
        internal int ColorID;

        /// <summary>
        /// Created in Initialize only for parties other than Instance.Party, and its back reference
        /// is restored in Load.
        /// </summary>
        internal _AI AI;

        /// <summary>
        /// Second money balance with its own weekly balance (BlackBalance) and its own add and
        /// remove methods that mirror the Money ones.
        /// </summary>
        internal int Black;

        /// <summary>
        /// Current members; the Activists, Lawmakers and President views and the averaged Loyalty,
        /// Popularity, Experience and Age properties all filter or sum this list.
        /// </summary>
        internal List<_Person> Members;

        internal List<_Person> FormerMembers;

        /// <summary>
        /// Stores only the ID; Leader looks the person up in Members on every access, so a leader
        /// who leaves Members reads back as null.
        /// </summary>
        internal int LeaderID;

        internal int LawmakersElection;

        internal int ActivistsElection;

        internal int Money;

        internal int MoneyFundraise;

        internal List<_Bank> Credits;

        internal _Stats Stats;

        internal _Trends Trends;

        /// <summary>
        /// Share of the vote from 0 to 100; VotersPercentage turns it into a 0 to 1 fraction.
        /// </summary>
        internal float Voters;

        /// <summary>
        /// Parallel queues: entry i of VotersQueue is a pending voter change, and entry i of
        /// VotersQueueProbabilty is the weekly chance that it is applied.
        /// </summary>
        internal List<float> VotersQueue;

        internal List<float> VotersQueueProbabilty;

        internal float VotersElection;

        /// <summary>
        /// Yearly snapshots; index 0 comes from InitializeYearbook and each EndYear of
        /// Instance.Party appends one more, so the YearbookChange methods read the entry for
        /// year.ID against the one before it.
        /// </summary>
        internal List<float> YearbookVoters;

        internal List<int> YearbookMoney;

        internal List<int> YearbookBlack;

        internal bool Include = true;

        internal float VotersAddRate = 1.0f;

        internal float VotersRemoveRate = 1.0f;
        #endregion

        #region Initialization

        public _Party() { }

        /// <summary>
        /// Copies identity and ideology scores from static party data but creates none of the
        /// lists, so Initialize must be called before the party is used.
        /// </summary>
        public _Party(_PartyData data, _Country c = null)
        {
            ID = data.ID;
            ColorID = data.Color.ID;

            NameOriginal = data.Name;
            AcronymOriginal = data.Acronym;
            NameInternational = data.NameInternational;
            AcronymInternational = data.AcronymInternational;

    // Sorted strongest first, so index 0 is the party's main ideology; VoteLaw and VotePerson
    // weight each ideology by this index.
    Ideologies = data.Ideologies.OrderByDescending(x => x.Number).ToList();
}

        /// <summary>
        /// Binds the party to country c and creates fresh empty lists and helpers. Calling it again
        /// on a live party would drop its members, missions and credits, and would add it to
        /// c.RelationsParties a second time.
        /// </summary>
        internal void Initialize(_Country c)
        {
            countryID = c.ID;
            Members = new List<_Person>();
            FormerMembers = new List<_Person>();
            Messages = new List<_Message>();
            Missions = new List<_Mission>();
            Credits = new List<_Bank>();
            Alerts = new List<_Alert>();
            VotersQueue = new List<float>();
            VotersQueueProbabilty = new List<float>();
            // The _Stats constructor records Instance.Turn as turnStart, so the founding turn is
            // the turn on which Initialize runs.
            Stats = new _Stats(this);
            Trends = new _Trends(this);
            Traits = new List<_Trait>();

            // Instance.Party gets no AI, because its votes are not scored here; every other party
            // needs one for VoteLaw, VotePerson and VoteResearch.
            if(Instance.Party != this)
                AI = new _AI(this);

            // Parties made by Generate carry no ideologies, so each one in Lib.Ideologies is given
            // a score of 0.
            if(Ideologies == null)
            {
                var l = new List<_Ideology>();
                foreach (var y in Lib.Ideologies)
                    l.Add(new _Ideology(0, y));
                Ideologies = l.ToList();
            }

            // Registers the party in the country's relation table, which the AI later queries
            // through RelationsParties.Value.
            c.RelationsParties.Add(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// When the current language is the country's language, the original name is used unless it
        /// is empty, in which case the international name is used; in any other language the order
        /// is reversed. For example, a foreign language with NameInternational empty still shows
        /// NameOriginal.
        /// </summary>
        internal string Name { get { if (Language.Current.ID == Data.Country.Language.ID) return NameOriginal == string.Empty ? NameInternational : NameOriginal; else return NameInternational == string.Empty ? NameOriginal : NameInternational; } }
        internal string Acronym { get { if (Language.Current.ID == Data.Country.Language.ID) return AcronymOriginal == string.Empty ? AcronymInternational : AcronymOriginal; else return AcronymInternational == string.Empty ? AcronymOriginal : AcronymInternational; } }
        internal string Fullname { get { return Name + " (" + Acronym + ")"; } }
        /// <summary>
        /// Builds an inline sprite tag from the ID: ID 7 gives "$p7 " with a trailing space.
        /// </summary>
        internal string Sprite { get { return "$p" + ID + " "; } }

        /// <summary>
        /// Recomputed on each access from the country's active parties minus this one, so AddVoters
        /// and RemoveVoters always split shares across the parties that are active at that moment.
        /// </summary>
        internal _Party[] Competitors { get { return Country.PartiesActive.FindAll(x => x != this).ToArray(); } }
        internal _Party[] CompetitorsParliament { get { return Country.Parliament.Parties.FindAll(x => x != this).ToArray(); } }
        /// <summary>
        /// Orders competitors by their score on this party's top-ranked ideology, then on its
        /// second. Both RankIdeologies lists must hold those IDs, or First throws.
        /// </summary>
        internal List<_Party> IdeologyCompetitors { get { return Competitors.OrderByDescending(x => x.RankIdeologies.First(y => y.ID == RankIdeologies[0].ID).Number).ThenByDescending(x => x.RankIdeologies.First(y => y.ID == RankIdeologies[1].ID).Number).ToList(); } }

        internal List<_Mission> MissionsActive { get { return Missions.FindAll(x => x.Status == _Mission._Status.Active); } }
        internal List<_Mission> MissionsFailed { get { return Missions.FindAll(x => x.Status == _Mission._Status.Failed); } }
        internal List<_Mission> MissionsCompleted { get { return Missions.FindAll(x => x.Status == _Mission._Status.Completed); } }
        /// <summary>
        /// Averages over Members, so these three and Age in the Members region need at least one
        /// member to give a number.
        /// </summary>
        internal float Loyalty { get { return (float)Members.Sum(x => x.Loyalty.Value) / Members.Count; } }
        internal float Popularity { get { return (float)Members.Sum(x => x.Popularity.Value) / Members.Count; } }
        internal float Experience { get { return (float)Members.Sum(x => x.Experience.Value) / Members.Count; } }
        #endregion

        #region Main
        /// <summary>
        /// Marks the party inactive, stamps turnEnd so Stats.Duration can be computed, and posts
        /// message 8 carrying this party's ID.
        /// </summary>
        internal void Remove()
        {
            Status = _Status.Inactive;
            Stats.turnEnd = Instance.Turn;

            _Message.Add(8, ID);
        }

        internal IEnumerator EndWeek()
        {
            // Shared chance variable, reassigned before each roll below; the defection block
            // resets it to 0 so parties that fail the lawmaker test get no chance.
            float p = 0.0f;

            // Five corruption bands map to chances from 0.1 down to 0.005, so a higher Corruption
            // value gives a smaller chance in this roll.
            switch (_Math.Switch(Country.Corruption, 20.0f, 40.0f, 60.0f, 80.0f))
            {
                case 0: p = 0.1f; break;
                case 1: p = 0.05f; break;
                case 2: p = 0.025f; break;
                case 3: p = 0.01f; break;
                case 4: p = 0.005f; break;
            }

            if (_Random.Probability(p))
                foreach (var member in Members.FindAll(x => x.Behaviour.Scandal > 0.0f))
                    if (_Random.Probability(member.Behaviour.Scandal))
                    {
                    }

      // Iterates from the end so that indices stay valid if Die, Leave or Move removes the current
      // member from Members.
      for (int i = Members.Count - 1; i >= 0; i--)
      {
        // Activists gain nothing; a lawmaker gains 1 experience with a 5% chance, and a president
        // gains 1 experience and 1 popularity with a 10% chance.
        switch (Members[i].Degree)
        {
          case _Person._Degree.Activist: break;
          case _Person._Degree.Lawmaker:
            if (_Random.Probability(0.05f))
              Members[i].Experience.AddPoints(1);
            break;
          case _Person._Degree.President:
            if (_Random.Probability(0.1f))
            {
              Members[i].Experience.AddPoints(1);
              Members[i].Popularity.AddPoints(1);
            }
            break;
        }

        // Death is only rolled from age 65. Seven age bands give base chances from 0.0003 up to
        // 0.0078, which are then scaled by the country's Life value and by the year.
        if(Members[i].Age >= 65)
        {
          // random life end
          switch (_Math.Switch(Members[i].Age, 70.0f, 75.0f, 80.0f, 85.0f, 90.0f, 95.0f))
          {
            case 0: p = 0.0003f; break;
            case 1: p = 0.0008f; break;
            case 2: p = 0.0014f; break;
            case 3: p = 0.0024f; break;
            case 4: p = 0.0029f; break;
            case 5: p = 0.0048f; break;
            case 6: p = 0.0078f; break;
          }

          // Life is read as a percentage: a Life of 80 multiplies the base chance by 0.8.
          p *= (Instance.Country.Data.Life * 0.01f);

          // The factor falls by 0.0001 for each year and is floored at 0.5. In year 2000 it is
          // 0.8, so a base of 0.0024 with Life 80 gives 0.0024 * 0.8 * 0.8 = 0.001536.
          float expectancy = Math.Max(1f - (0.0001f * Instance.Year), 0.5f);
          p *= expectancy;

          if (_Random.Probability(p))
          {
            Members[i].Die(_Person._DeathType.Natural);
            // A dead member is skipped for the rest of the loop, so no loyalty, absence, scandal
            // or defection roll touches them.
            continue;
          }
        }

                    // Each member loses _Random.Range(1, 3) loyalty points with a chance equal to
                    // their own Behaviour.Loyality.
                    if (_Random.Probability(Members[i].Behaviour.Loyality))
                    {
                        Members[i].Loyalty.RemovePoints(_Random.Range(1, 3));
                    }

                    // Absence and scandal rolls only apply to lawmakers and presidents, not to
                    // activists.
                    if (Members[i].Degree != _Person._Degree.Activist)
                    {
                        // Only members with Busy at 0 can start an absence. The chance has two
                        // stages: the country band (0.5 for the least active country down to 0.1),
                        // then the member's own Absence value.
                        if (Members[i].Busy == 0)
                        {
                            switch (_Math.Switch(Country.Activeness, 30.0f, 45.0f, 55.0f, 70.0f))
                            {
                                case 0: p = 0.50f; break;
                                case 1: p = 0.40f; break;
                                case 2: p = 0.30f; break;
                                case 3: p = 0.20f; break;
                                case 4: p = 0.10f; break;
                            }

                            if (_Random.Probability(p))
                                if (_Random.Probability(Members[i].Behaviour.Absence))
                                    Members[i].StartAbsence();
                        }
                        // Three corruption thresholds give four bands, and the lowest band has a
                        // chance of 0, so scandals need at least the second band; the member's
                        // Scandal value then decides.
                        switch (_Math.Switch(Country.Corruption, 30.0f, 50.0f, 70.0f))
                        {
                            case 0: p = 0.00f; break;
                            case 1: p = 0.01f; break;
                            case 2: p = 0.025f; break;
                            case 3: p = 0.05f; break;
                        }

                        if (_Random.Probability(p))
                            if (_Random.Probability(Members[i].Behaviour.Scandal))
                                Members[i].Scandal();
                    }

                    // CHANGING PARTY

                    p = 0;

                    // Defection is only possible while the party has more than one lawmaker.
                    // Lawmakers is recomputed on each iteration, so defections earlier in the loop
                    // can switch this off for the remaining members.
                    if (Lawmakers.Count > 1)
                    {
                        // _Math.Linear maps Corruption onto a chance range: from 10 to 80 onto 0
                        // to 0.3 for Instance.Party, and from 20 to 80 onto 0 to 0.1 for other
                        // parties, so the Instance party is more exposed to defection.
                        if (Instance.Party == this)
                            p = _Math.Linear(Country.Corruption, 10.0f, 80.0f, 0.0f, 0.3f);
                        else
                            p = _Math.Linear(Country.Corruption, 20.0f, 80.0f, 0.0f, 0.1f);
                    }

                    // Members with a nonzero Locked value never defect; the others pass the
                    // corruption roll and then a loyalty table.
                    if (Members[i].Locked == 0 && _Random.Probability(p))
                    {
                        // Loyalty 0 gives 0.11 and loyalty 4 gives 0.015; 5 and any other value
                        // give 0, so fully loyal members never go further.
                        switch (Members[i].Loyalty.Value)
                        {
                            case 0: p = 0.110f; break;
                            case 1: p = 0.090f; break;
                            case 2: p = 0.060f; break;
                            case 3: p = 0.030f; break;
                            case 4: p = 0.015f; break;
                            case 5: default: p = 0; break;
                        }

                        // After the member's own Move chance, an activist leaves. A lawmaker has
                        // an even split between moving to a random competitor and leaving. A
                        // president matches no case and stays.
                        if (_Random.Probability(p))
                            if (_Random.Probability(Members[i].Behaviour.Move))
                                switch (Members[i].Degree)
                                {
                                    case _Person._Degree.Activist:
                                        Members[i].Leave();
                                        break;
                                    case _Person._Degree.Lawmaker:
                                        if (_Random.Probability(0.5f))
                                            Members[i].Move(Members[i].Party.Competitors.Random());
                                        else
                                            Members[i].Leave();
                                        break;
                                }
                    }
                }

                // Only Instance.Party settles money, black money, missions, loans and
                // difficulty-driven voter drift; every other party takes the else branch.
                if (Instance.Party == this)
                {
                    // A balance that would push Money below zero sets it to exactly 0 instead of
                    // going negative: Money 3 with balance -5 gives 0, while Money 10 with balance
                    // -5 gives 5 through AddMoney.
                    if (Money + MoneyBalance < 0)
                        Money = 0;
                    else
                        AddMoney(MoneyBalance);

                    // Same floor-at-zero rule as Money, using BlackBalance and AddBlack.
                    if (Black + BlackBalance < 0)
                        Black = 0;
                    else
                        AddBlack(BlackBalance);

                    // Iterates backwards because proposals can be removed. A proposal is dropped
                    // with a 40% chance each week, from both the game alerts and Missions.
                    for (int i = Missions.Count - 1; i >= 0; i--)
                    {
                        if (Missions[i].Status == _Mission._Status.Proposal)
                        {
                            if (_Random.Probability(0.4f))
                            {
                                Instance.Game.Alerts.Remove(Missions[i]);
                                Missions.Remove(Missions[i]);
                            }
                        }
                        else if (Missions[i].Status == _Mission._Status.Active)
                        {
                            // Only active missions with a positive Turns count are timed; each
                            // week takes one turn, and reaching 0 fails the mission. An active
                            // mission whose Turns is already 0 is never failed here.
                            if (Missions[i].Turns > 0)
                            {
                                Missions[i].Turns--;

                                if (Missions[i].Turns <= 0)
                                    _Mission.Failure(Missions[i]);
                            }
                        }
                    }

                    // Runs after the mission countdown, so it sees missions that were removed or
                    // failed this week.
                    _Mission.OnTurn();

                    p = 0;

                    // With lawmakers, a difficulty-based chance (0.51 at M1 up to 0.58 at M7)
                    // decides whether the party loses up to 0.40 points or gains up to 0.35, so
                    // drift tends downward and more so at higher difficulty.
                    if (Lawmakers.Count > 0)
                    {
                        switch (Instance.Difficulty.Main)
                        {
                            case _Difficulty._Main.M1: p = 0.510f; break;
                            case _Difficulty._Main.M2: p = 0.525f; break;
                            case _Difficulty._Main.M3: p = 0.540f; break;
                            case _Difficulty._Main.M4: p = 0.550f; break;
                            case _Difficulty._Main.M5: p = 0.560f; break;
                            case _Difficulty._Main.M6: p = 0.570f; break;
                            case _Difficulty._Main.M7: p = 0.580f; break;
                        }

                        if (_Random.Probability(p))
                            RemoveVoters(_Random.Range(0.00f, 0.40f));
                        else
                            AddVoters(_Random.Range(0.00f, 0.35f));
                    }
                    else
                    {
                        // Without lawmakers, the chance to gain is at least 0.5; of the four
                        // bands, the one for the smallest Voters gives the most (0.515) and the
                        // top band gives 0.5, and the gain or loss is drawn from 0.05 to 0.30.
                        // AddVoters still applies its own difficulty scaling.
                        switch (_Math.Switch(Voters, 2, 3.5f, 5))
                        {
                            case 0: p = 0.515f; break;
                            case 1: p = 0.510f; break;
                            case 2: p = 0.505f; break;
                            case 3: p = 0.500f; break;
                        }


                        if (_Random.Probability(p))
                            AddVoters(_Random.Range(0.05f, 0.30f));
                        else
                            RemoveVoters(_Random.Range(0.05f, 0.30f));

                    }

                    // Each credit's debt falls by its Data.Cost every week. The same cost is
                    // counted in MoneyCredit, so the payment leaves Money through MoneyBalance. A
                    // credit that reaches 0 or less posts message 4 and is removed, iterating
                    // backwards for that reason.
                    for (int i = Credits.Count - 1; i >= 0; i--)
                    {
                        Credits[i].Debt -= Credits[i].Data.Cost;

                        if (Credits[i].Debt <= 0)
                        {
                            _Message.Add(4, Credits[i].ID);

                            Credits.Remove(Credits[i]);
                        }
                    }
                }
                else
                {
                    // For other parties, a random member gains 1 popularity with a 10% chance, and
                    // within that the leader gains 3 more with a further 10% chance, which is 1%
                    // per week overall.
                    if (Members.Count > 0 && _Random.Probability(0.1f))
                    {
                        Members.Random().Popularity.AddPoints(1);

                        if (_Random.Probability(0.1f))
                            Leader.Popularity.AddPoints(3);
                    }

                    // A party with no lawmakers and under 0.05 voters is removed with a 5% weekly
                    // chance, but only while more than two parties are active.
                    if (Country.PartiesActive.Count > 2)
                    {
                        if (Lawmakers.Count == 0 && Voters < 0.05f)
                        {
                            if (_Random.Probability(0.05f))
                                Remove();
                        }
                    }
                }

                // Only the front queued change is tried, with its own chance. If the roll fails,
                // it stays at the front and blocks later entries until a later week succeeds.
                if (VotersQueue.Count > 0 && _Random.Probability(VotersQueueProbabilty[0]))
                {
                    ChangeVoters(VotersQueue[0]);
                    VotersQueue.RemoveAt(0);
                    VotersQueueProbabilty.RemoveAt(0);
                }

                // Refreshes the interview and election counts once the rest of the week's changes
                // are done.
                Stats.EndWeek();

                yield break;
            }

        /// <summary>
        /// Ages every member by one year. Instance.Party also appends a yearbook snapshot, which
        /// assumes InitializeYearbook has already created the lists.
        /// </summary>
        internal IEnumerator EndYear()
        {
            foreach (var x in Members)
                x.Age++;

            if (this == Instance.Party)
                AddYearbook();

            yield break;
        }
        #endregion

        #region Data
        internal _PartyData Data { get { return Lib.Parties.Any(x => x.ID == ID) ? Lib.Parties[ID - 1] : Lib.Parties[0]; } }
        internal _ColorData ColorData { get { return Lib.Colors[ColorID - 1]; } }

        internal void Load()
        {
            Stats.Party = this;

            if (Instance.Party != this)
                AI.Party = this;

            if (Instance.Data.LastBuild == 0)
            {
            }
        }

        /// <summary>
        /// Creates a bare party of the given type with placeholder names and colour 1. Initialize
        /// still has to be called, and Ideologies is null so Initialize fills in zero scores.
        /// </summary>
        internal static _Party Generate(_Type type)
        {
            var x = new _Party();
            switch (type)
            {
                case _Type.Custom:
                    // A custom party takes one more than the largest existing custom ID, or
                    // Parties.offsetID when there are none yet. A Random party keeps ID 0 from the
                    // default constructor, and a Real party gets no names or ID here.
                    x.ID = Parties.Data.Custom.Count > 0 ? Parties.Data.Custom.Max(y => y.ID) + 1 : Parties.offsetID;
                    x.AcronymOriginal = "CP";
                    x.AcronymInternational = "CP";
                    x.NameOriginal = "Custom Party";
                    x.NameInternational = "Custom Party";
                    break;

                case _Type.Random:
                    x.AcronymOriginal = "NP";
                    x.AcronymInternational = "NP";
                    x.NameOriginal = "New Party";
                    x.NameInternational = "New Party";
                    break;
            }
            x.ColorID = 1;
            x.Type = type;

            return x;
        }
        #endregion

        #region Actions
        [OnDeserializing]
        void SetCountryRegionDefault(StreamingContext sc)
        {
        }
        #endregion

        #region Money
        /// <summary>
        /// Black-money income per week is the sum of active law values, a corruption band and
        /// country events.
        /// </summary>
        internal int BlackLaws { get { return Country.LawsActive.Sum(x => x.Data.Black); } }
        /// <summary>
        /// Two corruption thresholds give bands 0, 1 and 2, and the band itself is the black income
        /// from corruption.
        /// </summary>
        internal int BlackCorruption { get { switch (_Math.Switch(Country.Corruption, 40, 65)) { default: return 0; case 1: return 1; case 2: return 2; } } }
        internal int BlackEvents { get { return Country.Events.Sum(x => x.black); } }
        internal int BlackBalance { get { return BlackLaws + BlackCorruption + BlackEvents; } }


        /// <summary>
        /// In sandbox mode nothing changes. The method returns true in every case and then asks the
        /// game to redraw money displays.
        /// </summary>
        internal bool AddBlack(int a)
        {
            if (Instance.Data.sandbox)
                return true;

            Black += a;

            Instance.Game.RefreshMoney();
            return true;
        }

        internal void RemoveBlack(int a)
        {
            RemoveBlack(a, () => { });
        }

        /// <summary>
        /// The action b runs only when the removal happens, which is always in sandbox and
        /// otherwise only if Black covers a. If funds are short, nothing changes, b is skipped and
        /// no error is reported, so callers use b as the on-success step.
        /// </summary>
        internal void RemoveBlack(int a, Action b)
        {
            if (Instance.Data.sandbox)
            {
                b.Invoke();
                return;
            }

            if (Black >= a)
            {
                Black -= a;
                Statistics.Data.BlackMoneySpent += a;
                b.Invoke();

                Instance.Game.RefreshMoney();
            }
        }
        #endregion

        #region Members
        /// <summary>
        /// The setter stores only the ID and does not check that the person is in Members.
        /// </summary>
        internal _Person Leader { get { return Members.Find(x => x.ID == LeaderID); } set { LeaderID = value.ID; } }
        internal _Person President { get { return Members.Find(x => x.Degree == _Person._Degree.President); } }
        internal List<_Person> Activists { get { return Members.FindAll(x => x.Degree == _Person._Degree.Activist); } }
        internal List<_Person> Lawmakers { get { return Members.FindAll(x => x.Degree == _Person._Degree.Lawmaker); } }
        /// <summary>
        /// Share of parliament seats held, in percent: 15 lawmakers out of 200 seats gives 7.5.
        /// VoteLaw uses it to pick an amendment size column.
        /// </summary>
        internal float LawmakersPercent { get { return (float)Lawmakers.Count / Country.Parliament.Seats.Count * 100; } }
        internal float Age { get { return (float)Members.Sum(x => x.Age) / Members.Count; } }

        /// <summary>
        /// Promotes an activist to lawmaker, first recruiting one with mode 2 if there are none, so
        /// a person is always returned.
        /// </summary>
        internal _Person AddLawmaker()
        {
            if (Activists.Count == 0)
                AddActivist(2);

            // Ordering by the Leader flag descending puts leaders first, and popularity breaks
            // ties among the rest.
            var p = Activists.OrderByDescending(x => x.Leader).ThenByDescending(x => x.Popularity.Value).FirstOrDefault();
            p.AddHistory(2);
            p.Degree = _Person._Degree.Lawmaker;

            return p;
        }

        internal void AddActivists(int number, int mode)
        {
            for (int i = 0; i < number; i++)
                AddActivist(mode);
        }

        /// <summary>
        /// Creates a new activist for this party, initialises it with mode, adds it to Members and
        /// records history entry 1 with its party ID.
        /// </summary>
        internal void AddActivist(int mode)
        {
            var x = new _Person(this, Country.Data);

            x.Degree = _Person._Degree.Activist;
            x.Initialize(mode);

            Members.Add(x);

            x.AddHistory(1, x.partyID);

            // The first member added becomes leader through ChooseLeader.
            if (Members.Count == 1)
                ChooseLeader();
        }

        /// <summary>
        /// Only acts when there is no current leader. It picks the most popular member, with ties
        /// broken by loyalty and then experience, and hands over through that person's SetLeader.
        /// </summary>
        internal void ChooseLeader()
        {
            if (Leader == null && Members.Count > 0)
                Members.OrderByDescending(x => x.Popularity.Value).ThenByDescending(x => x.Loyalty.Value).ThenByDescending(x => x.Experience.Value).FirstOrDefault().SetLeader();
        }

        internal void RemoveMember()
        {
        }
        #endregion

        #region Budget
        /// <summary>
        /// Weekly money income is MoneyLawmakers plus event and law amounts, minus the cost of
        /// every open credit; EndWeek applies it for Instance.Party only.
        /// </summary>
        internal int MoneyEvents { get { return Country.Events.Sum(x => x.money); } }
        internal int MoneyLaws { get { return Country.LawsActive.Sum(x => x.Data.Money); } }
        internal int MoneyCredit { get { return Credits.Sum(x => -x.Data.Cost); } }
        internal int MoneyBalance { get { return MoneyLawmakers + MoneyEvents + MoneyLaws + MoneyCredit; } }
        internal int MoneyPresident { get { return (President != null) ? 1 : 0; } }
        /// <summary>
        /// Income from parliamentary presence: 1 for having any lawmaker, plus the band index of
        /// the seat share n. With 30 lawmakers of 200 plenary seats, n is 15, which is below the
        /// first threshold of 20, so the band adds nothing and the total is 1.
        /// </summary>
        internal int MoneyLawmakers
        {
            get
            {
                float t = Country.Parliament.Plenary.SeatNumber;
                float n = (Lawmakers.Count * 100) / t;

                int x = 0;

                if (Lawmakers.Count > 0)
                    x += 1;

                x += _Math.Switch(n, 20.0f, 40.0f, 60.0f, 80.0f);

                return x;
            }
        }

        /// <summary>
        /// Same contract as AddBlack: no change in sandbox, true in every case, and a money display
        /// refresh otherwise.
        /// </summary>
        internal bool AddMoney(int a)
        {
            if (Instance.Data.sandbox)
                return true;

            Money += a;

            Instance.Game.RefreshMoney();
            return true;
        }

        internal void RemoveMoney(int a)
        {
            RemoveMoney(a, () => { });
        }

        /// <summary>
        /// Spends only when Money covers a, adds the amount to the MoneySpent statistic, then runs
        /// b and refreshes. If funds are short, nothing happens and b is skipped.
        /// </summary>
        internal void RemoveMoney(int a, Action b)
        {
            if (Instance.Data.sandbox)
            {
                b.Invoke();
                return;
            }

            if (Money >= a)
            {
                Money -= a;
                Statistics.Data.MoneySpent += a;
                b.Invoke();

                Instance.Game.RefreshMoney();
            }
        }
        #endregion

        #region Voters
        /// <summary>
        /// Voters 25 gives 0.25.
        /// </summary>
        internal float VotersPercentage { get { return Voters / 100; } }
        /// <summary>
        /// Citizens whose partyID matches this party. Its count, times 0.2 and truncated, sets the
        /// threshold for strong ideologies in the AI: 23 citizens give a threshold of 4.
        /// </summary>
        internal List<_Citizen> VotersCitizen { get { return Country.Citizens.FindAll(x => x.partyID == ID); } }
        internal int Credibility { get { return 0; } }

        /// <summary>
        /// Positive values add and zero or negative values remove the absolute amount. Zero
        /// therefore goes to RemoveVoters, which moves nothing but still refreshes the party
        /// display.
        /// </summary>
        internal void ChangeVoters(float a)
        {
            if (a > 0.0f)
                AddVoters(a);
            else
                RemoveVoters(Math.Abs(a));
        }

        /// <summary>
        /// Applies a only by the sign of the entry in list for the country's top-ranked ideology:
        /// positive adds a, negative removes it, and zero does nothing. Nothing happens if the
        /// country has no ideologies or list lacks that ID.
        /// </summary>
        internal void ChangeVoters(float a, List<_Ideology> list)
        {
            if (Country.Ideologies.Count > 0 && list.Any(x => x.ID == Country.RankIdeologies[0].ID))
            {
                var ideology = list.Find(x => x.ID == Country.RankIdeologies[0].ID).Number;
                if (ideology > 0)
                    ChangeVoters(a);
                else if (ideology < 0)
                    ChangeVoters(-a);
                else
                    return;
            }
        }

        /// <summary>
        /// The first percentage is applied at once, and each later one is merged into the queue
        /// slot one place earlier. For example, with queue [1.0] at chance 0.5, AddVotersQueue(0.3,
        /// 2, 0.5, 0.4) adds 2 now, makes slot 0 equal 1.5 at chance 0.4, and appends 0.4 at chance
        /// 0.3.
        /// </summary>
        internal void AddVotersQueue(float probability, params float[] percentages)
        {
            if (percentages.Length > 0)
            {
                AddVoters(percentages[0]);

                for (int i = 0; i < percentages.Length - 1; i++)
                {
                    if (VotersQueue.Count > i)
                    {
                        VotersQueue[i] += percentages[i + 1];
                        // A shared slot gets the plain mean of its old and new chances, not a
                        // weighted one.
                        VotersQueueProbabilty[i] = (VotersQueueProbabilty[i] + probability) / 2.0f;
                    }
                    else
                    {
                        VotersQueue.Add(percentages[i + 1]);
                        VotersQueueProbabilty.Add(probability);
                    }
                }
            }
        }

        /// <summary>
        /// Moves a points of vote share to this party from its competitors. For Instance.Party the
        /// amount is first scaled by difficulty, by its lawmakers' scandals and by its current
        /// share. The gain is then capped so Voters stays at or below 100.
        /// </summary>
        internal void AddVoters(float a)
        {
            if (Instance.Party == this)
            {
                switch (Instance.Difficulty.Main)
                {
                    case _Difficulty._Main.M1: a *= 1.200f; break;
                    case _Difficulty._Main.M2: a *= 1.150f; break;
                    case _Difficulty._Main.M3: a *= 1.100f; break;
                    case _Difficulty._Main.M4: a *= 1.000f; break;
                    case _Difficulty._Main.M5: a *= 0.900f; break;
                    case _Difficulty._Main.M6: a *= 0.850f; break;
                    case _Difficulty._Main.M7: a *= 0.800f; break;
                }

                // Total lawmaker scandals are cut into four bands, giving factors of 1, 0.9, 0.8
                // and 0.7. At difficulty M5 with a scandal factor of 0.9, a gain of 2 becomes 1.62
                // before the share factor.
                switch (_Math.Switch(Instance.Party.Lawmakers.Sum(x => x.Scandals), 3, 6, 9))
                {
                    case 0:
                        break;
                    case 1:
                        a *= 0.9f;
                        break;
                    case 2:
                        a *= 0.8f;
                        break;
                    case 3:
                        a *= 0.7f;
                        break;
                }

                // _Math.Linear maps Voters from 5 to 100 onto a factor from 0.25 to 1.00, so the
                // size of the gain depends on the current share.
                a *= _Math.Linear(Voters, 5, 100, 0.25f, 1.00f, true);
            }

            if (Voters + a > 100.0f)
                a = 100.0f - Voters;

            // Each competitor gives up an equal slice. A competitor that would go negative is
            // clamped at 0 and its shortfall is removed from the gain, so the total of all shares
            // is kept. For example, 3 points across three rivals takes 1 from each, but a rival at
            // 0.4 only gives 0.4, so the gain becomes 2.4.
            if (a > 0)
            {
                float x = a / Competitors.Length;
                float y = 0;

                foreach (var party in Competitors)
                {
                    party.Voters -= x;

                    if (party.Voters < 0.0f)
                    {
                        y += Math.Abs(party.Voters);
                        party.Voters = 0.0f;
                    }
                }

                a -= y;
            }

            Voters += a;

            Instance.Game.RefreshParty();

            // percentageMax tracks the highest share reached, for the party statistics.
            if (Stats.percentageMax < Voters)
                Stats.percentageMax = Voters;
        }

        /// <summary>
        /// Raises the share without taking anything from competitors and clamps it at 100. Negative
        /// input is only logged as a warning and changes nothing.
        /// </summary>
        internal void AddVotersStart(float a)
        {
            if (a >= 0.0f)
            {
                Voters += a;
                if (Voters > 100.0f)
                    Voters = 100.0f;
            }
            else
                Log.WARNING(a + " is not possible to add to percent");
        }

        /// <summary>
        /// Mirror of AddVotersQueue: the first amount is removed now, and the later ones are
        /// subtracted from existing queue slots or appended as negative entries.
        /// </summary>
        internal void RemoveVotersQueue(float probability, params float[] percentages)
        {
            if (percentages.Length > 0)
            {
                RemoveVoters(percentages[0]);

                for (int i = 0; i < percentages.Length - 1; i++)
                {
                    if (VotersQueue.Count > i)
                    {
                        VotersQueue[i] -= percentages[i + 1];
                        VotersQueueProbabilty[i] = (VotersQueueProbabilty[i] + probability) / 2.0f;
                    }
                    else
                    {
                        VotersQueue.Add(-percentages[i + 1]);
                        VotersQueueProbabilty.Add(probability);
                    }
                }
            }
        }

        /// <summary>
        /// Caps the loss at the current share so Voters cannot go below 0, then gives each
        /// competitor an equal slice. Unlike AddVoters, competitors are not capped at 100.
        /// </summary>
        internal void RemoveVoters(float a)
        {
            if (a > Voters)
                a = Voters;

            if (a > 0)
            {
                float x = a / Competitors.Length;

                foreach (var party in Competitors)
                    party.Voters += x;
            }

            Voters -= a;

            Instance.Game.RefreshParty();

            if (Stats.percentageMax < Voters)
                Stats.percentageMax = Voters;
        }

        /// <summary>
        /// Lowers the share without touching competitors and floors it at 0. A negative argument is
        /// only logged.
        /// </summary>
        internal void RemoveVotersStart(float a)
        {
            if (a >= 0)
            {
                Voters -= a;
                if (Voters < 0.0f)
                    Voters = 0.0f;
            }
            else
                Log.WARNING(a + " is not possible to add to percent");
        }
        #endregion

        #region Chronology
        /// <summary>
        /// Needs year.ID of at least 1 and a yearbook entry for that ID. If entry 3 is 12.5 and
        /// entry 2 is 10, the change is 2.5.
        /// </summary>
        internal float YearbookVotersChange(_Year year)
        {
            return YearbookVoters[year.ID] - YearbookVoters[year.ID - 1];
        }

        internal int YearbookMoneyChange(_Year year)
        {
            return YearbookMoney[year.ID] - YearbookMoney[year.ID - 1];
        }

        internal int YearbookBlackChange(_Year year)
        {
            return YearbookBlack[year.ID] - YearbookBlack[year.ID - 1];
        }

        /// <summary>
        /// Seeds index 0 with the current values; it must run before AddYearbook or any
        /// YearbookChange call.
        /// </summary>
        internal void InitializeYearbook()
        {
            YearbookVoters = new List<float>() { Voters };
            YearbookMoney = new List<int>() { Money };
            YearbookBlack = new List<int>() { Black };
        }

        internal void AddYearbook()
        {
            YearbookVoters.Add(Voters);

            YearbookMoney.Add(Money);
            YearbookBlack.Add(Black);
        }
        #endregion

        #region Enums
        internal enum _Status { Active, Inactive }
        internal enum _Type { Real, Custom, Random }
        #endregion

        #region Classes
        /// <summary>
        /// Decision logic for non-player parties. Party is not serialised, so Load sets it again
        /// after a game is restored.
        /// </summary>
        [Serializable]
        public class _AI
        {
            [NonSerialized]
            internal _Party Party;

            internal int BehaviourID;

            internal _AI(_Party p) { Party = p; }

            /// <summary>
            /// Builds a new _Behaviour from BehaviourID on every access instead of storing one.
            /// </summary>
            internal _Behaviour Behaviour { get { return new _Behaviour(BehaviourID); } }

            public class _Behaviour
            {
                internal const int Length = 3;

                public _Behaviour(int mode)
                {
                    switch (mode)
                    {
                        default:
                            break;
                    }
                }
            }

            /// <summary>
            /// Scores a law vote from the party's view and returns 1 or 0 when the score passes 3
            /// in either direction, or 3 otherwise or when the party has no ideologies. The law's
            /// ideology list must hold every ID in Party.Ideologies, or First throws.
            /// </summary>
            internal int VoteLaw(_VoteLaw vote)
            {
                if (Party.Ideologies.Count > 0)
                {
                    int points = 0;

                    // The law's stance on each party ideology, from -3 to +3, adds or subtracts
                    // its size minus the ideology's index, but never below 0. For the top ideology
                    // a +3 law adds 3, for the second a +2 law adds 1, and for the third a +1 law
                    // adds 0.
                    for (int i = 0; i < Party.Ideologies.Count; i++)
                    {
                        switch (vote.Law.Data.Ideologies.First(x => x.ID == Party.Ideologies[i].ID).Number)
                        {
                            default:
                                break;

                            case +3:
                                points += Math.Max(0, +3 - i);
                                break;
                            case +2:
                                points += Math.Max(0, +2 - i);
                                break;
                            case +1:
                                points += Math.Max(0, +1 - i);
                                break;
                            case -3:
                                points -= Math.Max(0, +3 - i);
                                break;
                            case -2:
                                points -= Math.Max(0, +2 - i);
                                break;
                            case -1:
                                points -= Math.Max(0, +1 - i);
                                break;
                        }
                    }

                    // Ideologies scoring above 20% of this party's citizen count are weighed again
                    // with heavier weights of 7, 5 and 3, each reduced by the index.
                    int ideologyPoints = (int)(Party.VotersCitizen.Count * 0.2f);
                    for (int i = 0; i < Party.Ideologies.Count; i++)
                    {
                        if (Party.Ideologies[i].Number > ideologyPoints)
                        {
                            switch (vote.Law.Data.Ideologies.First(x => x.ID == Party.Ideologies[i].ID).Number)
                            {
                                default:
                                    break;

                                case +3:
                                    points += Math.Max(0, +7 - i);
                                    break;
                                case +2:
                                    points += Math.Max(0, +5 - i);
                                    break;
                                case +1:
                                    points += Math.Max(0, +3 - i);
                                    break;
                                case -3:
                                    points -= Math.Max(0, +7 - i);
                                    break;
                                case -2:
                                    points -= Math.Max(0, +5 - i);
                                    break;
                                case -1:
                                    points -= Math.Max(0, +3 - i);
                                    break;
                            }
                        }
                    }

                    // A law proposed by this party's own lawmaker earns 5. A law from another
                    // party is penalised for constitutional changes and for a small caucus (2
                    // points for the lowest band, 1 for the next), then moved from -8 to +4 by
                    // relations with the proposer's party.
                    if (vote.Law.Lawmaker != null)
                    {
                        if (vote.Law.Lawmaker.Party == Party)
                            points += 5;
                        else
                        {
                            if (vote.Law.Data.Type == _Law._Type.CONSTITUTIONAL)
                                switch (vote.Mode)
                                {
                                    case _Law._Mode.Write: points--; break;
                                    case _Law._Mode.Change: points -= 2; break;
                                    case _Law._Mode.Remove: points -= 3; break;
                                }

                            switch (_Math.Switch(Party.Lawmakers.Count, 2.0f, 4.0f))
                            {
                                case 0: points -= 2; break;
                                case 1: points--; break;
                                case 2: break;
                            }

                            if (vote.Law.Lawmaker.Party != null)
                                switch (_Math.Switch(Party.Country.RelationsParties.Value(Party, vote.Law.Lawmaker.Party), new float[] { -12, -9, -6, -3, 0, 3, 6, 9, 12 }))
                                {
                                    case 0: points -= 8; break;
                                    case 1: points -= 5; break;
                                    case 2: points -= 3; break;
                                    case 3: points -= 1; break;
                                    case 4: break;
                                    case 5: break;
                                    case 6: points += 1; break;
                                    case 7: points += 2; break;
                                    case 8: points += 3; break;
                                    case 9: points += 4; break;
                                }
                        }
                    }

                    // The first value of the law's Person data adds 1 to 3 points; other values
                    // add nothing.
                    switch (vote.Law.Data.Person[0])
                    {
                        case 1:
                            points++;
                            break;
                        case 2:
                            points += 2;
                            break;
                        case 3:
                            points += 3;
                            break;
                    }

                    // The Like and Dislike lists are checked against Instance.Country, not this
                    // party's Country.
                    if (vote.Law.Data.Like.Any(x => x.ID == Instance.Country.ID))
                        points += 3;

                    if (vote.Law.Data.Dislike.Any(x => x.ID == Instance.Country.ID))
                        points -= 3;

                    // Seven budget-balance bands against four bands of the law's budget value. In
                    // the lowest balance band, laws in the lowest budget band lose 5 and those in
                    // the highest gain 4; in the two top balance bands the low laws gain and the
                    // high ones lose, and band 4 changes nothing.
                    switch (_Math.Switch(Party.Country.BudgetBalance, -6, -4, -2, 0, 2, 4))
                    {
                        case 0:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points -= 5;
                                    break;
                                case 1:
                                    points -= 4;
                                    break;
                                case 2:
                                    points += 3;
                                    break;
                                case 3:
                                    points += 4;
                                    break;
                            }
                            break;
                        case 1:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points -= 3;
                                    break;
                                case 1:
                                    points -= 2;
                                    break;
                                case 2:
                                    points += 2;
                                    break;
                                case 3:
                                    points += 3;
                                    break;
                            }
                            break;
                        case 2:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points -= 2;
                                    break;
                                case 1:
                                    points--;
                                    break;
                                case 2:
                                    points++;
                                    break;
                                case 3:
                                    points += 2;
                                    break;
                            }
                            break;
                        case 3:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points -= 2;
                                    break;
                                case 1:
                                    break;
                                case 2:
                                    break;
                                case 3:
                                    points += 2;
                                    break;
                            }
                            break;
                        case 4:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    break;
                                case 1:
                                    break;
                                case 2:
                                    break;
                                case 3:
                                    break;
                            }
                            break;
                        case 5:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points++;
                                    break;
                                case 1:
                                    points++;
                                    break;
                                case 2:
                                    points--;
                                    break;
                                case 3:
                                    points -= 2;
                                    break;
                            }
                            break;
                        case 6:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points += 2;
                                    break;
                                case 1:
                                    points++;
                                    break;
                                case 2:
                                    points--;
                                    break;
                                case 3:
                                    points -= 2;
                                    break;
                            }
                            break;
                    }

                    // A second table on the country's Budget level: at the lowest level the law
                    // budget bands give -5, -3, +2 and +4, while at the highest they give +2, +2,
                    // -1 and -3.
                    switch (_Math.Switch(Party.Country.Budget, -50, 0, 100, 300))
                    {
                        case 0:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points -= 5;
                                    break;
                                case 1:
                                    points -= 3;
                                    break;
                                case 2:
                                    points += 2;
                                    break;
                                case 3:
                                    points += 4;
                                    break;
                            }
                            break;
                        case 1:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points -= 3;
                                    break;
                                case 1:
                                    points -= 2;
                                    break;
                                case 2:
                                    points += 2;
                                    break;
                                case 3:
                                    points += 3;
                                    break;
                            }
                            break;
                        case 2:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points--;
                                    break;
                                case 1:
                                    break;
                                case 2:
                                    points++;
                                    break;
                                case 3:
                                    break;
                            }
                            break;
                        case 3:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points++;
                                    break;
                                case 1:
                                    points += 2;
                                    break;
                                case 2:
                                    break;
                                case 3:
                                    points--;
                                    break;
                            }
                            break;
                        case 4:
                            switch (_Math.Switch(vote.Law.budget, -2, 0, 2))
                            {
                                case 0:
                                    points += 2;
                                    break;
                                case 1:
                                    points += 2;
                                    break;
                                case 2:
                                    points--;
                                    break;
                                case 3:
                                    points -= 3;
                                    break;
                            }
                            break;
                    }

                    // An unhappy country gives constitutional laws one extra point.
                    if (Party.Country.Happiness < 0 && vote.Law.Data.Type == _Law._Type.CONSTITUTIONAL)
                        points++;

                    // Laws on the party's positive list gain 3 when written and lose 3 when
                    // removed, and the reverse holds for the negative list. The Change mode skips
                    // this step.
                    switch (vote.Mode)
                    {
                        case _Law._Mode.Write:
                            if (Party.Data.PositiveLaws.Any(x => x.ID == vote.Law.ID))
                                points += 3;
                            if (Party.Data.NegativeLaws.Any(x => x.ID == vote.Law.ID))
                                points -= 3;
                            break;

                        case _Law._Mode.Remove:
                            if (Party.Data.PositiveLaws.Any(x => x.ID == vote.Law.ID))
                                points -= 3;
                            if (Party.Data.NegativeLaws.Any(x => x.ID == vote.Law.ID))
                                points += 3;
                            break;
                    }

                    // When the vote concerns a person from Instance.Party, this party's own share
                    // lowers support: none under the first band, up to -20 at the top. Difficulty
                    // then adds 2 at M1, down to -4 at M7.
                    if (vote.Person != null)
                        if (vote.Person.Party == Instance.Party)
                        {
                            switch (_Math.Switch(Party.Voters, 10, 20, 30, 40, 50, 60, 70, 80))
                            {
                                case 0:
                                    break;
                                case 1:
                                    points -= 1;
                                    break;
                                case 2:
                                    points -= 2;
                                    break;
                                case 3:
                                    points -= 3;
                                    break;
                                case 4:
                                    points -= 5;
                                    break;
                                case 5:
                                    points -= 7;
                                    break;
                                case 6:
                                    points -= 10;
                                    break;
                                case 7:
                                    points -= 15;
                                    break;
                                case 8:
                                    points -= 20;
                                    break;
                            }

                            switch (Instance.Difficulty.Main)
                            {
                                case _Difficulty._Main.M1:
                                    points += 2;
                                    break;
                                case _Difficulty._Main.M2:
                                    points++;
                                    break;
                                case _Difficulty._Main.M3:
                                    break;
                                case _Difficulty._Main.M4:
                                    points--;
                                    break;
                                case _Difficulty._Main.M5:
                                    points -= 2;
                                    break;
                                case _Difficulty._Main.M6:
                                    points -= 3;
                                    break;
                                case _Difficulty._Main.M7:
                                    points -= 4;
                                    break;
                            }
                        }

                    // Only the first amendment counts. The party's seat share picks column 0, 1 or
                    // 2 of its Size, using thresholds of 7.5% and 15%, and a size from -3 to +3 is
                    // doubled into points.
                    if (vote.Law.Amendments.Count > 0)
                    {
                        int mode = 0;
                        switch (_Math.Switch(Party.LawmakersPercent, 7.5f, 15f))
                        {
                            case 0:
                                mode = 0;
                                break;
                            case 1:
                                mode = 1;
                                break;
                            case 2:
                                mode = 2;
                                break;
                        }

                        switch (vote.Law.Amendments[0].Data.Size[mode])
                        {
                            case -3:
                                points -= 6;
                                break;
                            case -2:
                                points -= 4;
                                break;
                            case -1:
                                points -= 2;
                                break;
                            case 0:
                                break;
                            case 1:
                                points += 2;
                                break;
                            case 2:
                                points += 4;
                                break;
                            case 3:
                                points += 6;
                                break;
                        }
                    }

                    // Write votes map a high score to 1 and a low score to 0. Change and Remove
                    // votes do the reverse, so a score of 5 gives 0 on a removal and a score of -4
                    // gives 1.
                    if (points > 3)
                        return (vote.Mode == _Law._Mode.Write) ? 1 : 0;

                    if (points < -3)
                        return (vote.Mode == _Law._Mode.Write) ? 0 : 1;
                }

                // Scores from -3 to 3, and parties with no ideologies, end here.
                return 3;
            }

            /// <summary>
            /// Returns the index of the chosen candidate. A candidate from this party is chosen at
            /// once. Otherwise ideology overlap, relations, the government president's budget
            /// record and scandals are scored, and a tie at the top is broken at random.
            /// </summary>
            internal int VotePerson(_VotePerson vote)
            {
                // Each entry holds the candidate index and a running score, so the original index
                // survives the sort at the end.
                List<List<int>> points = new List<List<int>>();

                for (int i = 0; i < vote.Candidates.Count; i++)
                    points.Add(new List<int>() { i, 0 });

                // For each strong ideology at index n, every candidate whose party also holds it
                // above this party's threshold gains 5 minus n, never below 0: 5 for the top
                // ideology and 4 for the second.
                if (Party.Ideologies.Count > 0)
                    for (int n = 0; n < Party.Ideologies.Count; n++)
                        if (Party.Ideologies[n].Number > (int)(Party.VotersCitizen.Count * 0.2f))
                            for (int k = 0; k < vote.Candidates.Count; k++)
                                if (vote.Candidates[k].Party.Ideologies.Any(x => x.ID == Party.Ideologies[n].ID) && vote.Candidates[k].Party.Ideologies.Find(x => x.ID == Party.Ideologies[n].ID).Number > (int)(Party.VotersCitizen.Count * 0.2f))
                                    points[k][1] += Math.Max(0, 5 - n);

                for (int i = 0; i < vote.Candidates.Count; i++)
                {
                    // Own-party candidates win outright, before any later scoring is applied.
                    if (vote.Candidates[i].Party == Party)
                        return i;

                    // Relations are read from the candidate's party toward this party, and eight
                    // bands give -7, -5, -3, -1, +1, +3, +5 and +7.
                    switch (_Math.Switch(Party.Country.RelationsParties.Value(vote.Candidates[i].Party, Party), -15, -10, -5, 0, 5, 10, 15))
                    {
                        case 0:
                            points[i][1] -= 7;
                            break;
                        case 1:
                            points[i][1] -= 5;
                            break;
                        case 2:
                            points[i][1] -= 3;
                            break;
                        case 3:
                            points[i][1]--;
                            break;
                        case 4:
                            points[i][1]++;
                            break;
                        case 5:
                            points[i][1] += 3;
                            break;
                        case 6:
                            points[i][1] += 5;
                            break;
                        case 7:
                            points[i][1] += 7;
                            break;
                    }
                }

                // The sitting government president loses 2 while the country budget is negative,
                // comparing against Instance.Country.
                for (int i = 0; i < vote.Candidates.Count; i++)
                    if (vote.Candidates[i] == Instance.Country.Parliament.Government.President && Instance.Country.Budget < 0)
                        points[i][1] -= 2;

                // Each scandal costs the candidate one point.
                for (int i = 0; i < vote.Candidates.Count; i++)
                    points[i][1] -= vote.Candidates[i].Scandals;

                // A strict leader wins. For example, with scores of 4, 4 and 1, the top two tie
                // and the choice falls to RandomIndex; a single candidate also goes there.
                if (points.Count > 1)
                {
                    points = points.OrderByDescending(x => x[1]).ToList();
                    if (points[0][1] > points[1][1])
                        return points[0][0];
                }

                return vote.Candidates.RandomIndex();
            }

            /// <summary>
            /// The choice here is a random research index; no scoring affects it.
            /// </summary>
            internal int VoteResearch(_VoteResearch vote)
            {
                List<List<int>> points = new List<List<int>>();

                for (int i = 0; i < vote.Researches.Count; i++)
                    points.Add(new List<int>() { i, 0 });

                return vote.Researches.RandomIndex();
            }
        }

        /// <summary>
        /// Per-party statistics. Party is not serialised and is set again in Load.
        /// </summary>
        [Serializable]
        internal class _Stats
        {
            [NonSerialized]
            internal _Party Party;
            internal int turnStart; // Turn of foundation.
            internal int turnEnd; // Turn of removal.
            internal int interviews; // Number of interviews.
            internal int elections; //Number of elections.
            internal float percentageMax; // Maximum percentage of voters.

            internal _Stats(_Party p)
            {
                Party = p;
                turnStart = Instance.Turn;
            }

            /// <summary>
            /// Only meaningful after Remove has set turnEnd; a party founded on turn 10 and removed
            /// on turn 60 gives 50.
            /// </summary>
            internal int Duration { get { return turnEnd - turnStart; } } // Duration of existence.

            /// <summary>
            /// Recounts past interviews and elections from the country calendar each week instead
            /// of incrementing, so the values always match the calendar.
            /// </summary>
            internal void EndWeek()
            {
                interviews = Party.Country.Calendar.GetPastElements<_Interview>().Count;
                elections = Party.Country.Calendar.GetPastElements<_Election>().Count;
            }
        }

        /// <summary>
        /// Trend data per key. The function table List is not serialised and is rebuilt by
        /// Initialize, while Elements is saved.
        /// </summary>
        [Serializable]
        public class _Trends
        {
            [NonSerialized]
            internal _Party Party;

            [NonSerialized]
            internal Dictionary<int, _TrendFunc> List;

            internal Dictionary<int, _Trend> Elements;

            /// <summary>
            /// Elements gets one _Trend for each key in List as it stands right after Initialize
            /// has replaced it with a new dictionary.
            /// </summary>
            public _Trends(_Party p)
            {
                Initialize(p);

                Elements = new Dictionary<int, _Trend>();
                foreach (var x in List)
                    Elements.Add(x.Key, new _Trend(x.Key));
            }

            internal void Initialize(_Party p)
            {
                Party = p;
                List = new Dictionary<int, _TrendFunc>();
            }
        }
        #endregion
    }
}
