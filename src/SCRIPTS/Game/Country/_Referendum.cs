/*
 * Runs a referendum on a law and animates its count. Open with id 2 marks the referendum checked
 * and calls routine_begin. routine_begin snapshots the country's counts, splits the votes into Yes
 * and No from ideology stances and trends, then starts routine_run on the engine. routine_run
 * grows displayVotes and displayTurnout frame by frame and refreshes the calendar page. It then
 * calls routine_end, which applies the law change on a majority, sets the result mark, frees the
 * parliament's currentRoutine slot and autosaves.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
    [Serializable]
    public class _Referendum : _Element
    {
        #region Main
        /// <summary>
        /// Mode decides which weight pool becomes Yes in routine_begin and which country law call
        /// routine_end makes.
        /// </summary>
        internal _Law._Mode Mode;
        internal _Law Law;
        internal _Person Person;
        /// <summary>
        /// Filled by routine_begin; afterwards Yes + No always equals Turnout, because stayAtHome
        /// plus additionalTurnout is Turnout and every extra voter adds to exactly one side.
        /// </summary>
        internal int Population;
        internal int Turnout;
        internal int Suffrage;
        internal int Yes;
        internal int No;

        /// <summary>
        /// Animated Yes (index 0) and No (index 1) counts, rebuilt by routine_run and never saved.
        /// </summary>
        [NonSerialized] internal List<float> displayVotes;
        [NonSerialized] internal float displayTurnout;
        /// <summary>
        /// Becomes 1 once the count animation has reached the final totals.
        /// </summary>
        [NonSerialized] internal int displayStatus;

        public _Referendum(_Law._Mode mode, _Law law, _Person person)
        {
            Mode = mode;
            Law = law;
            Person = person;

            // Write and every other mode, Change included, fall to the write icon.
            switch (Mode)
            {
                case _Law._Mode.Write: default: Icon = new _Icon(10, 1); break;
                case _Law._Mode.Remove: Icon = new _Icon(10, 2); break;
            }
        }
        #endregion

        #region Logic
        internal override int uiID { get { return 8; } }
        /// <summary>
        /// With Turnout 0 this is 0f/0f, which gives NaN. Example: Yes 60 of Turnout 80 gives 75,
        /// so NoPercentage is 25.
        /// </summary>
        internal float YesPercentage { get { return ((float)Yes / (float)Turnout) * 100f; } }
        internal float NoPercentage { get { return 100f - YesPercentage; } }
        internal int votersCost { get { return 100; } }

        [System.Runtime.Serialization.OnDeserializing]
        void SetCountryRegionDefault(System.Runtime.Serialization.StreamingContext sc) { }

        internal override void Open(int id)
        {
            switch (id)
            {
                // Case 2 starts the vote; case 4 only puts the stored turnout back on display.
                case 2:
                    Checked = true;
                    routine_begin();
                    break;
                case 4:
                    displayTurnout = Turnout;
                    break;
            }
        }

        internal override void routine_begin()
        {
            // Claims the parliament's routine slot, which routine_end releases.
            Instance.Country.Parliament.currentRoutine = this;
            Population = Instance.Country.Population;
            Turnout = Instance.Country.TurnoutReferendumCitizens.Count;
            Suffrage = Instance.Country.SuffrageCitizens.Count;
            // 80% of turnout, truncated, is split by weights and the rest is decided by coin
            // flips. Example: Turnout 103 gives stayAtHome 82 and additionalTurnout 21.
            int stayAtHome = (int)(Turnout * 0.8f);
            int additionalTurnout = Turnout - stayAtHome;
            int additionalVotesWrite = 0;
            int additionalVotesRemove = 0;
            // Indexing [0] to [3] needs at least four country ideologies, or List throws
            // ArgumentOutOfRangeException.
            List<_Ideology> countryIdeology = Instance.Country.Ideologies.OrderByDescending(x => x.Number).ToList();

            // The law's stance toward the country's four strongest ideologies (i1 to i4) and
            // toward the world's current main ideology (il).
            int i1 = Law.Data.Ideologies.FirstOrDefault(x => x.ID == countryIdeology[0].ID).Number;
            int i2 = Law.Data.Ideologies.FirstOrDefault(x => x.ID == countryIdeology[1].ID).Number;
            int i3 = Law.Data.Ideologies.FirstOrDefault(x => x.ID == countryIdeology[2].ID).Number;
            int i4 = Law.Data.Ideologies.FirstOrDefault(x => x.ID == countryIdeology[3].ID).Number;
            int il = Law.Data.Ideologies.FirstOrDefault(x => x.ID == Instance.World.mainIdeologyID).Number;

            // The strongest ideology weighs most: a stance of ±1, ±2 or ±3 adds 2, 3 or 4 to the
            // matching side, and any other value adds nothing.
            switch (i1)
            {
                case -3: additionalVotesRemove += 4; break;
                case -2: additionalVotesRemove += 3; break;
                case -1: additionalVotesRemove += 2; break;
                case 1: additionalVotesWrite += 2; break;
                case 2: additionalVotesWrite += 3; break;
                case 3: additionalVotesWrite += 4; break;
            }

            // The second ideology adds 1, 2 or 3.
            switch (i2)
            {
                case -3: additionalVotesRemove += 3; break;
                case -2: additionalVotesRemove += 2; break;
                case -1: additionalVotesRemove++; break;
                case 1: additionalVotesWrite++; break;
                case 2: additionalVotesWrite += 2; break;
                case 3: additionalVotesWrite += 3; break;
            }

            // The third ideology counts only at ±2 or ±3, adding 1 or 2.
            switch (i3)
            {
                case -3: additionalVotesRemove += 2; break;
                case -2: additionalVotesRemove++; break;
                case -1: break;
                case 1: break;
                case 2: additionalVotesWrite++; break;
                case 3: additionalVotesWrite += 2; break;
            }

            // The fourth ideology counts only at ±3, adding 1.
            switch (i4)
            {
                case -3: additionalVotesRemove++; break;
                case -2: break;
                case -1: break;
                case 1: break;
                case 2: break;
                case 3: additionalVotesWrite++; break;
            }

            // The world's main ideology weighs like the country's second one.
            switch (il)
            {
                case -3: additionalVotesRemove += 3; break;
                case -2: additionalVotesRemove += 2; break;
                case -1: additionalVotesRemove++; break;
                case 1: additionalVotesWrite++; break;
                case 2: additionalVotesWrite += 2; break;
                case 3: additionalVotesWrite += 3; break;
            }

            // A trend that favours this law adds 3 to the side the mode wants, and a removal trend
            // below adds 3 to the other side. Change mode matches neither case.
            if (Instance.Country.Trends.lawsApprove.Any(x => x == Law.ID))
            {
                switch (Mode)
                {
                    case _Law._Mode.Write: additionalVotesWrite += 3; break;
                    case _Law._Mode.Remove: additionalVotesRemove += 3; break;
                }
            }
            if (Instance.Country.Trends.lawsRemove.Any(x => x == Law.ID))
            {
                switch (Mode)
                {
                    case _Law._Mode.Write: additionalVotesRemove += 3; break;
                    case _Law._Mode.Remove: additionalVotesWrite += 3; break;
                }
            }

            float turnoutAdd = additionalVotesWrite + additionalVotesRemove;
            // With no weight at all, both sides get 1, so the split is even and the division below
            // never divides by zero.
            if (turnoutAdd == 0)
            {
                additionalVotesWrite = additionalVotesRemove = 1;
                turnoutAdd = 2;
            }

            switch (Mode)
            {
                // Example: stayAtHome 82, write weight 5 and remove weight 3 give turnoutAdd 8, so
                // Yes is 82 / 8 * 5 = 51.25 before _Math.RoundUp. Change mode uses the write
                // weight.
                case _Law._Mode.Write: default: Yes = _Math.RoundUp((stayAtHome / turnoutAdd) * additionalVotesWrite); break;
                case _Law._Mode.Remove: Yes = _Math.RoundUp((stayAtHome / turnoutAdd) * additionalVotesRemove); break;
            }

            No = stayAtHome - Yes;

            // Each of the remaining voters gets one _Random.Bool draw.
            for (int i = 0; i < additionalTurnout; i++)
            {
                if (_Random.Bool()) Yes += 1;
                else No += 1;
            }

            // The handle kept in routine_data is cleared again by routine_end.
            Main.Engine.StartCoroutine(routine_data = routine_run());
        }

        protected override IEnumerator routine_run()
        {
            // The animation runs until the count reaches the larger total.
            float max = Yes >= No ? Yes : No;
            displayTurnout = Turnout;
            displayVotes = new List<float>();
            for (int i = 0; i < 2; i++) displayVotes.Add(0);

            float count = 0;
            yield return _Routine.Wait01;
            while (count < max)
            {
                // The step is max * 10 / 30 per second, so the count takes about three seconds
                // whatever its size. Example: max 300 advances 100 per second.
                float voteTime = Time.deltaTime * ((max * 10) / 30);
                // Each bar grows by the shared step until the count passes its total, then it is
                // pinned to that total.
                if (Yes > count) displayVotes[0] += voteTime;
                else displayVotes[0] = Yes;
                if (No > count) displayVotes[1] += voteTime;
                else displayVotes[1] = No;
                displayTurnout = (count / max) * Turnout;

                count += voteTime;

                // The open calendar page is redrawn every frame to show the moving counts.
                Instance.Game.Calendar.currentWindow.currentPage.Refresh();
                yield return null;
            }
            // Exact totals are set here because the float steps seldom land on them.
            displayVotes[0] = Yes;
            displayVotes[1] = No;
            displayStatus = 1;
            displayTurnout = Turnout;
            Instance.Game.Calendar.currentWindow.currentPage.Refresh();
            routine_end();
            yield break;
        }

        protected override void routine_end()
        {
            // A strict majority is needed, so a tie fails.
            if (Yes > No)
            {
                Law.TurnApproved = Instance.Turn;

                switch (Mode)
                {
                    case _Law._Mode.Write: Instance.Country.AddLaw(Law); break;
                    case _Law._Mode.Remove: Instance.Country.RemoveLaw(Law); break;
                    case _Law._Mode.Change: Instance.Country.ReplaceLaw(Law); break;
                }
                Mark = new _Icon(17, 2);
            }
            else
            {
                Mark = new _Icon(17, 3);
            }

            // Redraws the week, releases the routine slot and handle, then autosaves the result.
            Instance.Game.Calendar.Simple.Refresh(Instance.Week);
            Instance.Country.Parliament.currentRoutine = null;
            routine_data = null;
            Instance.Save(Instance._Type.Auto);
        }

        protected void Sprite()
        {
        }
        #endregion
    }
}
