/*
 * Runs a parliamentary vote on writing, removing or changing one law by overriding the vote hooks
 * of _Vote. Four _Data buckets, indexed by choice, collect the party IDs and lawmaker IDs behind
 * each option. vote_relations and vote_lawmaker fill these buckets, the routine hooks replay them
 * as seat colors and tallies, and vote_results weighs bucket 1 (for) against bucket 0 (against).
 * On passage, the law is added to, removed from or replaced in the country, and the sponsoring
 * person and party gain or lose standing. Veto and Withdraw are player actions outside the count:
 * Veto empties the buckets and marks the vote failed, and Withdraw charges the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Politics
{
    [Serializable]
    public class _VoteLaw : _Vote
    {
        /// <summary>
        /// Chooses the icon in the constructor and, on passage, whether the law is added, removed
        /// or replaced.
        /// </summary>
        internal _Law._Mode Mode;

        /// <summary>
        /// The law under vote; its Data supplies the type, money cost, ideology scores and the
        /// experience reward.
        /// </summary>
        internal _Law Law;

        /// <summary>
        /// Sponsor of the bill; vote_prepare frees it, and vote_results adjusts its popularity,
        /// experience and its party's voters.
        /// </summary>
        internal _Person Person;

        /// <summary>
        /// One bucket per choice index 0 to 3, created in vote_initialize; each bucket's Mode
        /// equals its index, and Veto swaps in an empty list.
        /// </summary>
        internal List<_Data> Data;

        internal override int uiID
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Starts at 60 and drops 8 per week of distance between the current week and the vote's
        /// Week, with a floor of 15: distance 0 costs 60, distance 3 costs 36, and distance 6 would
        /// give 12 but is raised to 15.
        /// </summary>
        internal int CostWithdraw
        {
            get
            {
                return Mathf.Max(15, 60 - _Week.Distance(Instance.Country.Calendar.Week, Week) * 8);
            }
        }

        internal int CostVeto
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Only the three listed modes set an icon; any other mode leaves Icon as inherited.
        /// </summary>
        public _VoteLaw(_Law._Mode mode, _Law law, _Person person)
        {
            Mode = mode;
            Law = law;
            Person = person;
            switch (Mode)
            {
                case _Law._Mode.Write:
                    Icon = new _Icon(8, 2);
                    break;
                case _Law._Mode.Remove:
                    Icon = new _Icon(8, 3);
                    break;
                case _Law._Mode.Change:
                    Icon = new _Icon(8, 5);
                    break;
            }
        }

        internal override void OnWeek()
        {
        }

        /// <summary>
        /// The price is 3 plus the law's money cost, adjusted by the turn gap m: gap 0 adds 3, 1 to
        /// 2 adds nothing, 3 to 4 subtracts 1, 5 to 6 subtracts 2 and 7 or more subtracts 3. Twice
        /// the person's experience is then removed, with a floor of 5. Example: cost 10, gap 4 and
        /// experience 2 give 3 + 9 - 4 = 8; with experience 5 the result is 2, raised to 5.
        /// </summary>
        internal static int Price(_Law l, _Person p, int turn)
        {
            int m = Math.Abs(turn - Instance.Turn);
            int price = 3;
            switch (m)
            {
                case 0:
                    price += l.Data.MoneyCost + 3;
                    break;
                case 1:
                case 2:
                    price += l.Data.MoneyCost;
                    break;
                case 3:
                case 4:
                    price += l.Data.MoneyCost - 1;
                    break;
                case 5:
                case 6:
                    price += l.Data.MoneyCost - 2;
                    break;
                default:
                    price += l.Data.MoneyCost - 3;
                    break;
            }
            price -= p.Experience.Value * 2;
            return Math.Max(price, 5);
        }

        /// <summary>
        /// Id 2 calls vote_begin(2) only when the player's party holds no seats; id 4 repaints the
        /// plenary, and other ids do nothing.
        /// </summary>
        internal override void Open(int id)
        {
            switch (id)
            {
                case 2:
                    if (Instance.Party.Lawmakers.Count == 0)
                        vote_begin(2);
                    break;
                case 4:
                    DisplayAll();
                    break;
            }
        }

        /// <summary>
        /// Frees the sponsor as soon as the vote is prepared.
        /// </summary>
        protected override void vote_prepare()
        {
            Person.Busy = 0;
            Person.Refresh();
        }

        protected override void vote_initialize()
        {
            Data = new List<_Data>();
            Data.Add(new _Data(0));
            Data.Add(new _Data(1));
            Data.Add(new _Data(2));
            Data.Add(new _Data(3));
            // Adds one zero per bucket so displayValues shares Data's indexes, which
            // vote_routine_lawmaker relies on.
            displayValues.AddRange(new float[Data.Count]);
        }

        protected override int vote_partyAI(_Party p)
        {
            return p.AI.VoteLaw(this);
        }

        /// <summary>
        /// Records the party in its chosen bucket. When the sponsor belongs to another party,
        /// relations shift: choice 0 costs 1, choice 1 gains 1, and choices 2 or 3 cost 1 half the
        /// time.
        /// </summary>
        protected override void vote_relations(_Party p, int choice)
        {
            Data[choice].Parties.Add(p.ID);
            // Only the player's party gets a small random voter change, tied to the law's
            // ideologies.
            if (p == Instance.Party)
                Instance.Party.ChangeVoters(_Random.Range(0.1f, 0.2f), Law.Data.Ideologies.ToList());
            if (Person.Party != null && Person.Party != p)
            {
                switch (choice)
                {
                    case 0:
                        Instance.Country.RelationsParties.Set(p, Person.Party, -1);
                        break;
                    case 1:
                        Instance.Country.RelationsParties.Set(p, Person.Party, 1);
                        break;
                    case 3:
                    case 2:
                        if (_Random.Probability(0.5f))
                            Instance.Country.RelationsParties.Set(p, Person.Party, -1);
                        break;
                }
            }
        }

        /// <summary>
        /// partyChoices holds pairs of party ID and choice. A pending nextVotePartyID makes the
        /// lawmaker follow that party once, and the ID is then cleared.
        /// </summary>
        protected override void vote_lawmaker(_Person p, List<List<int>> partyChoices)
        {
            int choice = partyChoices.Find(x => x[0] == p.Party.ID)[1];
            if (p.nextVotePartyID != 0)
            {
                choice = partyChoices.Find(x => x[0] == p.nextVotePartyID)[1];
                p.nextVotePartyID = 0;
            }
            switch (choice)
            {
                case 0:
                case 1:
                case 2:
                    // The bill's own lawmaker and party leaders never defect. Others defect with a
                    // chance set by loyalty: 0 gives 15%, 1 gives 10%, 2 gives 7%, 3 gives 5% and
                    // 4 gives 2%; any other value gives 0. A defector moves to one of the other
                    // two choices among 0 to 2.
                    if (p != Law.Lawmaker && !p.Leader)
                    {
                        float chance = 0f;
                        switch (p.Loyalty.Value)
                        {
                            case 0:
                                chance = 0.15f;
                                break;
                            case 1:
                                chance = 0.1f;
                                break;
                            case 2:
                                chance = 0.07f;
                                break;
                            case 3:
                                chance = 0.05f;
                                break;
                            case 4:
                                chance = 0.02f;
                                break;
                        }
                        if (_Random.Probability(chance))
                        {
                            switch (choice)
                            {
                                case 0:
                                    choice = _Random.Choice(1, 2);
                                    break;
                                case 1:
                                    choice = _Random.Choice(0, 2);
                                    break;
                                case 2:
                                    choice = _Random.Choice(0, 1);
                                    break;
                            }
                        }
                    }
                    break;
                default:
                    // Party choices outside 0 to 2, such as 3, are replaced by a random pick.
                    choice = _Random.Range(0, 2);
                    break;
            }
            // Each lawmaker lands in exactly one bucket, which vote_routine_lawmaker and
            // DisplayAll look up later.
            Data[choice].Lawmakers.Add(p.ID);
        }

        protected override void vote_citizens()
        {
        }

        protected override void vote_routine_prepare()
        {
            routine_data = vote_routine_lawmakers();
        }

        protected override void vote_routine_lawmaker(_Person p)
        {
            // The bucket's Mode doubles as its index in displayValues.
            var choice = Data.Find(x => x.Lawmakers.Any(y => y == p.ID)).Mode;
            Display(p, choice);
            displayValues[choice]++;
        }

        protected override void vote_routine_citizen(float time)
        {
        }

        protected override int vote_routine_value()
        {
            return 0;
        }

        /// <summary>
        /// Sets pass or fail and the margin l. For constitutional laws, the amendment 61 answer
        /// sets the share of yes-plus-no votes needed: 11 needs 60%, 12 needs two thirds, 13 needs
        /// 75%, and anything else needs 51%. Abstentions in bucket 2 do not count. Example: 40 for
        /// and 30 against give s = 70; at 60% the minimum is 42 and the law fails, while at 51% the
        /// minimum is 36 and it passes. Service and tax laws need strictly more for than against.
        /// Any other type fails.
        /// </summary>
        protected override void vote_results()
        {
            bool result = false;
            int l = 0;
            switch (Law.Data.Type)
            {
                case _Law._Type.CONSTITUTIONAL:
                    float m;
                    switch (Instance.Country.CheckAmendment(61))
                    {
                        case 10:
                        default:
                            m = 0.51f;
                            break;
                        case 11:
                            m = 0.6f;
                            break;
                        case 12:
                            m = 0.66667f;
                            break;
                        case 13:
                            m = 0.75f;
                            break;
                    }
                    int s = Data[0].Lawmakers.Count + Data[1].Lawmakers.Count;
                    int minimum = _Math.RoundUp(s * m);
                    if (Data[1].Lawmakers.Count >= minimum)
                        result = true;
                    l = Math.Abs(Data[0].Lawmakers.Count - Data[1].Lawmakers.Count);
                    break;
                case _Law._Type.SERVICE:
                case _Law._Type.TAX:
                    if (Data[1].Lawmakers.Count > Data[0].Lawmakers.Count)
                        result = true;
                    l = Math.Abs(Data[0].Lawmakers.Count - Data[1].Lawmakers.Count);
                    break;
            }
            // Puts the law on an 18-step cooldown whether it passed or not.
            Instance.Country.VotesCooldown.Add(new List<int>() { Law.ID, 18 });
            _Mission.OnVoteLaw(this, result);

            if (result)
            {
                if (Person.Party != null)
                {
                    // The margin is classed by _Math.Switch against 20% and 40% of Present.Count.
                    // Case 0 gives the sponsor 1 popularity point, case 1 gives 2, and case 2
                    // gives a random 2 to 4 points.
                    switch (_Math.Switch(l, Present.Count * 0.2f, Present.Count * 0.4f))
                    {
                        case 0:
                            Person.Popularity.AddPoints(1);
                            break;
                        case 1:
                            Person.Popularity.AddPoints(2);
                            break;
                        case 2:
                            Person.Popularity.AddPoints(_Random.Range(2, 4));
                            // In case 2, if the player's party voted against (bucket 0), it has a
                            // 25% chance of losing voters.
                            if (Data.Any(x => x.Parties.Any(y => y == Instance.Party.ID)))
                            {
                                if (Data.Find(x => x.Parties.Any(y => y == Instance.Party.ID)).Mode == 0)
                                {
                                    if (_Random.Probability(0.25f))
                                        Instance.Party.RemoveVoters(_Random.Range(0.05f, 0.15f));
                                }
                            }
                            break;
                    }
                    // Experience grows by the law's Turn value on success and by half of it,
                    // rounded down by integer division, on failure.
                    Person.Experience.AddPoints(Law.Data.Turn);
                    // The law's score on the sponsor party's top-ranked ideology moves that
                    // party's voters: ±3 moves up to 0.5 and ±2 up to 0.3; other scores have no
                    // effect.
                    switch (Law.Data.Ideologies.First(x => x.ID == Person.Party.RankIdeologies[0].ID).Number)
                    {
                        default:
                            break;
                        case 3:
                            Person.Party.AddVoters(_Random.Range(0f, 0.5f));
                            break;
                        case 2:
                            Person.Party.AddVoters(_Random.Range(0f, 0.3f));
                            break;
                        case -2:
                            Person.Party.RemoveVoters(_Random.Range(0f, 0.3f));
                            break;
                        case -3:
                            Person.Party.RemoveVoters(_Random.Range(0f, 0.5f));
                            break;
                    }
                    // The same scoring is repeated against the world's main ideology.
                    switch (Law.Data.Ideologies.First(x => x.ID == Instance.World.mainIdeologyID).Number)
                    {
                        default:
                            break;
                        case 3:
                            Person.Party.AddVoters(_Random.Range(0f, 0.5f));
                            break;
                        case 2:
                            Person.Party.AddVoters(_Random.Range(0f, 0.3f));
                            break;
                        case -2:
                            Person.Party.RemoveVoters(_Random.Range(0f, 0.3f));
                            break;
                        case -3:
                            Person.Party.RemoveVoters(_Random.Range(0f, 0.5f));
                            break;
                    }
                    // A law listed in the approve or remove trends gives a larger bonus once, and
                    // is then taken off the list so it cannot pay twice.
                    if (Instance.Country.Trends.lawsApprove.Any(x => x == Law.ID))
                    {
                        Person.Party.AddVoters(_Random.Range(0.5f, 1.5f));
                        Instance.Country.Trends.lawsApprove.RemoveAll(x => x == Law.ID);
                    }
                    if (Instance.Country.Trends.lawsRemove.Any(x => x == Law.ID))
                    {
                        Person.Party.AddVoters(_Random.Range(0.5f, 1.5f));
                        Instance.Country.Trends.lawsRemove.RemoveAll(x => x == Law.ID);
                    }
                }
                // Applies to every passed law, including those whose sponsor has no party.
                Law.TurnApproved = Instance.Turn;
                switch (Mode)
                {
                    case _Law._Mode.Write:
                        Instance.Country.AddLaw(Law);
                        break;
                    case _Law._Mode.Remove:
                        Instance.Country.RemoveLaw(Law);
                        break;
                    case _Law._Mode.Change:
                        Instance.Country.ReplaceLaw(Law);
                        break;
                }
                Mark = new _Icon(17, 2);
            }
            else
            {
                // On failure, the sponsor's party loses voters, and more for wider margin bands.
                // The ideology effects are reversed with smaller ranges (0.4 and 0.2).
                if (Person.Party != null)
                {
                    switch (_Math.Switch(l, Present.Count * 0.2f, Present.Count * 0.4f))
                    {
                        case 0:
                            Person.Party.RemoveVoters(_Random.Range(0.05f, 0.15f));
                            break;
                        case 1:
                            Person.Party.RemoveVoters(_Random.Range(0.1f, 0.2f));
                            break;
                        case 2:
                            Person.Party.RemoveVoters(_Random.Range(0.15f, 0.3f));
                            break;
                    }
                    Person.Experience.AddPoints(Law.Data.Turn / 2);
                    switch (Law.Data.Ideologies.First(x => x.ID == Person.Party.RankIdeologies[0].ID).Number)
                    {
                        default:
                            break;
                        case 3:
                            Person.Party.RemoveVoters(_Random.Range(0f, 0.4f));
                            break;
                        case 2:
                            Person.Party.RemoveVoters(_Random.Range(0f, 0.2f));
                            break;
                        case -2:
                            Person.Party.AddVoters(_Random.Range(0f, 0.2f));
                            break;
                        case -3:
                            Person.Party.AddVoters(_Random.Range(0f, 0.4f));
                            break;
                    }
                    switch (Law.Data.Ideologies.First(x => x.ID == Instance.World.mainIdeologyID).Number)
                    {
                        default:
                            break;
                        case 3:
                            Person.Party.RemoveVoters(_Random.Range(0f, 0.4f));
                            break;
                        case 2:
                            Person.Party.RemoveVoters(_Random.Range(0f, 0.2f));
                            break;
                        case -2:
                            Person.Party.AddVoters(_Random.Range(0f, 0.2f));
                            break;
                        case -3:
                            Person.Party.AddVoters(_Random.Range(0f, 0.4f));
                            break;
                    }
                }
                Mark = new _Icon(17, 3);
            }
        }

        /// <summary>
        /// Maps a bucket index to a seat color: red for against, green for for, yellow for bucket
        /// 2. Index 3 returns white without painting.
        /// </summary>
        internal Color Display(_Person p, int mode)
        {
            switch (mode)
            {
                case 0:
                    p.Display(Color.red);
                    return Color.red;
                case 1:
                    p.Display(Color.green);
                    return Color.green;
                case 2:
                    p.Display(Color.yellow);
                    return Color.yellow;
                default:
                    return Color.white;
            }
        }

        /// <summary>
        /// Repaints only lawmakers found in a bucket; seats in no bucket keep their current color.
        /// </summary>
        internal override void DisplayAll()
        {
            foreach (var d in Data)
            {
                foreach (var p in Instance.Country.Parliament.Plenary.Lawmakers)
                {
                    if (d.Lawmakers.Any(x => x == p.ID))
                    {
                        Display(p, d.Mode);
                    }
                }
            }
        }

        /// <summary>
        /// Costs corruption, worse relations with the sponsor's party and CostWithdraw in black
        /// money, then frees the sponsor. Data and Mark are left as they are.
        /// </summary>
        internal void Withdraw()
        {
            Instance.Country.AddCorruption(_Random.Range(1, 3));
            Instance.Country.RelationsParties.Set(Instance.Party, Person.Party, _Random.Range(-2, -1));
            Instance.Party.RemoveBlack(CostWithdraw);
            Person.Busy = 0;
            Instance.Country.Parliament.RefreshPanel();
        }

        /// <summary>
        /// Emptying Data makes later DisplayAll calls paint nothing, and the failed mark plus
        /// Checked close the vote before the calendar and turn are refreshed.
        /// </summary>
        internal void Veto()
        {
            Data = new List<_Data>();
            Checked = true;
            Mark = new _Icon(17, 3);
            Person.Busy = 0;
            Person.Refresh();
            Instance.Game.Calendar.Simple.Refresh(Instance.Week);
            Instance.Game.RefreshTurn();
        }

        /// <summary>
        /// One voting option; Lawmakers and Parties hold person and party IDs, not objects.
        /// </summary>
        [Serializable]
        public class _Data
        {
            internal int Mode;

            internal List<int> Lawmakers;

            internal List<int> Parties;

            public _Data(int mode)
            {
                Mode = mode;
                Lawmakers = new List<int>();
                Parties = new List<int>();
            }
        }

        [OnDeserializing]
        void SetCountryRegionDefault(StreamingContext sc)
        {
        }
    }
}
