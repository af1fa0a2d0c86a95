/*
 * Builds one-off events from an _EventData template and tracks them. Add picks one of the
 * template's Elements and places the new _Event on the country calendar. Open moves it into the
 * country's event history. The IChanges members report the chosen element's effects. GetAvailable,
 * Requirements and Listed decide which templates can be offered and whether an instance is already
 * queued or past.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Politics
{
    /// <summary>
    /// Data of scheduled events in the calendar.
    /// </summary>
    [Serializable]
    public class _Event : _Element, IChanges
    {
        public enum _Type { System, Party }
        public enum _Effect { Positive, Negative }

        internal int Turns;
        internal int TurnsLeft;
        internal bool donated;

        internal int randomMoney;
        internal int randomBlack;

        internal _ElementSettings Settings;

        internal int ID;
        internal int ChildID;

        public _Event(_EventData data, int childID) 
        {
            ID = data.ID;
            ChildID = childID;
            // Duration is drawn by _Random.Range between the chosen element's TurnsMin and
            // TurnsMax. Turns keeps that total for the prices below, and TurnsLeft starts from it.
            int r = _Random.Range(data.Elements[childID].TurnsMin, data.Elements[childID].TurnsMax);
            Turns = r;
            TurnsLeft = r;

            Icon = new _Icon(16, 1);
        }

        /// <summary>
        /// Internal icon identifier.
        /// </summary>
        internal override int uiID => 2;

        /// <summary>
        /// First throws when no person has personID, so Person and Listed need a valid personID.
        /// </summary>
        internal _Person Person => Instance.Country.Persons.First(x => x.ID == personID);

        internal override void Open(int id)
        {
            // Only the event's own icon ID, 2, moves it into Country.Events.
            if (id == uiID)
            {
                Checked = true;

                Instance.Country.Events.Add(this);
                Instance.Game.Refresh();
            }
        }

        internal _EventData Data => Lib.Events[ID - 1];

        internal static void Add(_EventData d, int childID)
        {
            // Only a childID at or past the end is replaced. For example, with 3 elements a
            // childID of 5 becomes 0, 1 or 2.
            if (childID >= d.Elements.Count)
                childID = d.Elements.RandomIndex();
            
            _Event e = new _Event(d, childID);

            // View result on calendar.
            if (Instance.Country.Calendar.Add(e, Instance.Turn, _Calendar.Mode.Eventually))
                Engine.Vibrate();
        }

        /// <summary>
        /// Both prices scale with the total turns. A 4-turn event costs 20 to donate, and with
        /// CostMoney 10 its Price is 40.
        /// </summary>
        internal int CostDonate => 5 * Turns;

        internal int Price()
        {
            return Turns * Data.CostMoney;
        }

        internal static bool Requirements(_EventData d)
        {
            switch (d.ID)
            {
                // Event 1 is offered only while law 49 is not active; every other ID passes.
                case 1: return !Instance.Country.LawsActive.Any(x => x.ID == 49);
                default: return true;
            }
        }

        #region IChanges interface

        internal int personID;

        public int budget => Data.Elements[ChildID].Budget;
        public _Parameter[] parameters => Data.Elements[ChildID].Parameters;
        public int happiness => Data.Elements[ChildID].Happiness;

        public int research => Data.Elements[ChildID].Research;
        /// <summary>
        /// randomMoney and randomBlack default to 0, so unless they are set, money and black equal
        /// the element's own values.
        /// </summary>
        public int money => Data.Elements[ChildID].Money + randomMoney;
        public int black => Data.Elements[ChildID].Black + randomBlack;

        #endregion

        internal static List<_EventData> GetAvailable()
        {
            List<_EventData> list = new List<_EventData>();

            // System events cannot be called.
            foreach (_EventData d in Lib.Events.Where(x => x.Type == _Event._Type.Party))
            {
                // A Party event is listed once the country has researched its Science.
                if (Instance.Country.Researches.Any(x => x.ID == d.Science.ID))
                    list.Add(d);
            }

            return list;
        }

        /// <summary>
        /// Returns false if this event is already queued for someone in the player's party, or if
        /// an event with this ID is already in the history.
        /// </summary>
        internal bool Listed()
        {
            // Check if the event is already in the calendar queue
            foreach(_Week w in Instance.Country.Calendar.Year.Next(0))
            {
                if (w.Element is _Event && ((_Event)w.Element).ID == ID && ((_Event)w.Element).Person.Party == Instance.Party)
                    return false;
            }

            // Check if ever happened.
            if (Instance.Country.Events.Any(x => x.ID == Data.ID))
                return false;

            return true;
        }

        #region Adding new attributes
        [OnDeserializing]
        private void SetCountryRegionDefault(StreamingContext sc)
        {
        }
        #endregion
    }
}
