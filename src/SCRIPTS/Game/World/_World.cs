/*
 * Holds world state: countries, yearbooks, organisations, the main ideology history and trend
 * timers. Initialize builds a new game from Lib data, and Load restores unsaved trend links after
 * loading. End handles the end-turn press and may divert it to a pending confirmation or an unread
 * week element. Otherwise it counts the turn and starts WeekRoutine, which advances trends and
 * countries, scores years, checks defeat, records statistics and autosaves. Each ranking property
 * builds a fresh sorted list on every call, using live values for the player's country and AI
 * values for competitors.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
    [Serializable]
    public class _World
    {
        #region Main
        internal List<_Country> Countries;
        internal List<_Yearbook> Yearbooks;
        internal List<_Organisation> Organizations;
        /// <summary>
        /// Main ideology history; the last entry is the current one and WeekRoutine appends one
        /// each year.
        /// </summary>
        internal List<int> MainIdeology;
        /// <summary>
        /// The parameter contested this year, used 1-based as RankParameters[parameterID - 1].
        /// </summary>
        internal int parameterID;
        internal _World._Trends Trends;

        public _World() { }
        #endregion

        #region Logic
        internal int PopulationIDs = 1;
        internal int mainIdeologyID { get { return MainIdeology.Last(); } }
        internal int maxParameter { get { return Instance.Country.AvailableLawsParameter(parameterID); } }

        internal int Population
        {
            get
            {
                // The player's population plus every competitor's AI population.
                return Instance.Country.Population + Instance.Country.Competitors.Sum(x => x.AI.Population);
            }
        }

        internal List<_Country> RankPoints
        {
            get
            {
                // Ties on Points are broken by population.
                return Countries.OrderByDescending(x => x.Points).ThenByDescending(x => Instance.Country == x ? x.Population : x.AI.Population).ToList();
            }
        }

        internal List<_Country> RankPopulation
        {
            get
            {
                return Countries.OrderByDescending(x => Instance.Country == x ? x.Population : x.AI.Population).ToList();
            }
        }

        internal List<_Country> RankPopulationChange
        {
            get
            {
                // Growth since the last yearbook entry, so each country needs at least one
                // YearbookPopulation value.
                return Countries.OrderByDescending(x => Instance.Country == x ? x.Population - x.YearbookPopulation.Last() : x.AI.Population - x.YearbookPopulation.Last()).ToList();
            }
        }

        internal List<_Country> RankHappiness
        {
            get
            {
                return Countries.OrderByDescending(x => Instance.Country == x ? x.Happiness : x.AI.Happiness).ToList();
            }
        }

        internal List<List<_Country>> RankParameters
        {
            get
            {
                List<List<_Country>> world = new List<List<_Country>>();
                // One ranking per parameter of the player's country, in that list's order. The
                // player counts Supply, while AI entries are [id, value] arrays.
                // RankParametersValue's parameterID - 1 lookup relies on this order matching IDs
                // from 1.
                foreach (_Parameter parameter in Instance.Country.Parameters) world.Add(Countries.OrderByDescending(x => Instance.Country == x ? x.Parameters.First(y => y.ID == parameter.ID).Supply : x.AI.Parameters.First(y => y[0] == parameter.ID)[1]).ToList());
                return world;
            }
        }

        internal List<int> RankParametersValue
        {
            get
            {
                List<int> result = new List<int>();
                // Values for the contested parameter, in the same order as its ranking.
                foreach (_Country country in RankParameters[parameterID - 1]) result.Add(Instance.Country == country ? country.Parameters.First(x => x.ID == parameterID).Supply : country.AI.Parameters.First(x => x[0] == parameterID)[1]);
                return result;
            }
        }

        internal List<_Party> Parties
        {
            get
            {
                List<_Party> result = new List<_Party>();
                foreach (_Country co in Countries) result.AddRange(co.Parties);
                return result;
            }
        }

        internal List<_Party> PartiesActive
        {
            get
            {
                List<_Party> result = new List<_Party>();
                foreach (_Country co in Countries) result.AddRange(co.PartiesActive);
                return result;
            }
        }

        internal void Initialize()
        {
            // Refresh stays off while the world is built and is back on before Game.Initialize
            // runs.
            Instance.Game.refreshActive = false;
            // The first main ideology is random.
            MainIdeology = new List<int>() { Lib.Ideologies.Random().ID };
            Organizations = new List<_Organisation>();
            foreach (_OrganisationData od in Lib.Organizations) Organizations.Add(new _Organisation(od));
            Countries = new List<_Country>();
            foreach (_CountryData cd in Lib.Countries.Values)
            {
                _Country country = new _Country(cd);
                Countries.Add(country);
                country.Initialize();
            }
            // The first contested parameter is a random active one of the player's country.
            parameterID = Instance.Country.ParametersActive.RandomOrDefault().ID;
            Yearbooks = new List<_Yearbook>();
            // Calendar years are indexed from 0, hence Year - 1.
            Yearbooks.Add(new _Yearbook(Instance.Country.Calendar.Years[Instance.Year - 1]));
            Trends = new _Trends(this);
            Instance.Game.refreshActive = true;
            Instance.Game.Initialize();
        }

        internal void Load()
        {
            // Rebuilds the unsaved World link and callback map; the saved Elements keep their
            // cooldowns.
            Trends.Initialize(this);
            foreach (_Country country in Countries) country.Load();
        }

        internal void End()
        {
            // A week is already running, so further presses do nothing.
            if (Instance.RTurn != null) return;
            if (UIDebug.Record) Log.Start();
            // A finished game without continue goes to the end screen instead of a new turn.
            if (Instance.Data.complete && !Instance.Data.completeContinue)
            {
                UI.Navigation.Move(Lib.UI.Game, UI.Direction.FORWARD, Lib.UI.End, () => { Lib.UI.MenuCanvas.gameObject.SetActive(true); });
                return;
            }
            // A pending selection takes the press and is confirmed only if its requirements hold.
            if (Instance.Game.Calendar.SelectedConfirm != null)
            {
                if (Instance.Game.Calendar.SelectedRequirements()) Instance.Game.Calendar.SelectedConfirm();
                return;
            }
            // An unread element for this week is opened instead of ending the turn.
            if (Instance.Country.Calendar.Week.Element != null)
            {
                if (!Instance.Country.Calendar.Week.Element.Checked)
                {
                    Instance.Game.Calendar.Open(Instance.Country.Calendar.Week);
                    return;
                }
                else Instance.Country.Calendar.Week.Element.Checked = true;
            }
            // Refresh stays off through the whole week; WeekRoutine turns it back on.
            Instance.Game.refreshActive = false;
            if (Instance.Game.Calendar.currentWindow != null) Instance.Game.Calendar.currentWindow.Close();

            switch (Instance.Data.Mode)
            {
                case Instance._Mode.Standard:
                case Instance._Mode.Advanced:
                case Instance._Mode.Random:
                    // In release builds the rating countdown drops once per turn, and reaching
                    // zero shows the rating screen and saves settings. The turn proceeds either
                    // way.
                    if (Main.Status == Main._Status.Release && Settings.Data.Rate > 0)
                    {
                        Settings.Data.Rate--;
                        if (Settings.Data.Rate == 0)
                        {
                            UI.Navigation.Move(Lib.UI.Game, UI.Direction.FORWARD, Lib.UI.Rate, () => { Lib.UI.MenuCanvas.gameObject.SetActive(true); });
                            Settings.Save();
                        }
                    }
                    break;
            }

            Instance.Data.Turn++;
            // RTurn holds the running week so later End calls return early until it is cleared.
            Main.Mono.StartCoroutine(Instance.RTurn = WeekRoutine());
        }

        IEnumerator WeekRoutine()
        {
            Instance.Game.TurnImage.color = UI.DisabledColor;
            Audio.Play(Lib.Audio.Turn);
            yield return null;
            // The calendar animation runs alongside; RCalendar is awaited near the end.
            Main.Mono.StartCoroutine(Instance.RCalendar = Instance.Game.Calendar.Simple.NextWeek());
            Trends.EndWeek();
            // Countries finish their weeks one after another.
            foreach (_Country country in Countries) yield return country.EndWeek();
            // Week 1 means a year has just rolled over, so yearly scoring runs.
            if (Instance.Week == 1)
            {
                foreach (_Country country in Countries) yield return country.EndYear();
                _Analytics.Add("game_years");
                // Year n means n - 1 years are done, so Year 2 reports the first year.
                switch (Instance.Year)
                {
                    case 2: _Analytics.Add("game_year1"); break;
                    case 4: _Analytics.Add("game_year3"); break;
                    case 6: _Analytics.Add("game_year5"); break;
                    case 11: _Analytics.Add("game_year10"); break;
                    case 21: _Analytics.Add("game_year20"); break;
                    case 31: _Analytics.Add("game_year30"); break;
                    case 51: _Analytics.Add("game_year50"); break;
                    case 71: _Analytics.Add("game_year70"); break;
                }
                // The new main ideology always differs from the previous one.
                MainIdeology.Add(Lib.Ideologies.Where(x => x.ID != MainIdeology.Last()).RandomOrDefault().ID);
                // The top grower gets a point here and again in the loop. Example: 7 countries
                // give half = 3, so ranks 0 to 2 gain a point and rank 0 gains 2.
                RankPopulationChange[0].Points++;
                int half = _Math.RoundDown(Countries.Count / 2f);
                for (int i = 0; i < half; i++) RankPopulationChange[i].Points++;
                // Every country tied with the best value for the contested parameter gains a
                // point.
                int parameterReference = RankParametersValue[0];
                for (int i = 0; i < Countries.Count; i++) if (RankParametersValue[i] == parameterReference) RankParameters[parameterID - 1][i].Points++;
                // Next year's parameter is drawn only after this year's scoring.
                parameterID = Instance.Country.ParametersActive.RandomOrDefault().ID;
                Instance.Country.AddYearbook();
                foreach (_Country country in Instance.Country.Competitors) country.AddYearbookAI();
                // Closes the finished yearbook and opens the new year's.
                Yearbooks.Last().Release();
                Yearbooks.Add(new _Yearbook(Instance.Country.Calendar.Years[Instance.Year - 1]));
                switch (Instance.Data.Mode)
                {
                    case Instance._Mode.Standard:
                    case Instance._Mode.Advanced: Statistics.Data.Difficulties.Add(Instance.Data.Difficulty.Value); break;
                }
            }
            // From here defeat checks call Complete but the routine carries on to save and
            // restore.
            if (Instance.Turn == 2 && Instance.Data.Mode != Instance._Mode.Tutorial) _Mission.Add(1, true);
            // Defeat 1 when party money plus balance is negative; defeat 2 when the budget is -300
            // or lower.
            if (Instance.Party.Money + Instance.Party.MoneyBalance < 0) Instance.Data.Complete(Instance._CompleteType.Defeat, 1);
            if (Instance.Country.Budget <= -300) Instance.Data.Complete(Instance._CompleteType.Defeat, 2);

            // Statistics are updated inside _Thread.Run with Statistics.Save as its second
            // delegate.
            _Thread.Run(() =>
            {
                Statistics.Data.Turns++;
                if (Instance.Turn % 20 == 0) Statistics.Data.FavouriteCountry.Add(Instance.Data.CountryID, 1);
                if (Instance.Turn > Statistics.Data.MaxTurns) Statistics.Data.MaxTurns = Instance.Turn;
                if (Instance.Country.Points > Statistics.Data.MaxPoints) Statistics.Data.MaxPoints = Instance.Country.Points;
                if (Instance.Country.Population > Statistics.Data.MaxPopulation) Statistics.Data.MaxPopulation = Instance.Country.Population;
                if (Instance.Country.Happiness > Statistics.Data.MaxHappiness) Statistics.Data.MaxHappiness = Instance.Country.Happiness;
                if (Instance.Country.Budget > Statistics.Data.MaxBudget) Statistics.Data.MaxBudget = Instance.Country.Budget;
                if (Instance.Party.Voters > Statistics.Data.MaxVoters) Statistics.Data.MaxVoters = Instance.Party.Voters;
            }, () => Statistics.Save());
            // A fresh System.Random is set each week.
            _Random.Value = new System.Random();
            if (UIDebug.Record)
            {
                Engine.BenchmarkTurn = Log.Stop();
                Engine.Benchmark.Insert(0, Engine.BenchmarkTurn.Milliseconds);
                // Keeps the 45 newest turn timings, newest first.
                if (Engine.Benchmark.Count > 45) Engine.Benchmark.RemoveAt(Engine.Benchmark.Count - 1);
            }
            Instance.Save(Instance._Type.Auto);
            while (Instance.RCalendar != null) yield return null;
            Instance.Game.refreshActive = true;
            Instance.Game.Refresh();
            Instance.Country.Parliament.RefreshPanel();
            Instance.Game.TurnImage.color = Color.white;
            // Clearing RTurn lets the next End call start a week.
            Instance.RTurn = null;
            yield break;
        }

        [System.Runtime.Serialization.OnDeserializing]
        void SetCountryRegionDefault(System.Runtime.Serialization.StreamingContext sc) { }
        #endregion

        [Serializable]
        public class _Trends
        {
            [NonSerialized] internal _World World;
            [NonSerialized] internal Dictionary<int, _TrendFunc> List;

            internal Dictionary<int, _Trend> Elements;

            public _Trends(_World w)
            {
                Initialize(w);
                Elements = new Dictionary<int, _Trend>();
                // One _Trend per registered callback, sharing its key.
                foreach (KeyValuePair<int,_TrendFunc> element in List) Elements.Add(element.Key, new _Trend(element.Key));
                // The hints trend starts with a cooldown from _Random.Range(30, 80) weeks.
                Elements[1].Cooldown = _Random.Range(30, 80);
            }

            internal void Initialize(_World w)
            {
                World = w;
                // Only the hints callback is registered, under key 1.
                List = new Dictionary<int, _TrendFunc> { { 1, set_hints } };
            }

            internal void EndWeek()
            {
                foreach (KeyValuePair<int, _Trend> element in Elements)
                {
                    // Set runs every week a trend's cooldown sits at zero.
                    if (element.Value.EndWeek()) Set(element.Key);
                }
            }

            internal void Set(int id)
            {
                // Benchmark mode skips all trend effects.
                if (Instance.Data.Mode == Instance._Mode.Benchmark) return;
                List[id](Elements[id]);
            }

            void set_hints(_Trend trend)
            {
                // Fires with 10% chance. If it misses or no unseen hint is left, Cooldown stays 0
                // and it tries again next week.
                if (_Random.Probability(0.1f))
                {
                    // Only hints whose IDs are not in Settings.Data.Hints.
                    List<_HintData> hints = Lib.Hints.Where(x => !Settings.Data.Hints.Any(y => y == x.ID)).ToList();
                    if (hints.Count > 0)
                    {
                        _Hint.Add(hints.Random().ID);
                        // Usually (80%) the next hint waits 50 to 150 weeks, otherwise 30 to 60.
                        if (_Random.Probability(0.8f)) trend.Cooldown = _Random.Range(50, 150);
                        else trend.Cooldown = _Random.Range(30, 60);
                    }
                }
            }
        }
    }
}
