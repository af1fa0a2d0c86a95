/*
 * Template for events: its type, costs and required research, plus Elements, the variants from
 * which _Event.Add picks one per occurrence.
 */
using System;
using System.Collections.Generic;

namespace Politics
{
    /// <summary>
    /// Game events data template.
    /// </summary>
    public class _EventData : _Data
    {
        public _Event._Type Type;
        public _Event._Effect Effect;
        public bool Donation;
        public int CostMoney;
        public int CostBlack;
        public _ParameterData Prevention;

        public List<_CountryData> Countries;

        public _ResearchData Science;

        // Options of randomly chosen event.
        public List<_EventDataElement> Elements;
    }

    [Serializable]
    public class _EventDataElement 
    { 
        /// <summary>
        /// An _Event draws its duration between TurnsMin and TurnsMax. Money and Black are base
        /// values, and each instance adds its own random offsets to them.
        /// </summary>
        public int TurnsMin;
        public int TurnsMax;
        public int Happiness;
        public int Budget;
        public int Research;
        public int Money;
        public int Black;
        public _Parameter[] Parameters;
    }
}
