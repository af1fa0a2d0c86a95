/*
 * Models one chamber seat. It stores only its occupant's ID and looks the person up in the
 * country's list on each read. Refresh sets its panel's busy, leader and buy markers from that
 * person. The neighbour properties turn the column-by-column numbering made by _Plenary.Create
 * into up, down, left and right lookups within the plenary grid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    [System.Serializable]
    public class _Seat
    {
        internal int ID;
        internal _Type Type;
        private int personID;
        [System.NonSerialized] internal _Parliament Parliament;
        [System.NonSerialized] internal UIChair Chair;
        [System.NonSerialized] internal UIPanel Panel;

        /// <summary>
        /// An ID of 0 means empty. A person whose ID is not positive reads back as null, as does an
        /// ID missing from Country.Persons.
        /// </summary>
        internal _Person Person
        {
            get
            {
                return personID > 0 ? Parliament.Country.Persons.Find(x => x.ID == personID) : null;
            }
            set
            {
                if (value != null)
                    personID = value.ID;
                else
                    personID = 0;
            }
        }

        internal void LogPerson()
        {
            Log.A(personID, Instance.Week, Instance.Year);
        }

        /// <summary>
        /// Next seat in the same column. With 4 rows, seat 3 gives ID 4, and 4 % 4 is 0, so the top
        /// row has no seat above it.
        /// </summary>
        internal _Seat upSeat
        {
            get
            {
                int id = ID + 1;
                if (id % Parliament.Plenary.Rows.Count == 0)
                    return null;

                return Parliament.Plenary.Seats[id];
            }
        }

        /// <summary>
        /// Previous seat in the column. The modulo test stops seat 4 in a 4-row grid from reaching
        /// seat 3 at the top of the previous column.
        /// </summary>
        internal _Seat downSeat
        {
            get
            {
                int id = ID - 1;
                if (id < 0 || id % Parliament.Plenary.Rows.Count == Parliament.Plenary.Rows.Count - 1)
                    return null;

                return Parliament.Plenary.Seats[id];
            }
        }

        /// <summary>
        /// Same row, one column left, found by subtracting the row count.
        /// </summary>
        internal _Seat leftSeat
        {
            get
            {
                int id = ID - Parliament.Plenary.Rows.Count;
                if (id < 0)
                    return null;

                return Parliament.Plenary.Seats[id];
            }
        }

        /// <summary>
        /// Same row, one column right; null past the last seat.
        /// </summary>
        internal _Seat rightSeat
        {
            get
            {
                int id = ID + Parliament.Plenary.Rows.Count;
                if (id >= Parliament.Plenary.Seats.Count)
                    return null;

                return Parliament.Plenary.Seats[id];
            }
        }

        internal void Refresh()
        {
            if (Person != null)
            {
                if (Person.Busy > 0)
                {
                    Panel.Busy.gameObject.SetActive(true);
                    Panel.Busy.sprite = Person.BusySprite;
                }
                else
                    Panel.Busy.gameObject.SetActive(false);

                if (Person.Leader)
                    Panel.Leader.SetActive(true);
                else
                    Panel.Leader.SetActive(false);

                // A nonzero nextVotePartyID shows the buy marker.
                if (Person.nextVotePartyID != 0)
                    Panel.Buy.SetActive(true);
                else
                    Panel.Buy.SetActive(false);
            }
            else
            {
                Panel.Leader.SetActive(false);
                Panel.Buy.SetActive(false);
                Panel.Busy.gameObject.SetActive(false);
            }
        }

        public enum _Type
        {
            Lawmaker,
            Minister,
            President
        }
    }
}
