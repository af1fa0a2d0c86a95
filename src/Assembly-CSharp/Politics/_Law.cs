/*
 * Represents an enacted law whose effects are read from _LawData, with cost rules that depend on
 * the country's amendments. A new _Law starts with one default amendment whenever any amendment
 * targets it. CostBudget and CostTurns react to the same amendment check, trading a smaller budget
 * cost for one extra turn of approval.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
    [Serializable]
    public class _Law : IChanges
    {
        internal int Time;
        internal int TurnApproved;

        internal _Person Lawmaker;
        internal List<_Amendment> Amendments;

        internal readonly int ID;

        public enum _Type { SERVICE, CONSTITUTIONAL, TAX }
        public enum _Mode { Write, Remove, Change }
        public enum _Change { Minimal, Moderate, Substantial, Fundamental, Radical, Impossible }
        public enum _Plan { All, Player, Parties, System }

        public _Law(_LawData d)
        {
            ID = d.ID;
            // The default is the first matching entry in Lib.Amendments list order, not the one
            // with the lowest Order.
            Amendments = new List<_Amendment>();

            // Create default amendment.
            if (Lib.Amendments.Count(x => x.Law.ID == ID) > 0)
                Amendments.Add(new _Amendment(Lib.Amendments.FirstOrDefault(x => x.Law.ID == ID)));
        }

        internal _LawData Data => Lib.Laws[ID];

        public int budget => Data.Budget;         
        public _Parameter[] parameters => Data.Parameters;

        public int happiness => Data.Happiness;

        #region OPTIONALS OVERRIDABLE
        public int research => Data.Research;
        public int money => Data.Money;
        public int black => Data.Black;
        #endregion

        internal int CostBudget
        {
            get
            {
                // When CheckAmendment(66) yields 17, the cost is 80% of BudgetCost, truncated: 10
                // gives 8, and 13 gives 10 (from 10.4).
                switch (Instance.Country.CheckAmendment(66)) 
                {
                    case 17:
                        return (int)(Data.BudgetCost * 0.8f);
                    default:
                        return Data.BudgetCost;
                }
            }
        }

        internal int CostTurns
        {
            get
            {
                // The same result adds one turn, so a Turn of 1 becomes 2.
                switch (Instance.Country.CheckAmendment(66))
                {
                    case 17:
                        return Data.Turn + 1;
                    default:
                        return Data.Turn;
                }
            }
        }
    }
    
    public class _LawData : _Data
    {
        public string Description;

        public _ResearchData Science;

        public _Law._Type Type;
        public _Law._Plan Plan;
        public _Law._Change Change;

        /// <summary>
        /// These defaults apply when the data sets nothing: costs of 10 and one turn to approve.
        /// </summary>
        public int MoneyCost = 10;
        public int BudgetCost = 10;

        /// <summary>
        /// Total turns to approve.
        /// </summary>
        public int Turn = 1;

        public int Budget;
        public int Money;
        public int Black;
        public int Happiness;
        public int Research;
        public int Democracy;
        public List<_CountryData> Countries;

        /// <summary>
        /// List of countries that can only use this law.
        /// </summary>
        public List<_CountryData> Exclusive;
        public _Ideology[] Ideologies;
        public _Parameter[] Parameters;
        public int[] Person;

        public List<_CountryData> Like;
        public List<_CountryData> Dislike;
    }
}
