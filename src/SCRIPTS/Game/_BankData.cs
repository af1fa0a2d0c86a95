/*
 * Bank definition: party or nation type, money figures, the countries it serves and its linked
 * research.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Politics
{
    public class _BankData : _Data
    {
        public enum _Type { Party, Nation }
        public _Type Type;
        public int Money;
        public int Total;
        public int Cost;
        public List<_CountryData> Countries;
        public _ResearchData Research;
    }
}
