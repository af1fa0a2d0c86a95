using System;
using System.Collections.Generic;

namespace Politics
{
    [Serializable]
    public class _Ideology
    {
        public int Number;

        internal List<int> Demands;

        public int ID;

        /// <summary>
        /// Demands always starts empty, regardless of what the data contains.
        /// </summary>
        public _Ideology(int number, _IdeologyData data)
        {
            ID = data.ID;
            // Number is a head count. Percent divides it by the country population as a float: 250
            // of 1000 gives 25.
            Number = number;

            Demands = new List<int>();
        }

        /// <summary>
        /// Percent of participation.
        /// </summary>
        internal float Percent => (float)Number / Instance.Country.Population * 100;

        /// <summary>
        /// IDs are one-based, so ID 1 reads Lib.Ideologies[0].
        /// </summary>
        internal _IdeologyData Data => Lib.Ideologies[ID - 1];
    }

    public class _IdeologyData : _Data
    {
        /// <summary>
        /// Picture with a simplified representation of the ideology.
        /// </summary>
        public UnityEngine.Sprite Sprite;

        /// <summary>
        /// List of missions that can be earned if it has sufficient members.
        /// </summary>
        public System.Collections.Generic.List<_MissionData> Missions;

        /// <summary>
        /// List of demands that improve the parameter when
        /// the amount of followers grow by 1% on each turn.
        /// </summary>
        public _ParameterData[] Demands;

        public _Time Time;
    }
}
