using System;
using System.Collections.Generic;

namespace Politics
{
    /// <summary>
    /// Subtle changes to a law.
    /// </summary>
    [Serializable]
    public class _Amendment
    {
        /// <summary>
        /// Only the library ID is stored; the definition is looked up again through Data on each
        /// access.
        /// </summary>
        internal readonly int ID;

        public _Amendment(_AmendmentData d)
        {
            ID = d.ID;
        }

        /// <summary>
        /// IDs are one-based while the library list is zero-based, so ID 3 reads Lib.Amendments[2].
        /// </summary>
        internal _AmendmentData Data => Lib.Amendments[ID - 1];
    }

    public class _AmendmentData : _Data
    {
        /// <summary>
        /// Law in question to which it applies.
        /// </summary>
        public _LawData Law;

        /// <summary>
        /// Order in which the amendment appears. Top to bottom.
        /// </summary>
        public int Order;

        public List<_CountryData> Countries;

        /// <summary>
        /// Limits and constraints that the amendment must respect to appears as option to choose.
        /// </summary>
        public int[] Size;

        /// <summary>
        /// Influence of democracy added. Negative numbers to subtract.
        /// </summary>
        public int Democracy;
        public int Budget;
        public int Happiness;
        public int Research;
        public int Population;
        public int Job;

        /// <summary>
        /// Allows unique operation even if there are several positives.
        /// </summary>
        public int OrderID;
    }
}
