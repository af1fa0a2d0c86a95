/*
 * Game-side bank record: remaining Debt, starting at the data's Total, and an ID linking back to
 * its definition.
 */
using System;

namespace Politics
{
    [Serializable]
    public class _Bank
    {
        internal int Debt;

        internal int ID;

        public _Bank(_BankData d)
        {
            ID = d.ID;
            Debt = d.Total;
        }

        internal _BankData Data
        {
            get
            {
                // Lib.Banks is read at ID - 1, so bank IDs count from 1 in list order.
                return Lib.Banks[ID-1];
            }
        }
    }
}
