/*
 * Weekly countdown for one world trend. EndWeek returns true while Cooldown sits at zero, so the
 * trend fires every week until reset.
 */
using System;
using UnityEngine;

namespace Politics
{
    [Serializable]
    public class _Trend
    {
        internal int ID;
        internal int Cooldown;

        public _Trend(int id)
        {
            ID = id;
        }

        internal bool EndWeek()
        {
            if (Cooldown > 0) Cooldown--;
            if (Cooldown == 0) return true;
            return false;
        }
    }
}
