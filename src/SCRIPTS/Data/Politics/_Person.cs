/*
 * Models a political figure: a citizen with a name, sex, degree, a behaviour profile, and stepped
 * loyalty, experience and popularity levels, together with the game actions that change them.
 * Party, organisation and seat are not stored; they are looked up on every access, by ID or by
 * reference, in the shared Instance world and country. The constructor picks the person's
 * identity, and Initialize must then run to create the levels, traits and history before any cost
 * or action is used. Actions charge party money, the country budget or black funds, shift voters,
 * corruption and relations, and many of them finish by refreshing the UI and auto-saving. A Busy
 * code records scheduled activity, and Interrupt uses it to cancel that activity before a person
 * is fired, moved, removed or killed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Politics
{
    [System.Serializable]
    public partial class _Person : _Citizen
    {
        public enum _DeathType { Natural, Assassination }
        public enum _Degree { None, Activist, Lawmaker, Minister, President }
        public enum _Sex { Man, Woman }
        public enum _Status { Alive, Dead }

        internal int ID;
        internal string Name;
        internal _Sex Sex;
        internal _Degree Degree;
        internal _Status Status;
        internal _Level Loyalty;
        internal _Level Experience;
        internal _Level Popularity;
        /// <summary>
        /// Activity code read by BusySprite and Interrupt: 0 idle, 1 a scheduled interview, 2 or 3
        /// a scheduled law vote, 4 absence, 5 mission, and 6 set on the death of a lawmaker or
        /// president.
        /// </summary>
        internal int Busy;
        /// <summary>
        /// Set to 1 when an assassination is ordered and again on death.
        /// </summary>
        internal int Locked;
        /// <summary>
        /// Count of absences started; Fire subtracts it from the person's standing.
        /// </summary>
        internal int Absence;
        internal int Changes;
        /// <summary>
        /// Count of scandals; Fire subtracts twice this count from the standing.
        /// </summary>
        internal int Scandals;
        internal bool Commemorated;
        internal List<_Trait> Traits;
        /// <summary>
        /// ID of the party that bought this person's next vote, set by BuyVote and BuyPartyVote.
        /// </summary>
        internal int nextVotePartyID;
        internal float Size;
        internal int BehaviourID;
        /// <summary>
        /// Each entry is [turn, event id, values...] as built by AddHistory.
        /// </summary>
        internal List<List<int>> History;

        /// <summary>
        /// Age is drawn between 20 and 80. Ideology comes from the group's first ideology, or is
        /// taken at random from Lib when there is no group. Levels, traits and history are not
        /// created here; Initialize creates them.
        /// </summary>
        public _Person(_Group group, _CountryData data) : base(_Random.Range(20, 80), group != null ? group.Ideologies[0].ID : Lib.Ideologies.Random().ID)
        {
            // The post-increment hands out the world counter's current value as this ID and then
            // advances the counter, so each new person gets a fresh number.
            ID = Instance.World.PopulationIDs++;

            List<string> names;
            // MenActivists is read as a percentage; a value of 60 gives a 0.6 chance of a man.
            if (_Random.Probability(0.01f * data.MenActivists))
            {
                Sex = _Sex.Man;
                Size = _Random.Range(0.93f, 1.13f);

                if(Language.Current.ID == data.Language.ID)
                {
                    names = data.MenOriginal;
                }
                else
                {
                    // An international name list with fewer than ten entries falls back to the
                    // original list; the women's branch below uses the same rule.
                    names = data.MenInternational.Count < 10 ? data.MenOriginal : data.MenInternational;
                }
            }
            else
            {
                Sex = _Sex.Woman;
                Size = _Random.Range(0.87f, 1.07f);

                if (Language.Current.ID == data.Language.ID)
                {
                    names = data.WomenOriginal;
                }
                else
                {
                    names = data.WomenInternational.Count < 10 ? data.WomenOriginal : data.WomenInternational;
                }
            }

            Name = names.Random();

            // The full surname is appended followed by a dot. When the language does not match,
            // international surnames are preferred, then the original ones; with neither list
            // filled, the first name stands alone.
            if (Language.Current.ID == data.Language.ID)
            {
                if (data.Surenames.Length > 0) { Name += " " + data.Surenames.Random() + "."; }
            }
            else
            {
                if (data.SurenamesInternational.Length > 0) { Name += " " + data.SurenamesInternational.Random() + "."; }
                else if (data.Surenames.Length > 0) { Name += " " + data.Surenames.Random() + "."; }
            }

            // A party group sets partyID and an organisation group sets organizationID; with no
            // group both stay 0, which the lookup properties treat as none.
            if(group != null)
            {
                if(group is _Party) { partyID = ((_Party)group).ID; }
                if(group is _Organisation) { organizationID = ((_Organisation)group).ID; }
            }
        }

        /// <summary>
        /// Searched by partyID in the world's party list on every read; an ID of 0 or less gives
        /// null, and so does an ID with no match.
        /// </summary>
        internal _Party Party { get { return partyID > 0 ? Instance.World.Parties.Find(x => x.ID == partyID) : null; } }
        internal _Organisation Organization { get { return organizationID > 0 ? Instance.World.Organizations.Find(x => x.ID == organizationID) : null; } }
        /// <summary>
        /// Found by reference among the current country's parliament seats on each read; it is null
        /// when the person holds no seat.
        /// </summary>
        internal _Seat Seat { get { return Instance.Country.Parliament.Seats.Find(x => x.Person == this); } }
        internal bool Leader { get { if (Party != null && Party.Leader == this) { return true; } return false; } }

        /// <summary>
        /// Busy 0 and any unlisted code fall to the default branch and share the sprite of code 1.
        /// </summary>
        internal Sprite BusySprite
        {
            get
            {
                switch (Busy)
                {
                    case 1: default: return UI.Sprite(16, 0);
                    case 2: return UI.Sprite(8, 2);
                    case 3: return UI.Sprite(8, 3);
                    case 4: return UI.Sprite(19, 4);
                    case 5: return UI.Sprite(19, 3);
                    case 6: return UI.Sprite(19, 5);
                }
            }
        }

        /// <summary>
        /// Activists and officeholders take their figure from the party's colour data, so Party
        /// must be set for those degrees; any other degree gets a generic figure by sex.
        /// </summary>
        internal Sprite Sprite
        {
            get
            {
                switch (Sex)
                {
                    case _Sex.Man:
                    default:
                        switch (Degree)
                        {
                            default: return UI.Sprite(11, 2);
                            case _Degree.Activist: return Party.ColorData.Man;
                            case _Degree.Lawmaker: case _Degree.Minister: case _Degree.President: return Party.ColorData.ManLawmaker;
                        }
                    case _Sex.Woman:
                        switch (Degree)
                        {
                            default: return UI.Sprite(11, 3);
                            case _Degree.Activist: return Party.ColorData.Woman;
                            case _Degree.Lawmaker: case _Degree.Minister: case _Degree.President: return Party.ColorData.WomanLawmaker;
                        }
                }
            }
        }

        /// <summary>
        /// Starts at 8, adds the bracket index that _Math.Switch returns for the player party's
        /// voters against thresholds 10 to 50, then scales by 1 plus the Loyalty level. For
        /// example, bracket 2 and Loyalty 1 give (8 + 2) × 2 = 20, and the result is truncated.
        /// </summary>
        internal int CostBonus
        {
            get
            {
                float cost = 8;

                switch(_Math.Switch(Instance.Party.Voters, 10, 20, 30, 40, 50))
                {
                    default: cost += 0; break;
                    case 1: cost += 1; break;
                    case 2: cost += 2; break;
                    case 3: cost += 3; break;
                    case 4: cost += 4; break;
                    case 5: cost += 5; break;
                }

                cost *= 1 + Loyalty.Value;

                return (int)cost;
            }
        }

        /// <summary>
        /// Adds 5 for each level of popularity, loyalty and experience to a base of 10; levels 2, 1
        /// and 0 give 10 + 10 + 5 + 0 = 25.
        /// </summary>
        internal int CostHire
        {
            get
            {
                float cost = 10;
                cost += Popularity.Value * 5;
                cost += Loyalty.Value * 5;
                cost += Experience.Value * 5;

                return (int)cost;
            }
        }

        /// <summary>
        /// Adds 4 for each popularity and experience level to a base of 15; levels 1 and 2 give 15
        /// + 4 + 8 = 27.
        /// </summary>
        internal int CostMission
        {
            get
            {
                float cost = 15;
                cost += Popularity.Value * 4;
                cost += Experience.Value * 4;

                return (int)cost;
            }
        }

        /// <summary>
        /// Weighs the person's levels, scales the sum by the behaviour profile's Cost, then adjusts
        /// for this week's law, the party leader, a presidency and the player's voter bracket;
        /// Party and its Leader must be set. For example, popularity 2, loyalty 1 and experience 1
        /// give 6 + 2 + 1 = 9, and a Cost of 1.1 makes 9.9 before the later terms.
        /// </summary>
        internal int CostVote
        {
            get
            {
                float cost = 0;
                cost += Popularity.Value * 3;
                cost += Loyalty.Value * 2;
                cost += Experience.Value;
                cost *= Behaviour.Cost;

                // When this week's calendar item is a law vote, sponsoring it triples the price
                // and sharing the sponsor's party doubles it; the sponsor meets both conditions,
                // for six times the price.
                if(Instance.Country.Calendar.Week.Element is _VoteLaw)
                {
                    if(((_VoteLaw)Instance.Country.Calendar.Week.Element).Person == this) { cost *= 3; }
                    if(((_VoteLaw)Instance.Country.Calendar.Week.Element).Person.Party == Party) { cost *= 2; }
                }

                // The leader terms are added after the law multipliers, so those multipliers do
                // not scale them, but the presidency factor below does.
                cost += Party.Leader.Popularity.Value * 3;
                cost += Party.Leader.Loyalty.Value;

                if(Party.President != null) { cost *= 1.5f; }

                // The bracket index over thresholds 5 to 40, in steps of 5, adds between 0 and 8.
                switch (_Math.Switch(Instance.Party.Voters, 5, 10, 15, 20, 25, 30, 35, 40))
                {
                    default: cost += 0; break;
                    case 1: cost += 1; break;
                    case 2: cost += 2; break;
                    case 3: cost += 3; break;
                    case 4: cost += 4; break;
                    case 5: cost += 5; break;
                    case 6: cost += 6; break;
                    case 7: cost += 7; break;
                    case 8: cost += 8; break;
                }

                return (int)cost;
            }
        }

        /// <summary>
        /// Four times CostVote, then times 1.5 for the party leader and times 1.5 again for a
        /// president. A CostVote of 20 gives 80, or 120 as leader, or 180 as a leader who is also
        /// president.
        /// </summary>
        internal int CostBuy
        {
            get
            {
                float cost = CostVote;
                cost *= 4;

                if(Party.Leader == this) { cost *= 1.5f; }
                if(Degree == _Degree.President) { cost *= 1.5f; }

                return (int)cost;
            }
        }

        /// <summary>
        /// Sums CostVote over every lawmaker of this person's party and takes 80%, truncated;
        /// lawmakers at 10, 12 and 13 give 35 × 0.8 = 28.
        /// </summary>
        internal int CostPartyVote
        {
            get
            {
                int cost = 0;
                foreach(_Person p in Party.Lawmakers) { cost += p.CostVote; }
                return (int)(cost * 0.8f);
            }
        }

        internal int CostResearch { get { return 30; } }
        internal int CostSteal { get { return 20; } }
        /// <summary>
        /// Three quarters of CostBuy passed to _Math.RoundDown; a CostBuy of 90 gives 67.5 before
        /// rounding.
        /// </summary>
        internal int CostAssassinate { get { return _Math.RoundDown(CostBuy * 0.75f); } }
        internal int CostCommemorate { get { return 10; } }

        /// <summary>
        /// Creates the history, the trait list and three levels, each with thresholds of 5, 10, 15,
        /// 20 and 30 points and so five steps above 0. It then seeds their values by mode; any
        /// other mode keeps the start value of 0. The cost getters and actions read these levels,
        /// so this must run after the constructor.
        /// </summary>
        public void Initialize(int mode)
        {
            History = new List<List<int>>();

            Experience = new _Level(new int[] { 5, 10, 15, 20, 30 });
            Loyalty = new _Level(new int[] { 5, 10, 15, 20, 30 });
            Popularity = new _Level(new int[] { 5, 10, 15, 20, 30 });

            Traits = new List<_Trait>();

            switch (mode)
            {
                case 0:
                    Experience.Value = _Random.Range(0, 2);
                    Loyalty.Value = _Random.Range(0, 2);
                    Popularity.Value = _Random.Range(0, 2);
                    break;
                case 1:
                    Experience.Value = 0;
                    Loyalty.Value = 3;
                    Popularity.Value = 0;
                    break;
                case 2:
                    Experience.Value = 0;
                    Loyalty.Value = _Random.Range(1, 2);
                    Popularity.Value = 0;
                    break;
            }

            // Picks a behaviour profile index bounded by _Behaviour.Length; the Behaviour property
            // rebuilds the profile from this index.
            BehaviourID = _Random.Range(0, _Behaviour.Length);
        }

        /// <summary>
        /// The outgoing leader loses 12 loyalty points, and the party loses voters worth 0.4 per
        /// popularity level of the incoming person, before that person takes over with 10 loyalty
        /// points and 15 popularity points. AddPoints rises at most one level, so the 15 points
        /// never carry into a second level.
        /// </summary>
        internal void SetLeader()
        {
            if (Party.Leader != null)
            {
                Party.Leader.Loyalty.RemovePoints(12);
                Party.RemoveVoters(0.4f * Popularity.Value);
            }

            Party.Leader = this;
            Loyalty.AddPoints(10);
            Popularity.AddPoints(15);

            Party.Country.Parliament.RefreshPanel();
        }

        /// <summary>
        /// Paid from the country's budget rather than party money; ten progress points go to the
        /// current research, and ResearchCheck runs afterwards.
        /// </summary>
        internal void Research()
        {
            Party.Country.RemoveBudget(CostResearch);
            Party.Country.ResearchCurrent.Progress += 10;
            Party.Country.ResearchCheck();

            Instance.Game.RefreshCountry();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Takes 20 from the country budget, adds 10 to the party's black funds and raises country
        /// corruption by 2.
        /// </summary>
        internal void Steal()
        {
            Party.Country.RemoveBudget(CostSteal);
            Party.AddBlack(10);

            Instance.Country.AddCorruption(2);

            Instance.Game.RefreshCountry();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Requires this week's calendar item to be a _VoteLaw; that law's own CostVeto is charged
        /// to the country budget before the veto.
        /// </summary>
        internal void Veto()
        {
            Party.Country.RemoveBudget(((_VoteLaw)Instance.Country.Calendar.Week.Element).CostVeto);
            ((_VoteLaw)Instance.Country.Calendar.Week.Element).Veto();

            Instance.Game.RefreshCountry();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Joins the player's party as an activist; partyID is set before paying, but CostHire
        /// reads only the levels. Voters rise by a random share of up to 0.2 per popularity level,
        /// so popularity 3 gives up to 0.6.
        /// </summary>
        internal void Hire()
        {
            Degree = _Degree.Activist;
            partyID = Instance.Party.ID;
            Instance.Party.RemoveMoney(CostHire);

            int a = 0;
            a = Popularity.Value * 2;

            Instance.Party.AddVoters(_Random.Range(0f, a * 0.1f));
            Instance.Party.Members.Add(this);
            Instance.Country.AvailableCitizens.Remove(this);

            Instance.Game.RefreshParty();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Sets Busy to 5 and queues [ID, turns] with 8 to 25 turns in the country's mission list;
        /// Interrupt and EndMission remove that entry by ID.
        /// </summary>
        internal void StartMission()
        {
            Busy = 5;
            Instance.Party.RemoveMoney(CostMission);
            Party.Country.PersonsMission.Add(new List<int>() { ID, _Random.Range(8, 25) });

            Refresh();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Clears the mission, then with even odds raises either popularity or experience by one
        /// full level; the two flags passed to message 9 report which one rose.
        /// </summary>
        internal void EndMission()
        {
            Busy = 0;
            Party.Country.PersonsMission.RemoveAll(x => x[0] == ID);

            Refresh();

            int popularity = 0;
            int experience = 0;

            if(_Random.Probability(0.5f))
            {
                popularity = 1;
                Popularity.Add();
            }
            else
            {
                experience = 1;
                Experience.Add();
            }

            _Message.Add(9, ID, popularity, experience);
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Sets Busy to 4, counts the absence toward Fire's standing, and queues [ID, turns] in the
        /// country's absence list.
        /// </summary>
        internal void StartAbsence()
        {
            Busy = 4;
            int turns = _Random.Range(1, 2);
            Absence++;
            Party.Country.PersonsAbsence.Add(new List<int>() { ID, turns });

            Refresh();
            Instance.Save(Instance._Type.Auto);
        }

        internal void EndAbsence()
        {
            Busy = 0;
            Party.Country.PersonsAbsence.RemoveAll(x => x[0] == ID);

            Refresh();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Skipped once Loyalty reaches its Max. The level rise and the save run in the callback
        /// handed to RemoveMoney together with CostBonus, not directly.
        /// </summary>
        internal void Bonus()
        {
            if(Loyalty.Value < Loyalty.Max)
            {
                Party.RemoveMoney(CostBonus, () =>
                {
                    Loyalty.Add();
                    Instance.Save(Instance._Type.Auto);
                });
            }
        }

        /// <summary>
        /// Party p pays CostBuy from its black funds. Inside the callback, relations between p and
        /// the current party are set to -3 before Move changes partyID, because Party reads
        /// partyID. Buying a lawmaker or president also adds corruption and costs the player
        /// voters, and loyalty drops one level in every case.
        /// </summary>
        internal void Buy(_Party p)
        {
            p.RemoveBlack(CostBuy, () =>
            {
                Instance.Country.RelationsParties.Set(p, Party, -3);

                switch (Degree)
                {
                    case _Degree.Lawmaker:
                        Instance.Country.AddCorruption(3);
                        Instance.Party.RemoveVoters(1);
                        break;
                    case _Degree.President:
                        Instance.Country.AddCorruption(5);
                        Instance.Party.RemoveVoters(2);
                        break;
                }

                Loyalty.Remove(1);

                Move(p);
            });
        }

        /// <summary>
        /// Records p as the target of this person's next vote, at a cost of one loyalty point and
        /// one corruption point.
        /// </summary>
        internal void BuyVote(_Party p)
        {
            p.RemoveBlack(CostVote, () =>
            {
                Instance.Country.AddCorruption(1);
                Loyalty.RemovePoints(1);
                nextVotePartyID = p.ID;

                Refresh();
                Instance.Save(Instance._Type.Auto);
            });
        }

        /// <summary>
        /// Redirects every lawmaker of this person's party to p at once, priced by CostPartyVote;
        /// only this person loses loyalty points.
        /// </summary>
        internal void BuyPartyVote(_Party p)
        {
            p.RemoveBlack(CostPartyVote, () =>
            {
                Loyalty.RemovePoints(2);
                Instance.Country.AddCorruption(3);

                foreach(_Person pr in Party.Lawmakers) { pr.nextVotePartyID = p.ID; }

                Party.Country.Parliament.RefreshPanel();
                Instance.Save(Instance._Type.Auto);
            });
        }

        /// <summary>
        /// The player's party pays. The method queues [ID, delay] with a delay of 1 to 6 in the
        /// country's assassination list, which Die clears by ID, and locks the person.
        /// </summary>
        internal void Assassinate()
        {
            Instance.Party.RemoveBlack(CostAssassinate);
            Instance.Country.PersonsAssassination.Add(new List<int>() { ID, _Random.Range(1, 6) });
            Locked = 1;
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Cancels scheduled work first, then does the rest only when the party has at least one
        /// other member.
        /// </summary>
        internal void Fire()
        {
            Interrupt();

            if (Party.Members.Count > 1)
            {
                Party.Members.Remove(this);
                Party.FormerMembers.Add(this);

                // Standing rp is 2 × popularity + experience + loyalty − absences − 2 × scandals;
                // levels of 2, 1 and 1 with one absence give 6 − 1 = 5.
                int rp = Popularity.Value * 2 + Experience.Value + Loyalty.Value;
                rp -= Absence + Scandals * 2;

                // Voter range by degree: activists 0.02 to 0.05, lawmakers 0.03 to 0.07,
                // presidents 0.05 to 0.08.
                float a = 0.02f;
                float b = 0.05f;

                switch (Degree)
                {
                    case _Degree.Lawmaker:
                    case _Degree.President:

                        if (Degree == _Degree.Lawmaker) { a = 0.03f; b = 0.07f; }
                        else { a = 0.05f; b = 0.08f; }

                        // The replacement lawmaker takes this person's seat. Seat is found by
                        // Person == this, so after this assignment it no longer resolves for the
                        // fired person.
                        _Person p = Party.AddLawmaker();
                        Seat.Person = p;
                        p.Refresh();
                        break;
                }

                // A positive standing costs voters equal to Range(a, b) × (1 + rp); an activist
                // with rp 5 loses between 0.12 and 0.30. A standing of zero or below instead gives
                // even odds of gaining voters, scaled by its absolute value.
                if (rp > 0) { Party.RemoveVoters(_Random.Range(a, b) * (1 + rp)); }
                else
                {
                    if (_Random.Probability(0.5f)) { Party.AddVoters(_Random.Range(a, b) * (1 + Mathf.Abs(rp))); }
                }

                // Leader selection reruns after the member list has changed.
                Party.ChooseLeader();
                Party.Country.Parliament.Plenary.Refresh();

                Instance.Game.RefreshParty();
                Instance.Save(Instance._Type.Auto);
            }
        }

        /// <summary>
        /// Transfers membership to p. Message 2 carries the old party ID, and old is kept because
        /// Party follows partyID once it changes. A departing leader loses 12 loyalty points, and
        /// both parties choose leaders afterwards.
        /// </summary>
        internal void Move(_Party p)
        {
            Interrupt();

            _Message.Add(2, ID, Party.ID);
            _Party old = Party;

            if (Leader) { Loyalty.RemovePoints(12); }

            Party.Members.Remove(this);
            p.Members.Add(this);
            partyID = p.ID;

            old.ChooseLeader();
            Party.ChooseLeader();

            // Counts party switches.
            Changes++;

            switch (Degree)
            {
                case _Degree.Activist:
                    break;
                case _Degree.Lawmaker:
                    Party.Country.Parliament.Plenary.Refresh();
                    break;
                case _Degree.President:
                    Party.Country.Parliament.Government.Refresh();
                    break;
            }

            Instance.Game.RefreshWindows();
            Instance.Game.RefreshParty();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Each scandal costs the party 1 to 2.5 voters and weighs twice in Fire's standing.
        /// </summary>
        internal void Scandal()
        {
            Scandals++;
            Party.RemoveVoters(_Random.Range(1, 2.5f));
            _Message.Add(10, ID);
        }

        /// <summary>
        /// For a person in the player's party, two random members gain a loyalty level, and the
        /// same member can be drawn twice. Otherwise relations with the person's party are set to a
        /// random value, with even odds of a voter gain of up to 0.5.
        /// </summary>
        internal void Commemorate()
        {
            Instance.Party.RemoveMoney(CostCommemorate);
            Commemorated = true;

            if (Party == Instance.Party)
            {
                for(int i = 0; i < 2; i ++) { Instance.Party.Members.Random().Loyalty.Add(); }
            }
            else
            {
                Instance.Country.RelationsParties.Set(Instance.Party, Party, _Random.Range(1, 2));
                if(_Random.Probability(0.5f)) { Instance.Party.AddVoters(_Random.Range(0f, 0.5f)); }
            }

            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Activists and lawmakers move to the former-members list, and a lawmaker's seat passes to
        /// a new lawmaker; for a president, only the scheduled work is cancelled.
        /// </summary>
        internal void Leave()
        {
            Interrupt();

            switch (Degree)
            {
                case _Degree.Activist:
                case _Degree.Lawmaker:
                    _Message.Add(1, ID, Party.ID);
                    Party.Members.Remove(this);
                    Party.FormerMembers.Add(this);

                    if (Degree == _Degree.Lawmaker)
                    {
                        _Person p = Party.AddLawmaker();
                        Seat.Person = p;
                        p.Refresh();
                    }

                    Party.ChooseLeader();
                    break;
                case _Degree.President:
                    break;
            }
        }

        /// <summary>
        /// Cancels scheduled work and reports the death by type; an assassination adds 0.5 to 1.5
        /// sympathy voters, and twice that for a president.
        /// </summary>
        internal void Die(_DeathType type)
        {
            Interrupt();

            switch(type)
            {
                case _DeathType.Natural:
                    _Message.Add(7, ID, Age);
                    break;
                case _DeathType.Assassination:
                    _Message.Add(12, ID, Age);
                    Party.AddVoters(_Random.Range(0.5f, 1.5f));
                    if (Degree == _Degree.President) { Party.AddVoters(_Random.Range(0.5f, 1.5f)); }
                    break;
            }

            Status = _Status.Dead;
            // Keeps a rolling window of the last 50 ages at death by dropping the oldest entry.
            Party.Country.LifeExpectancyValues.Add(Age);
            if (Party.Country.LifeExpectancyValues.Count > 50) { Party.Country.LifeExpectancyValues.RemoveAt(0); }
            Party.Country.PersonsAssassination.RemoveAll(x => x[0] == ID);
            Locked = 1;

            // Seated degrees get Busy 6, the code BusySprite maps to its last sprite.
            switch (Degree)
            {
                case _Degree.Activist:
                    break;
                case _Degree.Lawmaker:
                case _Degree.President:
                    Busy = 6;
                    break;
            }

            // Refills an empty party with one activist.
            if(Party.Members.Count == 0) { Party.AddActivist(0); }

            Refresh();
            Instance.Game.RefreshWindows();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Undoes whatever Busy points to, then resets Busy to 0. Depending on the code, it clears
        /// upcoming unchecked interviews with this member, vote-law weeks this person sponsors
        /// after the current turn, or the absence or mission entry. Code 6 and any other code only
        /// reset Busy.
        /// </summary>
        private void Interrupt()
        {
            if (Busy > 0)
            {
                switch (Busy)
                {
                    case 1:
                        foreach (_Week w in Instance.Country.Calendar.GetNextWeeks().Where(x => x.Element is _Interview))
                        {
                            if (!w.Element.Checked && ((_Interview)w.Element).Member.ID == ID)
                            {
                                // The week ID is kept before the element is cleared, so that the
                                // calendar slot can be redrawn.
                                int id = w.ID;
                                w.Element = null;
                                Instance.Game.Calendar.Simple.Refresh(id);
                            }
                        }
                        break;
                    case 2: case 3:
                        foreach (_Week w in Instance.Country.Calendar.GetNextWeeks().Where(x => x.Element is _VoteLaw))
                        {
                            if (w.Turn > Instance.Turn && ((_VoteLaw)w.Element).Person.ID == ID)
                            {
                                int id = w.ID;
                                w.Element = null;
                                Instance.Game.Calendar.Simple.Refresh(id);
                            }
                        }
                        break;
                    case 4:
                        Party.Country.PersonsAbsence.RemoveAll(x => x[0] == ID);
                        break;
                    case 5:
                        Party.Country.PersonsMission.RemoveAll(x => x[0] == ID);
                        break;
                }

                Busy = 0;
            }
        }

        /// <summary>
        /// Redraws only when the person holds a seat.
        /// </summary>
        internal void Refresh()
        {
            if (Seat != null) { Seat.Refresh(); }
        }

        /// <summary>
        /// Tints the vote icon on a lawmaker's seat panel with c; other degrees and unseated
        /// persons are left unchanged.
        /// </summary>
        internal void Display(Color c)
        {
            if (Degree == _Degree.Lawmaker)
            {
                if (Seat != null)
                {
                    Seat.Panel.Vote.sprite = Instance.Country.Data.Parliament.Vote;
                    Seat.Panel.Vote.color = c;
                }
            }
        }

        [System.Runtime.Serialization.OnDeserializing]
        private void SetCountryRegionDefault(System.Runtime.Serialization.StreamingContext sc) { }

        /// <summary>
        /// Behaviour profile: Cost multiplies CostVote and rises from 1 to 1.4 in steps of 0.05,
        /// while the other fields hold per-profile rates. Mode 0 and any unlisted mode use the
        /// default branch.
        /// </summary>
        internal class _Behaviour
        {
            internal const int Length = 8;

            internal float Loyality;
            internal float Absence;
            internal float Scandal;
            internal float Cost;
            internal float Move;

            public _Behaviour(int mode)
            {
                switch (mode)
                {
                    default:
                        Cost = 1;
                        Loyality = 0.02f;
                        Absence = 0.12f;
                        Scandal = 0f;
                        Move = 0.4f;
                        break;
                    case 1:
                        Cost = 1.05f;
                        Loyality = 0.01f;
                        Absence = 0.05f;
                        Scandal = 0.1f;
                        Move = 0.25f;
                        break;
                    case 2:
                        Cost = 1.1f;
                        Loyality = 0.045f;
                        Absence = 0.02f;
                        Scandal = 0f;
                        Move = 0.1f;
                        break;
                    case 3:
                        Cost = 1.15f;
                        Loyality = 0.01f;
                        Absence = 0.03f;
                        Scandal = 0.05f;
                        Move = 0.05f;
                        break;
                    case 4:
                        Cost = 1.2f;
                        Loyality = 0f;
                        Absence = 0f;
                        Scandal = 0.005f;
                        Move = 0.1f;
                        break;
                    case 5:
                        Cost = 1.25f;
                        Loyality = 0f;
                        Absence = 0.1f;
                        Scandal = 0.001f;
                        Move = 0f;
                        break;
                    case 6:
                        Cost = 1.3f;
                        Loyality = 0.01f;
                        Absence = 0.03f;
                        Scandal = 0.01f;
                        Move = 0f;
                        break;
                    case 7:
                        Cost = 1.35f;
                        Loyality = 0.005f;
                        Absence = 0f;
                        Scandal = 0.003f;
                        Move = 0f;
                        break;
                    case 8:
                        Cost = 1.4f;
                        Loyality = 0f;
                        Absence = 0.001f;
                        Scandal = 0.002f;
                        Move = 0f;
                        break;
                }
            }
        }

        /// <summary>
        /// Built anew from BehaviourID on every read, so changes to the returned object are not
        /// kept.
        /// </summary>
        internal _Behaviour Behaviour { get { return new _Behaviour(BehaviourID); } }

        /// <summary>
        /// Appends [current turn, event id, values...]; History must already exist, which
        /// Initialize ensures.
        /// </summary>
        internal void AddHistory(int id, params int[] values)
        {
            List<int> list = new List<int>();
            list.Add(Instance.Turn);
            list.Add(id);
            list.AddRange(values);
            History.Add(list);
        }

        /// <summary>
        /// Returns the turn of the first history entry with event id 2; with no such entry, Find
        /// returns null and the indexing throws.
        /// </summary>
        internal int startLawmaker { get { return History.Find(x => x[1] == 2)[0]; } }

        /// <summary>
        /// Stepped stat: Value counts levels from Min up to Max, which is the length of Levels, and
        /// Points accumulate toward Levels[Value], the threshold for the next step.
        /// </summary>
        [System.Serializable]
        public class _Level
        {
            public int Value;
            public int Points;
            public int[] Levels;
            public int Min;

            /// <summary>
            /// Min is still 0 at this point, so every level starts at 0 with no points.
            /// </summary>
            public _Level(int[] levels)
            {
                Value = Min;
                Points = 0;
                Levels = levels;
            }

            public int Max { get { return Levels.Length; } }
            /// <summary>
            /// Valid only while Value is below Max, since Levels has exactly Max entries.
            /// </summary>
            internal int PointsNeeded { get { return Levels[Value]; } }
            internal int PointsLeft { get { return Levels[Value] - Points; } }

            /// <summary>
            /// Rises one full level and drops any stored points; it stops at Max.
            /// </summary>
            internal void Add()
            {
                if (Value < Max)
                {
                    Points = 0;
                    Value++;
                }
            }

            /// <summary>
            /// Rises only when Points exceed the threshold, not when they equal it, and any excess
            /// is discarded. With thresholds of 5, 10 and up, Value 0 and 3 points, adding 4 makes
            /// 7 &gt; 5, so Value becomes 1 with 0 points.
            /// </summary>
            internal void AddPoints(int a)
            {
                if (Value < Max)
                {
                    Points += a;

                    if (Points > Levels[Value])
                    {
                        Points = 0;
                        Value++;
                    }
                }
            }

            /// <summary>
            /// Drops one level and clears points, never going below Min.
            /// </summary>
            internal void Remove(int a)
            {
                if (Value > Min)
                {
                    Points = 0;
                    Value--;
                }
            }

            /// <summary>
            /// Borrows from lower levels: Value 2 with 3 points losing 12 goes to −9, then drops to
            /// Value 1 with −9 + 10 = 1 point. At Min, any remaining deficit is cut to 0 points.
            /// </summary>
            internal void RemovePoints(int a)
            {
                if (Value >= Min)
                {
                    Points -= a;

                    while (Points < 0)
                    {
                        if (Value <= Min) { Points = 0; }
                        else
                        {
                            Value--;
                            Points += Levels[Value];
                        }
                    }
                }
            }
        }
    }
}
