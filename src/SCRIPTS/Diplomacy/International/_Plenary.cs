/*
 * Lays out and fills the plenary part of a chamber. Both the seat count and the grid of rows and
 * columns follow the country's seat amendment ID. For every ID handled, rows times columns equals
 * the seat count; for example, 5 by 7 gives 35 seats. Initialize makes the bare seat list, Create
 * builds row bands, chairs and panels column by column, and Refresh or HardRefresh places
 * lawmakers party by party into vacant seats. Seats are serialized, but rows, layout data and the
 * owning parliament are not, so these must be set again after loading.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    [System.Serializable]
    public class _Plenary
    {
        [System.NonSerialized] internal _Parliament Parliament;
        [System.NonSerialized] internal Transform Directory;
        [System.NonSerialized] internal List<GameObject> Rows;
        [System.NonSerialized] internal _Data Data;
        
        internal List<_Seat> Seats;

        /// <summary>
        /// Needs Create first, because Rows starts null. For example, 35 seats over 5 rows gives 7
        /// columns.
        /// </summary>
        internal int Columns
        {
            get
            {
                return SeatNumber / Rows.Count;
            }
        }

        /// <summary>
        /// Reads Instance.Country, while Create reads Parliament.Country. Both must give the same
        /// amendment ID so that the seat list matches the grid Create builds.
        /// </summary>
        internal int SeatNumber
        {
            get
            {
                switch (Instance.Country.AmendmentSeats.Data.ID)
                {
                    case 1:
                        return 28;
                    case 2:
                        return 35;
                    case 3:
                        return 40;
                    case 4:
                        return 24;
                    case 14:
                        return 30;
                    default:
                        return 28;
                }
            }
        }

        /// <summary>
        /// Maps results 21 to 27 of CheckAmendment(77) onto 3 to 8 and then 10; any other result
        /// gives 0.
        /// </summary>
        internal float Threshold
        {
            get
            {
                switch (Parliament.Country.CheckAmendment(77))
                {
                    case 21:
                        return 3;
                    case 22:
                        return 4;
                    case 23:
                        return 5;
                    case 24:
                        return 6;
                    case 25:
                        return 7;
                    case 26:
                        return 8;
                    case 27:
                        return 10;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Concatenates the lawmakers of all parties in Parliament.Country.Parties, in party order,
        /// into a new list.
        /// </summary>
        internal List<_Person> Lawmakers
        {
            get
            {
                List<_Person> list = new List<_Person>();

                foreach (_Party party in Parliament.Country.Parties)
                    list.AddRange(party.Lawmakers);

                return list;
            }
        }

        /// <summary>
        /// Present and Absent split on Busy, zero versus positive; a negative Busy falls in neither
        /// list.
        /// </summary>
        internal List<_Person> Present
        {
            get
            {
                return Lawmakers.FindAll(x => x.Busy == 0);
            }
        }

        internal List<_Person> Absent
        {
            get
            {
                return Lawmakers.FindAll(x => x.Busy > 0);
            }
        }

        internal List<_Seat> Vacant
        {
            get
            {
                return Seats.FindAll(x => x.Person == null);
            }
        }

        /// <summary>
        /// Creates empty seats only; their IDs, chairs and panels are set in Create.
        /// </summary>
        internal void Initialize()
        {
            Seats = new List<_Seat>();

            for (int i = 0; i < SeatNumber; i++)
                Seats.Add(new _Seat());


        }

        internal void Create()
        {
            // SET LAWMAKERS AMOUNT
            Data = new _Data();
            // Builds a fresh layout and row list on every call, so Recreate can rebuild without
            // stale rows.
            Rows = new List<GameObject>();
            // Each amendment ID sets the grid's rows and columns, vertical base and spacing, band
            // width, column start and spacing, and a chair scale. Unknown IDs use the first
            // layout.
            switch (Parliament.Country.AmendmentSeats.Data.ID)
            {
                case 1:
                default:
                    Data.rows = 4;
                    Data.rowDistance = 100;
                    Data.rowOffset = 40;
                    Data.rowSize = 600;
                    Data.columns = 7;
                    Data.columsOffset = -260;
                    Data.columnsDistance = 86.5f;
                    Data.lawmakerSize = 1.05f;
                    break;
                case 2:
                    Data.rows = 5;
                    Data.rowDistance = 92;
                    Data.rowOffset = 25;
                    Data.rowSize = 600;
                    Data.columns = 7;
                    Data.columsOffset = -260;
                    Data.columnsDistance = 86.5f;
                    Data.lawmakerSize = 1;
                    break;
                case 3:
                    Data.rows = 5;
                    Data.rowDistance = 92;
                    Data.rowOffset = 25;
                    Data.rowSize = 600;
                    Data.columns = 8;
                    Data.columsOffset = -260;
                    Data.columnsDistance = 74;
                    Data.lawmakerSize = 1;
                    break;
                case 4:
                    Data.rows = 4;
                    Data.rowDistance = 100;
                    Data.rowOffset = 40;
                    Data.rowSize = 600;
                    Data.columns = 6;
                    Data.columsOffset = -260;
                    Data.columnsDistance = 104;
                    Data.lawmakerSize = 1.2f;
                    break;
                case 14:
                    Data.rows = 6;
                    Data.rowDistance = 85;
                    Data.rowOffset = 0;
                    Data.rowSize = 550;
                    Data.columns = 5;
                    Data.columsOffset = -220;
                    Data.columnsDistance = 110;
                    Data.lawmakerSize = 1.05f;
                    break;
            }

            GameObject row;
            // Each row becomes a parent object placed first among Directory's children, so higher
            // rows draw behind lower ones. In case 1, row 2's Front band sits at y 40 + 2 * 100 =
            // 240 and its Back band 40 higher, at 280.
            for (int i = 0; i < Data.rows; i++)
            {
                // CREATE THE ROW OF SEATS
                row = new GameObject("Row " + i);
                row.transform.SetParent(Directory, false);
                row.transform.SetAsFirstSibling();
                Rows.Add(row);

                // FRONT
                row = new GameObject("Front");
                row.AddComponent<Image>().sprite = Parliament.Country.Data.Parliament.Back;
                row.GetComponent<Image>().raycastTarget = false;
                row.GetComponent<RectTransform>().sizeDelta = new Vector2(Data.rowSize, 64);
                // Set before parenting; SetParent with false keeps this value as the local
                // position under the row.
                row.transform.localPosition = new Vector3(0, Data.rowOffset + i * Data.rowDistance, 0);
                row.transform.SetParent(Rows[i].transform, false);
                row.transform.SetAsLastSibling();

                // BACK
                row = new GameObject("Back");
                row.AddComponent<Image>().sprite = Parliament.Country.Data.Parliament.Front;
                row.GetComponent<Image>().raycastTarget = false;
                row.GetComponent<RectTransform>().sizeDelta = new Vector2(Data.rowSize + 20, 64);
                row.transform.localPosition = new Vector3(0, Data.rowOffset + 40 + i * Data.rowDistance, 0);
                row.transform.SetParent(Rows[i].transform, false);
                // The Back band goes first among the row's children and the Front band last, so
                // chairs inserted at index 1 draw between them.
                row.transform.SetAsFirstSibling();
            }

            // Seats are numbered column by column, so ID equals column times rows plus row, and
            // _Seat's neighbour properties rely on this. For example, with 4 rows, seat 9 is
            // column 2, row 1.
            int seatID = 0;
            for (int i = 0; i < Data.columns; i++)
            {
                for (int j = 0; j < Data.rows; j++)
                {
                    // CREATE SEAT
                    Seats[seatID].ID = seatID;
                    Seats[seatID].Parliament = Parliament;
                    Seats[seatID].Type = _Seat._Type.Lawmaker;
                    Seats[seatID].Chair = GameObject.Instantiate(Instance.Game.Seat, Rows[j].transform, false);
                    Seats[seatID].Chair.Seat = Seats[seatID];
                    // A chair sits 50 above its row's base and its panel 12 above it. In case 1,
                    // column 6, row 2 puts the chair at x -260 + 6 * 86.5 = 259 and y 40 + 50 +
                    // 200 = 290.
                    Seats[seatID].Chair.transform.localPosition = new Vector3(Data.columsOffset + i * Data.columnsDistance, Data.rowOffset + 50 + Data.rowDistance * j, 0);
                    // Index 1 places the chair just after the Back band; the panel then goes last,
                    // above the Front band.
                    Seats[seatID].Chair.transform.SetSiblingIndex(1);

                    // CREATE PANEL
                    Seats[seatID].Panel = GameObject.Instantiate(Instance.Game.Panel, Rows[j].transform, false);
                    Seats[seatID].Panel.transform.localPosition = new Vector3(Data.columsOffset + i * Data.columnsDistance, Data.rowOffset + 12 + Data.rowDistance * j, 0);
                    Seats[seatID].Panel.transform.SetParent(Rows[j].transform, false);
                    Seats[seatID].Panel.transform.SetAsLastSibling();

                    seatID++;
                }
            }
        }

        /// <summary>
        /// Discards every seat and its occupant, sizes the new list by the current SeatNumber, then
        /// rebuilds the scene. Destroy takes effect at frame end, but the old rows are no longer
        /// referenced by then.
        /// </summary>
        internal void Recreate()
        {
            // HARD RECREATE
            Seats = new List<_Seat>();

            for (int i = 0; i < SeatNumber; i++)
                Seats.Add(new _Seat());

            foreach (GameObject row in Rows)
                GameObject.Destroy(row);

            Create();
        }

        /// <summary>
        /// Empties all seats, then sorts parties by descending first and then second ranked
        /// ideology ID, so each party needs at least two ranked ideologies. Each lawmaker goes into
        /// the lowest-numbered vacant seat, so parties fill columns from the left. Once the seats
        /// run out, the remaining lawmakers stay unseated.
        /// </summary>
        internal void Refresh()
        {
            foreach (_Seat seat in Seats)
                seat.Person = null;

            int i = 0;
            foreach (_Party party in Parliament.Country.Parties.OrderByDescending(x => x.RankIdeologies[0].ID).ThenByDescending(x => x.RankIdeologies[1].ID))
                for (int j = 0, l = party.Lawmakers.Count; j < l; j++)
                    if (Seats.Exists(x => x.Person == null))
                    {
                        _Seat seat = Seats.Find(x => x.Person == null);
                        seat.Person = party.Lawmakers[j];
                        seat.Chair.Refresh();

                        i++;
                    }
                    else
                        break;

            // Redraws the panel markers of plenary and government seats, unless refreshActive is
            // off.
            Parliament.RefreshPanel();
        }

        /// <summary>
        /// Used for seats restored by loading: redraws each chair and panel from the stored person
        /// IDs. It assumes Chair and Panel, which are not serialized, are already set.
        /// </summary>
        internal void Load()
        {
            foreach (_Seat seat in Seats)
            {
                seat.Chair.Refresh();
                seat.Refresh();
            }
        }


        /// <summary>
        /// Same fill as Refresh, but current occupants stay, so only vacant seats receive
        /// lawmakers.
        /// </summary>
        internal void HardRefresh()
        {
            int i = 0;
            foreach (_Party party in Parliament.Country.Parties.OrderByDescending(x => x.RankIdeologies[0].ID).ThenByDescending(x => x.RankIdeologies[1].ID))
                for (int j = 0, l = party.Lawmakers.Count; j < l; j++)
                    if (Seats.Exists(x => x.Person == null))
                    {
                        _Seat seat = Seats.Find(x => x.Person == null);
                        seat.Person = party.Lawmakers[j];
                        seat.Chair.Refresh();

                        i++;
                    }
                    else
                        break;

            Parliament.RefreshPanel();
        }

        internal void SoftRefresh()
        {
            foreach (_Seat seat in Seats)
            {
            }
        }

        /// <summary>
        /// Clears every seat and sets every party lawmaker's degree to Activist; no chair or panel
        /// is redrawn here.
        /// </summary>
        internal void Empty()
        {
            foreach (_Seat seat in Seats)
            {
                seat.Person = null;
            }

            foreach (_Party party in Parliament.Country.Parties)
            {
                foreach (_Person person in party.Lawmakers)
                {
                    person.Degree = _Person._Degree.Activist;
                }
            }
        }

        /// <summary>
        /// Layout chosen in Create; UIChair.Refresh reads lawmakerSize as the base chair scale.
        /// </summary>
        public class _Data
        {
            internal int rows;
            internal float rowDistance;
            internal float rowOffset;
            internal int rowSize;
            internal int columns;
            internal float columsOffset;
            internal float columnsDistance;
            internal float lawmakerSize;
        }

    }
}
