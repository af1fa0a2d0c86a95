/*
 * Ties a country's chamber together from two seat groups, the plenary and the government.
 * Initialize builds both groups. Create then sets the shared scene images from the country's
 * parliament data, gives each group a back-reference and a parent transform, and builds its UI.
 * Load restores only the back-references. Seats lists plenary seats first and government seats
 * after, so Members and RefreshPanel cover both groups. Country must be set before Create or Load,
 * since both groups read it through Parliament.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Politics
{
    [System.Serializable]
    public class _Parliament
    {
        [System.NonSerialized] internal _Country Country;

        internal _Plenary Plenary;

        internal _Government Government;

        [System.NonSerialized] internal _Element currentRoutine;

        /// <summary>
        /// Has one entry per seat, with null for each empty seat.
        /// </summary>
        internal List<_Person> Members
        {
            get
            {
                return Seats.Select(x => x.Person).ToList();
            }
        }

        internal List<_Party> Parties
        {
            get
            {
                // Only active parties that hold at least one lawmaker.
                return Country.PartiesActive.FindAll(x => x.Lawmakers.Count > 0);
            }
        }

        internal List<_Seat> Seats
        {
            get
            {
                var list = new List<_Seat>();

                list.AddRange(Plenary.Seats);
                list.AddRange(Government.Seats);

                return list;
            }
        }

        internal void Initialize()
        {
            Plenary = new _Plenary();
            Plenary.Initialize();

            Government = new _Government();
            Government.Initialize();
        }

        internal void Create()
        {
            Instance.Game.Background.sprite = Country.Data.Parliament.Parliament;
            Instance.Game.WallRight.sprite = Country.Data.Parliament.Right;
            Instance.Game.WallLeft.sprite = Country.Data.Parliament.Left;
            Instance.Game.Top.sprite = Country.Data.Parliament.Top;

            if (Country.Data.Parliament.Top2 != null)
            {
                Instance.Game.Symbol.enabled = true;
                Instance.Game.Symbol.sprite = Country.Data.Parliament.Top2;
                Instance.Game.Symbol.rectTransform.anchoredPosition = new Vector2(Country.Data.Parliament.Top2Offset, Instance.Game.Symbol.rectTransform.anchoredPosition.y);
            }
            else
            {
                Instance.Game.Symbol.enabled = false;
            }

            // The float offset is truncated to whole pixels of left padding.
            Instance.Game.CountryValues.padding.left = (int)Country.Data.Parliament.CountryValuesOffset;

            Instance.Game.Bottom.sprite = Lib.Sprite.Bottom;

            Plenary.Parliament = this;
            Plenary.Directory = Instance.Game.PlenaryDirectory;
            Plenary.Create();

            Government.Parliament = this;
            Government.Directory = Lib.UI.Game.GovernmentDirectory;
            Government.Create();
        }

        internal void RefreshPanel()
        {
            // Does nothing while refreshActive is off.
            if (!Instance.Game.refreshActive)
                return;

            foreach (_Seat seat in Seats)
                seat.Refresh();
        }

        internal void Reset()
        {
            // Stops any running routine first, then returns the plenary vote images, not the
            // government ones, to the default sprite and a white tint.
            if (currentRoutine != null)
                currentRoutine.routine_stop();

            foreach (_Seat seat in Plenary.Seats)
            {
                seat.Panel.Vote.sprite = Instance.Country.Data.Parliament.VoteDefault;
                seat.Panel.Vote.color = Color.white;
            }
        }

        internal void Load()
        {
            Plenary.Parliament = this;
            Plenary.Load();

            Government.Parliament = this;
            Government.Load();
        }
    }
}
