/*
 * Holds a citizen's age and ideology, organisation and party IDs; the constructor sets only age
 * and ideology.
 */
using System;
using UnityEngine;

namespace Politics
{
    [Serializable]
    public class _Citizen
    {
        internal int Age;
        internal int ideologyID;
        internal int organizationID;
        internal int partyID;

        internal _Citizen(int age, int ideologyID)
        {
            Age = age;
            this.ideologyID = ideologyID;
        }
    }
}
