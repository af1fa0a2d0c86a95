/*
 * Runs a presidential election among party leaders on the same _Vote hooks, with the amendment 65
 * answer choosing the electorate: 15 and unlisted answers let lawmakers vote, while 16 and 28 let
 * citizens vote. Open fills Candidates once, from the leaders of the parliament parties ranked by
 * election voters and then by name. vote_initialize builds one _Data per candidate at the same
 * index, and lawmaker votes fill its lists. Votes is raised per lawmaker in lawmaker mode and by
 * vote_citizens in citizen mode. vote_results installs the top candidate as president unless the
 * top two tie.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Politics
{
    [Serializable]
    public class _VotePerson : _Vote
    {
        public enum _Label
        {
            President,
            Minister
        }

        /// <summary>
        /// Index i here matches Data[i] and displayValues[i].
        /// </summary>
        internal List<_Person> Candidates;

        internal List<_Data> Data;

        internal override int uiID
        {
            get
            {
                return 4;
            }
        }

        internal _VotePerson()
        {
            Candidates = new List<_Person>();
            Icon = new _Icon(16, 3);
        }

        /// <summary>
        /// Base price 10, adjusted by the turn gap: gap 0 gives 11, 1 to 2 gives 10, 3 to 4 gives
        /// 9, 5 to 6 gives 8 and 7 or more gives 7.
        /// </summary>
        internal static int Price(_Person p, int turn)
        {
            int m = Math.Abs(turn - Instance.Turn);
            int price = 10;
            switch (m)
            {
                case 0:
                    price++;
                    break;
                case 1:
                case 2:
                    break;
                case 3:
                case 4:
                    price--;
                    break;
                case 5:
                case 6:
                    price -= 2;
                    break;
                default:
                    price -= 3;
                    break;
            }
            return price;
        }

        internal override void Open(int id)
        {
            switch (id)
            {
                case 2:
                    // Openend keeps candidates from being added twice when id 2 is opened again.
                    if (!Openend)
                    {
                        var parties = Instance.Country.Parliament.Parties;
                        parties = parties.OrderByDescending(x => x.VotersElection).ThenBy(x => x.Name).ToList();
                        switch (Instance.Country.CheckAmendment(65))
                        {
                            case 15:
                            case 16:
                            default:
                                // Takes the two largest parties' leaders, or five under answer 28;
                                // fewer parties mean fewer candidates.
                                for (int i = 0; i < Math.Min(2, parties.Count); i++)
                                {
                                    Candidates.Add(parties[i].Leader);
                                }
                                break;
                            case 28:
                                for (int i = 0; i < Math.Min(5, parties.Count); i++)
                                {
                                    Candidates.Add(parties[i].Leader);
                                }
                                break;
                        }
                        // In lawmaker mode the vote starts only when the player's party has no
                        // seats; in citizen modes it always starts. Either way, the argument is a
                        // random candidate index.
                        switch (Instance.Country.CheckAmendment(65))
                        {
                            case 15:
                            default:
                                if (Instance.Party.Lawmakers.Count == 0)
                                    vote_begin(_RandomExtension.RandomIndex(Candidates));
                                break;
                            case 16:
                            case 28:
                                vote_begin(_RandomExtension.RandomIndex(Candidates));
                                break;
                        }
                        Openend = true;
                    }
                    break;
                case 4:
                    switch (Instance.Country.CheckAmendment(65))
                    {
                        case 15:
                        default:
                            DisplayAll();
                            break;
                        case 16:
                        case 28:
                            // Example: Suffrage 80 and Turnout 60 give displayTurnout 48.
                            displayTurnout = Suffrage * Turnout * 0.01f;
                            break;
                    }
                    break;
            }
        }

        protected override void vote_prepare()
        {
        }

        /// <summary>
        /// Under answer 15, each candidate's party gets up to 0.8 voters for matching the trend
        /// sex, but only when presidentSexDistance exceeds 3. It gets up to 0.8 more for an age
        /// within 5 years of the trend age. Under 16 or 28, citizen votes are counted here, before
        /// any lawmaker votes. Unlisted answers do neither.
        /// </summary>
        protected override void vote_initialize()
        {
            Data = new List<_Data>();
            foreach (var c in Candidates)
            {
                Data.Add(new _Data(c));
                displayValues.Add(0);
            }
            switch (Instance.Country.CheckAmendment(65))
            {
                case 15:
                    var age = Instance.Country.Trends.presidentAge;
                    foreach (var lawmaker in Candidates)
                    {
                        if (lawmaker.Sex == Instance.Country.Trends.presidentSex && Instance.Country.Trends.presidentSexDistance > 3f)
                        {
                            lawmaker.Party.AddVoters(_Random.Range(0f, 0.8f));
                        }
                        if (_Math.Inside(lawmaker.Age, age - 5, age + 5))
                        {
                            lawmaker.Party.AddVoters(_Random.Range(0f, 0.8f));
                        }
                    }
                    break;
                case 16:
                case 28:
                    vote_citizens();
                    break;
            }
        }

        protected override int vote_partyAI(_Party p)
        {
            return p.AI.VotePerson(this);
        }

        /// <summary>
        /// Only the player's party shifts relations: it gains with the chosen candidate's party and
        /// loses with every other candidate's party.
        /// </summary>
        protected override void vote_relations(_Party p, int choice)
        {
            Data[choice].Parties.Add(p.ID);
            if (Instance.Party == p)
            {
                for (int i = 0; i < Candidates.Count; i++)
                {
                    if (i == choice)
                        Instance.Country.RelationsParties.Set(p, Candidates[i].Party, _Random.Range(1, 2));
                    else
                        Instance.Country.RelationsParties.Set(p, Candidates[i].Party, _Random.Range(-1, -2));
                }
            }
        }

        protected override void vote_lawmaker(_Person p, List<List<int>> partyChoices)
        {
            int choice = partyChoices.Find(x => x[0] == p.Party.ID)[1];
            // With a single candidate, the party's choice is used as given.
            if (Data.Count > 1)
            {
                if (p.nextVotePartyID != 0)
                {
                    choice = partyChoices.Find(x => x[0] == p.nextVotePartyID)[1];
                    p.nextVotePartyID = 0;
                }
                // A negative party choice means no preference, so the lawmaker picks at random.
                if (choice < 0)
                {
                    choice = Data.RandomIndex();
                }
                else
                {
                    // Non-leaders may defect, with rarer defection when a candidate comes from
                    // their own party. By loyalty 0 to 4 the chances are 15, 10, 7, 5 and 2% in
                    // that case, and 20, 15, 10, 8 and 4% otherwise. A defector picks a random
                    // different candidate.
                    if (p.Leader == false)
                    {
                        bool swap = false;
                        if (Data.Any(x => x.Candidate.Party.ID == p.Party.ID))
                        {
                            switch (p.Loyalty.Value)
                            {
                                default:
                                    break;
                                case 0:
                                    if (_Random.Probability(0.15f))
                                        swap = true;
                                    break;
                                case 1:
                                    if (_Random.Probability(0.10f))
                                        swap = true;
                                    break;
                                case 2:
                                    if (_Random.Probability(0.07f))
                                        swap = true;
                                    break;
                                case 3:
                                    if (_Random.Probability(0.05f))
                                        swap = true;
                                    break;
                                case 4:
                                    if (_Random.Probability(0.02f))
                                        swap = true;
                                    break;
                            }
                        }
                        else
                        {
                            switch (p.Loyalty.Value)
                            {
                                default:
                                    break;
                                case 0:
                                    if (_Random.Probability(0.20f))
                                        swap = true;
                                    break;
                                case 1:
                                    if (_Random.Probability(0.15f))
                                        swap = true;
                                    break;
                                case 2:
                                    if (_Random.Probability(0.10f))
                                        swap = true;
                                    break;
                                case 3:
                                    if (_Random.Probability(0.08f))
                                        swap = true;
                                    break;
                                case 4:
                                    if (_Random.Probability(0.04f))
                                        swap = true;
                                    break;
                            }
                        }
                        if (swap)
                        {
                            var o = _RandomExtension.Random(Data.FindAll(x => Data.IndexOf(x) != choice));
                            choice = Data.IndexOf(o);
                        }
                    }
                }
            }
            Data[choice].Lawmakers.Add(p.ID);
            // Only lawmaker mode turns seats into Votes; in citizen modes the IDs are kept just to
            // color the seats.
            switch (Instance.Country.CheckAmendment(65))
            {
                case 15:
                default:
                    Data[choice].Votes += 1;
                    break;
                case 16:
                case 28:
                    break;
            }
        }

        /// <summary>
        /// Scores each candidate as loyalty + 2×experience + 3×popularity + party seats. A
        /// non-player candidate gets +2, plus a random extra when there are more than 2 candidates
        /// and its party has over 15 voters. Matching the trend sex adds 1 to 3 by distance bands
        /// at 3 and 6. An age within 5 years of the trend adds 2, and the sitting president loses 2
        /// for a negative budget and 1 for a negative balance.
        /// </summary>
        protected override void vote_citizens()
        {
            var chances = new List<int>();
            for (int i = 0; i < Data.Count; i++)
            {
                chances.Add(0);
            }
            for (int i = 0; i < Candidates.Count; i++)
            {
                chances[i] += Candidates[i].Loyalty.Value;
                chances[i] += Candidates[i].Experience.Value * 2;
                chances[i] += Candidates[i].Popularity.Value * 3;
                chances[i] += Candidates[i].Party.Lawmakers.Count;
                if (Instance.Party != Candidates[i].Party)
                {
                    chances[i] += 2;
                    if (Candidates.Count > 2 && Candidates[i].Party.Voters > 15)
                    {
                        chances[i] += _Random.Range(1, 3);
                    }
                }
                if (Candidates[i].Sex == Instance.Country.Trends.presidentSex)
                {
                    switch (_Math.Switch(Instance.Country.Trends.presidentSexDistance, 3, 6))
                    {
                        case 0:
                            chances[i] += 1;
                            break;
                        case 1:
                            chances[i] += 2;
                            break;
                        case 2:
                            chances[i] += 3;
                            break;
                    }
                }
                var age = Instance.Country.Trends.presidentAge;
                if (_Math.Inside(Candidates[i].Age, age - 5, age + 5))
                {
                    chances[i] += 2;
                }
                if (Candidates[i] == Instance.Country.Parliament.Government.President)
                {
                    if (Instance.Country.Budget < 0)
                    {
                        chances[i] -= 2;
                    }
                    if (Instance.Country.BudgetBalance < 0)
                    {
                        chances[i] -= 1;
                    }
                }
            }
            // Three quarters of turnout, rounded down, is split in proportion to score, and the
            // rest is handed out one vote at a time at random. Example: Turnout 100 with scores 10
            // and 20 gives one = 75, multiplier 2.5, shares 25 and 50, then 25 random votes.
            var one = _Math.RoundDown(Turnout * 0.75f);
            var two = Turnout - one;
            var multiplier = (float)one / chances.Sum();
            for (int i = 0; i < Candidates.Count; i++)
            {
                var o = _Math.Round(chances[i] * multiplier);
                Data[i].Votes += o;
            }
            for (int i = 0; i < two; i++)
            {
                var o = _RandomExtension.Random(Data);
                o.Votes++;
            }
        }

        protected override void vote_routine_prepare()
        {
            switch (Instance.Country.CheckAmendment(65))
            {
                case 15:
                default:
                    routine_data = vote_routine_lawmakers();
                    break;
                case 16:
                case 28:
                    routine_data = vote_routine_citizens();
                    break;
            }
        }

        /// <summary>
        /// Finds the lawmaker's bucket, paints the seat in that candidate's party color and raises
        /// that candidate's tally.
        /// </summary>
        protected override void vote_routine_lawmaker(_Person p)
        {
            var candidate = Data.Find(x => x.Lawmakers.Any(y => y == p.ID)).Candidate;
            Display(p, candidate);
            displayValues[Data.FindIndex(x => x.Candidate == candidate)]++;
        }

        /// <summary>
        /// Each displayed tally climbs by time per call until it reaches Votes, then snaps to the
        /// exact count.
        /// </summary>
        protected override void vote_routine_citizen(float time)
        {
            for (int i = 0; i < Data.Count; i++)
            {
                if (Data[i].Votes > displayValues[i])
                {
                    displayValues[i] += time;
                }
                else
                {
                    displayValues[i] = Data[i].Votes;
                }
            }
        }

        /// <summary>
        /// Returns the largest Votes among all candidates.
        /// </summary>
        protected override int vote_routine_value()
        {
            return Data.OrderByDescending(x => x.Votes).FirstOrDefault().Votes;
        }

        /// <summary>
        /// Trends.Set(4) runs before the count. With two or more candidates, a tie between the top
        /// two installs nobody and shows the failed mark. Otherwise the winner becomes president,
        /// and if it is not the sitting one, its party gains voters, the runner-up's party loses
        /// some, and the winner gains 15 popularity. A lone candidate is installed without a count,
        /// and no candidates only logs an error.
        /// </summary>
        protected override void vote_results()
        {
            Instance.Country.Trends.Set(4);
            _Person candidate = null;
            _Person second = null;
            if (Data.Count > 1)
            {
                var candidates = Data.OrderByDescending(x => x.Votes).ToList();
                if (candidates[0].Votes == candidates[1].Votes)
                {
                    Mark = new _Icon(17, 3); // DRAW
                }
                else
                {
                    var currentLeader = Instance.Country.Parliament.Government.President;
                    candidate = candidates[0].Candidate;
                    second = candidates[1].Candidate;
                    if (currentLeader != candidate)
                    {
                        candidate.Party.AddVoters(_Random.Range(1f, 2f));
                        second.Party.RemoveVoters(_Random.Range(.5f, 1.5f));
                        candidate.Popularity.AddPoints(15);
                    }
                    Instance.Country.Parliament.Government.AddPresident(candidate);
                    Mark = new _Icon(17, 2);
                }
            }
            else
                if (Data.Count == 1)
            {
                candidate = Data[0].Candidate;
                Instance.Country.Parliament.Government.AddPresident(candidate);
                Mark = new _Icon(17, 2);
            }
            else
            {
                Log.ERROR("There is no candidate");
            }
        }

        /// <summary>
        /// Seat colors follow the candidate's party, so lawmakers backing candidates from the same
        /// party look alike.
        /// </summary>
        internal void Display(_Person p, _Person candidate)
        {
            p.Display(candidate.Party.ColorData.Color);
        }

        internal override void DisplayAll()
        {
            foreach (var d in Data)
            {
                foreach (var p in Instance.Country.Parliament.Plenary.Lawmakers)
                {
                    if (d.Lawmakers.Any(x => x == p.ID))
                    {
                        p.Display(d.Candidate.Party.ColorData.Color);
                    }
                }
            }
        }

        [Serializable]
        public class _Data
        {
            internal _Person Candidate;

            internal List<int> Lawmakers;

            internal List<int> Parties;

            /// <summary>
            /// Counts lawmaker votes under answer 15 and unlisted answers, and citizen votes under
            /// 16 and 28.
            /// </summary>
            internal int Votes;

            public _Data(_Person p)
            {
                Candidate = p;
                Lawmakers = new List<int>();
                Parties = new List<int>();
            }
        }
    }     
}
