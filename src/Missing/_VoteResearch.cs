/*
 * A parliamentary vote that sets the country's current research. The constructor draws up to three
 * available researches at random, and vote_initialize opens one tally per option. Party AI picks
 * an index, and each lawmaker follows a party but may defect depending on loyalty. vote_results
 * picks the option with the most lawmakers, breaking ties at random, while during the routine each
 * lawmaker is coloured by option and counted into displayValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Politics
{
    [Serializable]
    public class _VoteResearch : _Vote
    {
        internal List<_Research> Researches;

        internal List<_Data> Data;

        internal override int uiID
        {
            get
            {
                return 5;
            }
        }

        internal _VoteResearch()
        {
            Researches = new List<_Research>();
            // Take(3) gives fewer options when fewer researches are available.
            foreach (var d in Instance.Country.ResearchesAvailable.OrderRandom().Take(3))
                Researches.Add(new _Research(d));
            Icon = new _Icon(18, 1);
        }

        internal override void Open(int id)
        {
            switch (id)
            {
                case 2:
                    // When the player's party has no lawmakers, the vote begins at once with a
                    // random option index counted over Researches.
                    if (Instance.Party.Lawmakers.Count == 0)
                        vote_begin(_RandomExtension.RandomIndex(Researches));
                    break;
                case 4:
                    DisplayAll();
                    break;
            }
        }

        protected override void vote_prepare()
        {
        }

        protected override void vote_initialize()
        {
            Data = new List<_Data>();
            foreach (var r in Researches)
            {
                Data.Add(new _Data());
                displayValues.Add(0);
            }
        }

        protected override int vote_partyAI(_Party p)
        {
            return p.AI.VoteResearch(this);
        }

        protected override void vote_relations(_Party p, int choice)
        {
            Data[choice].Parties.Add(p.ID);
        }

        protected override void vote_lawmaker(_Person p, List<List<int>> partyChoices)
        {
            // Each partyChoices entry is read as (party ID, chosen index); when nextVotePartyID is
            // set, the lawmaker follows that party instead, for this vote only, since it is reset
            // to 0.
            int choice = partyChoices.Find(x => x[0] == p.Party.ID)[1];
            if (p.nextVotePartyID != 0)
            {
                choice = partyChoices.Find(x => x[0] == p.nextVotePartyID)[1];
                p.nextVotePartyID = 0;
            }
            // Leaders and single-option votes never defect. Loyalty 0 to 4 gives a 15% down to 2%
            // chance and any other loyalty none, so a lawmaker with loyalty 2 defects 7% of the
            // time.
            if (Data.Count > 1 && !p.Leader)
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
                    // A defector picks uniformly among the other options; IndexOf compares tallies
                    // by reference, so each tally finds its own index.
                    var o = _RandomExtension.Random(Data.FindAll(x => Data.IndexOf(x) != choice));
                    choice = Data.IndexOf(o);
                }
            }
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
            // This finds the option whose tally holds the lawmaker's ID, so vote_lawmaker must
            // have recorded the lawmaker first.
            var choice = Data.FindIndex(x => x.Lawmakers.Any(y => y == p.ID));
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

        protected override void vote_results()
        {
            var max = Data.Max(x => x.Lawmakers.Count);
            // Ties are broken at random: tallies of 4, 4 and 2 lawmakers give the first or second
            // research with equal chance.
            var choice = _RandomExtension.Random(Data.FindAll(x => x.Lawmakers.Count == max));
            Instance.Country.ResearchCurrent = Researches[Data.IndexOf(choice)];
            Mark = new _Icon(17, 2);
        }

        internal void Display(_Person p, int choice)
        {
            // Options 0, 1 and 2 are green, a blue 70% of the way from white, and a red mixed the
            // same way; higher indexes get no colour.
            switch (choice)
            {
                case 0:
                    p.Display(Color.green);
                    break;
                case 1:
                    p.Display(Color.Lerp(Color.white, Color.blue, 0.7f));
                    break;
                case 2:
                    p.Display(Color.Lerp(Color.white, Color.red, 0.7f));
                    break;
            }
        }

        internal override void DisplayAll()
        {
            // Recolours each plenary lawmaker found in a tally with that tally's option colour.
            for (int i = 0; i < Data.Count; i++)
            {
                foreach (var p in Instance.Country.Parliament.Plenary.Lawmakers)
                {
                    if (Data[i].Lawmakers.Any(x => x == p.ID))
                    {
                        Display(p, i);
                    }
                }
            }
        }

        /// <summary>
        /// The tally of one option: the IDs of the lawmakers and parties that chose it, with both
        /// lists created empty.
        /// </summary>
        [Serializable]
        public class _Data
        {
            internal List<int> Lawmakers;

            internal List<int> Parties;

            public _Data()
            {
                Lawmakers = new List<int>();
                Parties = new List<int>();
            }
        }
    }
}
