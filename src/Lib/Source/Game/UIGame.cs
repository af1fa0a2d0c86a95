/*
 * Drives the main in-game screen. Initialize resets the country, party, world and calendar panels,
 * then Refresh redraws the header values from Instance's country, party and world state: time,
 * rank, budget, population, happiness, research, money and the turn button. The four panels are
 * toggled through Default, which closes stacked windows and the other panels and clears calendar
 * selections before one panel opens. The shared refreshActive flag silences the country, party and
 * money updates. A static Keys table maps two-digit codes to actions that change game state
 * directly or log values, and Pause hands control to the pause window.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Politics
{
    public class UIGame : UIWindow 
    {
        public Text Rank, Time;
        public Image TurnImage;
        public Image PartyIcon;
        public Text Members;

        public Image BudgetImage;
        public Text BudgetValue;
        public Image BudgetArrow;
        public Text BudgetBalance;

        public Text PopulationValue;

        public Image HappinessImage;
        public Text HappinessValue;

        public Text ResearchValue;
        public GameObject ResearchObject;
        public Image ResearchIcon;
        public Image ResearchArrow;
        public Text ResearchBalance;

        public Text Money;
        public Text MoneyBalance;
        public Image MoneyArrow;

        public GameObject BlackObject;
        public Text Black;
        public Text BlackBalance;
        public Image BlackArrow;

        public Text Percentage;

        /// <summary>
        /// Up and Down are the arrow sprites the refresh methods show beside positive and negative
        /// balances.
        /// </summary>
        public Sprite Up, Down, Constant;
        public RectTransform PlenaryDirectory, GovernmentDirectory;
        public UIAlerts Alerts;
        public UIWorld World;
        public UIParty Party;
        public UICountry Country;
        public UICalendar Calendar;
        public RectTransform TurnTransform;
        public RectTransform WindowsDirectory;
        public Transform InstantiateDown;
        public Transform InstantiateMiddle;
        public RectTransform[] VerticalScale;
        public RectTransform[] MainScale;
        public RectTransform[] ShiftScale;
        public Image Background;
        public Image WallRight;
        public Image WallLeft;
        public Image Top;
        public Image Symbol;
        public Image Bottom;
        public UIChair Seat;
        public UIPanel Panel;
        public HorizontalLayoutGroup CountryValues;

        /// <summary>
        /// Next tutorial index opened by key "58". It is post-incremented, so the first use opens
        /// 47 and the next opens 48; being static, it keeps counting across games for the life of
        /// the process.
        /// </summary>
        private static int tutorialCount = 47;

        /// <summary>
        /// Maps the code strings "11" to "63" to actions run against the current game; most act on
        /// Instance, pick targets with _RandomExtension, or write results through Log. Entries that
        /// index with [0], such as "25", which removes the citizen with the lowest ideologyID, need
        /// at least one element in that collection.
        /// </summary>
        internal static Dictionary<string, Action> Keys = new Dictionary<string, Action>
        {
            { "11", () => Instance.Party.AddVoters(50f) },
            { "12", () => Instance.Country.Trends.Set(10) },
            { "13", () => Log.A(_Math.Linear(70f, 5f, 100f, 0.25f, 1f, true)) },
            { "14", () =>
                {
                    // Queues messages 0 through 6, each with an int array as its second argument;
                    // the array is empty for some messages, and for message 2 it holds 5 and the
                    // player's party ID.
                    _Message.Add(0, new int[0]);
                    _Message.Add(1, new int[] { 5 });
                    _Message.Add(2, new int[] { 5, Instance.Party.ID });
                    _Message.Add(3, new int[] { 1 });
                    _Message.Add(4, new int[] { 1 });
                    _Message.Add(5, new int[0]);
                    _Message.Add(6, new int[0]);
                }
            },
            { "15", () =>
                {
                    // Picks a random available event and passes it together with a random index
                    // into its Elements.
                    _EventData eventData = _RandomExtension.Random(Instance.Country.AvailableEvents);
                    _Event.Add(eventData, _RandomExtension.RandomIndex(eventData.Elements));
                }
            },
            { "16", () => _Hint.Add(_RandomExtension.Random(Lib.Hints).ID) },
            { "17", () => Instance.Country.StartAnimation() },
            { "18", () => Instance.World.Yearbooks.Add(new _Yearbook(Instance.Country.Calendar.Years[0])) },
            { "19", () => Instance.Party.Leader.Die(_Person._DeathType.Natural) },
            { "20", () => Instance.Data.Complete(Instance._CompleteType.Defeat, 4) },
            { "21", () => _RandomExtension.RandomOrDefault(Instance.Party.Competitors).Remove() },
            { "22", () =>
                {
                    // Adds every currently available research in one step, each wrapped in a new
                    // _Research with AddMode.Game.
                    foreach (_ResearchData research in Instance.Country.ResearchesAvailable)
                        _Research.Add(new _Research(research), _Research.AddMode.Game);
                }
            },
            { "23", () => _Research.Add(new _Research(Lib.Researches[23]), _Research.AddMode.Game) },
            { "24", () => { } },
            { "25", () => Instance.Country.Citizens.Remove(Instance.Country.Citizens.OrderBy(x => x.ideologyID).ToList()[0]) },
            { "26", () => Instance.Party.AddBlack(500) },
            { "27", () => Instance.Country.RelationsParties.Set(Instance.Party, Instance.Party.Competitors[0], 3) },
            { "28", () => Instance.Party.AddVotersQueue(1f, new float[] { 2f, 5f, 8f }) },
            { "29", () =>
                {
                    // Builds a list of the persons whose Busy equals 2. Each name gets a trailing
                    // ", ", so two matches log "A, B, " and no match logs an empty string.
                    string names = string.Empty;
                    foreach (_Person person in Instance.Country.Persons.FindAll(x => x.Busy == 2))
                        names = names + person.Name + ", ";
                    Log.A(names);
                }
            },
            { "30", () =>
                {
                    // Logs each calendar year's Date in list order.
                    foreach (_Year year in Instance.Country.Calendar.Years)
                        Log.A(year.Date);
                }
            },
            { "31", () => Instance.Party.Leader.Move(_RandomExtension.Random(Instance.Party.Competitors)) },
            { "32", () =>
                {
                    // Schedules two referendums two turns ahead, one to write a random writable
                    // law and one to remove a random removable law. Each law's lawmaker, who is
                    // also passed to the referendum, is a random person from the organization
                    // whose ID is 2.
                    _Law law = new _Law(_RandomExtension.Random(Instance.Country.AvailableLawsWrite).Data);
                    law.Lawmaker = _RandomExtension.Random(Instance.World.Organizations.Find(x => x.ID == 2).Persons);
                    _Referendum referendum = new _Referendum(_Law._Mode.Write, law, law.Lawmaker);
                    Instance.Country.Calendar.Add(referendum, Instance.Turn + 2, _Calendar.Mode.Shift);
                    // Reassigning law does not affect the first referendum, which already holds a
                    // reference to its own _Law object.
                    law = new _Law(_RandomExtension.Random(Instance.Country.AvailableLawsRemove).Data);
                    law.Lawmaker = _RandomExtension.Random(Instance.World.Organizations.Find(x => x.ID == 2).Persons);
                    referendum = new _Referendum(_Law._Mode.Remove, law, law.Lawmaker);
                    Instance.Country.Calendar.Add(referendum, Instance.Turn + 2, _Calendar.Mode.Shift);
                }
            },
            { "33", () => _Message.Add(10, new int[] { Instance.Party.Leader.ID }) },
            { "34", () => Log.A(Instance.Country.AvailableAmendments(new _Law(Lib.Laws[77])).Count) },
            { "35", () => Lib.UI.Debug.SwitchAuto(UIDebug._AutoType.Logic) },
            { "36", () =>
                {
                    // Orders by length, longest first, then by descending default string
                    // comparison within each length; under a typical culture the log reads "sample
                    // 22% 10% th 5% 2% 1% ".
                    string[] values = new string[] { "10%", "2%", "5%", "sample", "1%", "22%", "th" };
                    string sorted = string.Empty;
                    foreach (string value in values.OrderByDescending(x => x.Length).ThenByDescending(x => x))
                        sorted = sorted + value + " ";
                    Log.A(sorted);
                }
            },
            { "37", () => Log.A(Instance.Country.ParametersActive.Count) },
            { "38", () => Instance.Country.Parliament.Government.President.Die(_Person._DeathType.Natural) },
            { "39", () =>
                {
                    // Adds a new _Law for every entry in Lib.Laws directly to the Laws collection,
                    // unlike key "60", which goes through Country.AddLaw.
                    foreach (_LawData data in Lib.Laws.Values)
                        Instance.Country.Laws.Add(new _Law(data));
                }
            },
            { "40", () => _Event.Add(Lib.Events.First(x => x.ID == 2), _Random.Range(0, 5)) },
            { "41", () => _RandomExtension.RandomOrDefault(Instance.Party.Ideologies).Number-- },
            { "42", () => _RandomExtension.Random(Instance.Country.Parliament.Plenary.Lawmakers).Die(_Person._DeathType.Natural) },
            { "43", () => _Mission.Add(6, true) },
            { "44", () => Instance.Game.Alerts.RemoveAll() },
            { "45", () => Lib.UI.Debug.SwitchAuto(UIDebug._AutoType.Random) },
            { "46", () => Instance.Country.Trends.Set(8) },
            { "47", () =>
                {
                    // Moves a random plenary lawmaker to one of the competitors of that lawmaker's
                    // own party.
                    _Person lawmaker = _RandomExtension.Random(Instance.Country.Parliament.Plenary.Lawmakers);
                    lawmaker.Move(_RandomExtension.Random(lawmaker.Party.Competitors));
                }
            },
            { "48", () => Instance.Country.Calendar.Add(new _Fundraise(), _Random.Range(26, _Year.WeekNumber), _Calendar.Mode.Shift) },
            { "49", () => _RandomExtension.Random(_RandomExtension.Random(Instance.Party.Competitors).Members).Die(_Person._DeathType.Natural) },
            { "50", () => UI.Navigation.Move(Lib.UI.Game, UI.Direction.FORWARD, Lib.UI.Rate) },
            { "51", () =>
                {
                    // Each line picks its own random person, so the experience, popularity and
                    // loyalty losses may land on three different people.
                    _RandomExtension.Random(Instance.Country.Persons).Experience.RemovePoints(_Random.Range(1, 10));
                    _RandomExtension.Random(Instance.Country.Persons).Popularity.RemovePoints(_Random.Range(1, 10));
                    _RandomExtension.Random(Instance.Country.Persons).Loyalty.RemovePoints(_Random.Range(1, 10));
                }
            },
            { "52", () =>
                {
                    // Same as key "51" but adds points instead, again to three independently
                    // chosen persons.
                    _RandomExtension.Random(Instance.Country.Persons).Experience.AddPoints(_Random.Range(1, 10));
                    _RandomExtension.Random(Instance.Country.Persons).Popularity.AddPoints(_Random.Range(1, 10));
                    _RandomExtension.Random(Instance.Country.Persons).Loyalty.AddPoints(_Random.Range(1, 10));
                }
            },
            { "53", () =>
                {
                    // Adds 100 random citizens in one press.
                    for (int i = 0; i < 100; i++)
                        Instance.Country.AddCitizenRandom();
                }
            },
            { "54", () =>
                {
                    // Logs the country's Demands, then one line per ideology naming the parameters
                    // it demands.
                    Log.A(Instance.Country.Demands);
                    string line = string.Empty;
                    foreach (_Ideology ideology in Instance.Country.Ideologies)
                    {
                        // line is reassigned rather than appended, so each ideology starts fresh.
                        // Demand names are joined with no separator, so demands named A and B give
                        // "X -> AB".
                        line = ideology.Data.Name + " -> ";
                        foreach (int demand in ideology.Demands)
                            line += Instance.Country.Parameters.First(x => x.ID == demand).Data.Name;
                        Log.B(line);
                    }
                }
            },
            { "55", () => Instance.Country.Calendar.Week.Element = new _Poll(Lib.Polls.First(x => x.ID == 4)) },
            { "56", () =>
                {
                    // Draws two countries through the Random overload that takes a count and logs
                    // their names.
                    _CountryData[] countries = _RandomExtension.Random(Lib.Countries.Values.ToArray(), 2);
                    foreach (_CountryData country in countries)
                        Log.A(country.Name);
                }
            },
            { "57", () => UI.Navigation.Move(Lib.UI.Game, UI.Direction.FORWARD, Lib.UI.Genuine) },
            { "58", () => _Tutorial.Open(tutorialCount++, _Tutorial._Type.Information, _Tutorial._Option.Normal) },
            { "59", () => Instance.Country.Calendar.GetWeek(53) },
            { "60", () => Instance.Country.AddLaw(new _Law(Lib.Laws[84])) },
            { "61", () =>
                {
                    // Adds the DeepClone result rather than the entry stored in
                    // Parties.Data.Parties, and gives it 5 voters only after it has joined the
                    // country.
                    _Party party = ExtensionMethods.DeepClone(_RandomExtension.Random(Parties.Data.Parties));
                    Instance.Country.AddParty(party);
                    party.AddVoters(5f);
                }
            },
            { "62", () =>
                {
                    // The array has one element, so the random pick always logs the party leader's
                    // name.
                    _Person[] persons = new _Person[] { Instance.Party.Leader };
                    Log.A(_RandomExtension.Random(persons).Name);
                }
            },
            { "63", () => Settings.Data.Rate = 1 },
        };

        /// <summary>
        /// When false, RefreshCountry, RefreshParty and RefreshMoney return at once; RefreshTime,
        /// RefreshWindows and RefreshTurn ignore it.
        /// </summary>
        internal bool refreshActive = true;

		/// <summary>
		/// Resets all four panels before initializing alerts and the calendar, so the calendar is
		/// initialized from a reset state. It then sets the turn button tint to white, moves the
		/// simple calendar back to the origin, takes the party icon from the player's party colors
		/// and redraws everything through Refresh.
		/// </summary>
		internal void Initialize()
        {
            Country.Reset();
            Party.Reset();
            World.Reset();
            Calendar.Reset();
            Alerts.Initialize();
            Calendar.Initialize();
            TurnImage.color = Color.white;
            Calendar.Simple.Directory.anchoredPosition = new Vector2(0f, 0f);
            PartyIcon.sprite = Instance.Party.ColorData.Party;
            Refresh();
        }
        /// <summary>
        /// Toggles the calendar: a press while it is open closes it; otherwise Default clears the
        /// other panels first and the calendar opens on the current year.
        /// </summary>
        public void OpenCalendar()
        {
            if (Calendar.isOpen) Calendar.Close();
            else
            { 
                Default();
	            Calendar.SelectedYear = Instance.Country.Calendar.Year;
                Calendar.Open(this);
            }
        }
        /// <summary>
        /// OpenCountry, OpenParty and OpenWorld follow the same toggle as OpenCalendar, with
        /// Default run before each opening.
        /// </summary>
        public void OpenCountry()
        {
            if (Country.isOpen) Country.Close();
            else { Default(); Country.Open(this); }
        }
        public void OpenParty()
        {
            if (Party.isOpen) Party.Close();
            else { Default(); Party.Open(this); }
        }
        public void OpenWorld()
        {
            if (World.isOpen) World.Close();
            else { Default(); World.Open(this); }
        }
        /// <summary>
        /// Returns the screen to its base state: resets the parliament view, closes stacked windows
        /// and open panels, clears the calendar selection and reopens the simple calendar view.
        /// </summary>
        internal void Default()
        {
            Instance.Country.Parliament.Reset();
            // Closes from the last index down. A window that removes itself from the list on
            // Close, as UIHint and UIList do with Lib.UI.Game.Windows, then cannot shift entries
            // that have not been visited yet.
            for (int k = Windows.Count - 1; k >= 0; k--) 
                Windows[k].Close();
            // While UI.Drag is set, the four panels stay open and only the stacked windows are
            // closed.
            if (!UI.Drag) 
            {
                if (Country.isOpen) Country.Close();
                if (Party.isOpen) Party.Close();
                if (World.isOpen) World.Close();
                if (Calendar.isOpen) Calendar.Close();
            }
            // Clearing SelectedConfirm matters to RefreshTurn, which otherwise keeps showing the
            // active or locked turn icon.
            Calendar.SelectedWeek = null;
            Calendar.SelectedConfirm = null;
            Calendar.SelectedRequirements = null;
            // Child windows of the simple calendar are closed and the view is opened again, so
            // Default leaves that view open.
            Calendar.Simple.CloseWindows();
            Calendar.Simple.Open(this);
        }
        /// <summary>
        /// Ending the turn is handed entirely to Instance.World.End; this screen does no
        /// bookkeeping of its own here.
        /// </summary>
        public void Turn()
        {
            Instance.World.End();
        }
        /// <summary>
        /// Coroutine that pulses TurnTransform. Both size axes grow by 15 units per second until
        /// the width passes its start value plus 5, then shrink until the width is back at or under
        /// the start. At 60 frames per second each frame adds 0.25, so each phase takes about 20
        /// frames, roughly a third of a second.
        /// </summary>
        System.Collections.IEnumerator TurnAnimation()
        {
            float width = this.TurnTransform.sizeDelta.x;
            float speed = 15f;
            float goal = 5f;

            while (TurnTransform.sizeDelta.x < width + goal) { TurnTransform.sizeDelta = new Vector2(TurnTransform.sizeDelta.x + UnityEngine.Time.deltaTime * speed, TurnTransform.sizeDelta.y + UnityEngine.Time.deltaTime * speed); yield return null; }
            while (TurnTransform.sizeDelta.x > width) { TurnTransform.sizeDelta = new Vector2(TurnTransform.sizeDelta.x - UnityEngine.Time.deltaTime * speed, TurnTransform.sizeDelta.y - UnityEngine.Time.deltaTime * speed); yield return null; }

            yield break;
        }
        /// <summary>
        /// Shows the menu canvas, then navigates from this screen and the tutorial to the pause
        /// window. On desktop two callbacks are also passed: one stops the game canvas from taking
        /// raycasts, and the other shows the pause background and sets the game screen active. In
        /// any other mode only the menu canvas is activated.
        /// </summary>
        public void Pause()
        {
            Lib.UI.MenuCanvas.gameObject.SetActive(true);

            switch (UI.Mode)
            {
                case _Mode.Mobile:
                    UI.Navigation.Move(new UIWindow[2] { this, Lib.UI.Tutorial }, UI.Direction.FORWARD, new UIWindow[1] { Lib.UI.Pause });
                    break;
                case _Mode.Desktop:
                    UI.Navigation.Move(new UIWindow[2] { this, Lib.UI.Tutorial }, UI.Direction.FORWARD, new UIWindow[1] { Lib.UI.Pause }, () => { Lib.UI.GameCanvas.blocksRaycasts = false; }, () => { Lib.UI.Pause.Background.SetActive(true); Lib.UI.Game.gameObject.SetActive(true); });
                    break;
            }
	    }
        /// <summary>
        /// Runs every header refresh in order; RefreshParty also covers money. The country, party
        /// and money steps are skipped while refreshActive is false.
        /// </summary>
        internal void Refresh()
        {
            RefreshTime();
            RefreshCountry();
            RefreshParty();
            RefreshWindows();
            RefreshTurn();
	    }
        /// <summary>
        /// Shows the member count and the voter share with two decimals, so 12.345 reads "12.35",
        /// then refreshes money.
        /// </summary>
        internal void RefreshParty()
        {
            if (!refreshActive) return;
            Members.text = Instance.Party.Members.Count.ToString();
            Percentage.text = Instance.Party.Voters.ToString("F2");

            RefreshMoney();
        }
        internal void RefreshMoney()
        {
            if (!refreshActive) return;
            // In sandbox games both money values read "-" and every balance and arrow is hidden.
            if (Instance.Data.sandbox) 
            {
                Money.text = "-";
                MoneyBalance.gameObject.SetActive(false);
                MoneyArrow.gameObject.SetActive(false);
                Black.text = "-";
                BlackBalance.gameObject.SetActive(false);
                BlackArrow.gameObject.SetActive(false);
            }
            else 
            {
                Money.text = Instance.Party.Money.ToString();

                // A zero balance hides the indicator. A positive balance shows white lerped
                // halfway to green, (0.5, 1, 0.5), with the Up arrow. A negative balance shows its
                // absolute value, so -20 reads "20", in white moved 60% toward red, (1, 0.4, 0.4),
                // with the Down arrow.
                if (Instance.Party.MoneyBalance == 0)
                {
                    MoneyBalance.gameObject.SetActive(false);
                    MoneyArrow.gameObject.SetActive(false);
                }
                else if (Instance.Party.MoneyBalance > 0) 
                {
                    MoneyBalance.gameObject.SetActive(true);
                    MoneyBalance.text = Instance.Party.MoneyBalance.ToString();
                    MoneyBalance.color = Color.Lerp(Color.white, Color.green, 0.5f);
                    MoneyArrow.gameObject.SetActive(true);
                    MoneyArrow.sprite = Up;
                }
                else 
                {
                    MoneyBalance.gameObject.SetActive(true);
                    MoneyBalance.text = Mathf.Abs(Instance.Party.MoneyBalance).ToString();
                    MoneyBalance.color = Color.Lerp(Color.white, Color.red, 0.6f);
                    MoneyArrow.gameObject.SetActive(true);
                    MoneyArrow.sprite = Down;
                }

                // Black reads "-" when zero or negative. Its balance appears only when positive,
                // in the same green tint, and BlackArrow's sprite is left unchanged here.
                Black.text = Instance.Party.Black > 0 ? Instance.Party.Black.ToString() : "-";
                
                if (Instance.Party.BlackBalance > 0) 
                {
                    BlackBalance.gameObject.SetActive(true);
                    BlackArrow.gameObject.SetActive(true);
                    BlackBalance.text = Instance.Party.BlackBalance.ToString();
                    BlackBalance.color = Color.Lerp(Color.white, Color.green, 0.5f);
                }
                else 
                {
                    BlackBalance.gameObject.SetActive(false);
                    BlackArrow.gameObject.SetActive(false);
                }
            }
        }
        internal void RefreshCountry()
        {
            if (!refreshActive) return;
            // The budget icon is set even in sandbox games; sandbox hides only the budget number
            // and its balance.
            BudgetImage.sprite = _Icon.Budget(Instance.Country.Budget);
            if (Instance.Data.sandbox) 
            {
                BudgetValue.text = "-";
                BudgetBalance.gameObject.SetActive(false);
                BudgetArrow.gameObject.SetActive(false);
            }
            else 
            {
                BudgetValue.text = Instance.Country.Budget.ToString();
                BudgetValue.color = Instance.Country.Data.Parliament.CountryValuesColor;

                // The budget balance follows the money pattern, but its positive and negative
                // colors come from the country's parliament data.
                if (Instance.Country.BudgetBalance == 0)
                {
                    BudgetBalance.gameObject.SetActive(false);
                    BudgetArrow.gameObject.SetActive(false);
                }
                else if (Instance.Country.BudgetBalance > 0) 
                {
                    BudgetBalance.gameObject.SetActive(true);
                    BudgetBalance.text = Instance.Country.BudgetBalance.ToString();
                    BudgetBalance.color = Instance.Country.Data.Parliament.CountryPositive;
                    BudgetArrow.gameObject.SetActive(true);
                    BudgetArrow.sprite = Up;
                }
                else 
                {
                    BudgetBalance.gameObject.SetActive(true);
                    BudgetBalance.text = Mathf.Abs(Instance.Country.BudgetBalance).ToString();
                    BudgetBalance.color = Instance.Country.Data.Parliament.CountryNegative;
                    BudgetArrow.gameObject.SetActive(true);
                    BudgetArrow.sprite = Down;
                }
            }

            PopulationValue.text = Instance.Country.Population.ToString();
            PopulationValue.color = Instance.Country.Data.Parliament.CountryValuesColor;

            // Happiness shows its absolute value, so -3 reads "3", leaving the sign to the icon
            // chosen by _Icon.Happiness; zero reads "-".
            if (Instance.Country.Happiness != 0) HappinessValue.text = System.Math.Abs(Instance.Country.Happiness).ToString();
            else HappinessValue.text = "-";
            HappinessValue.color = Instance.Country.Data.Parliament.CountryValuesColor; 
            HappinessImage.sprite = _Icon.Happiness(Instance.Country.Happiness);
            
            // The research block is shown only while a research is current, as progress over time,
            // for example "3/10". An ID above 0 picks the Research icon; otherwise TrendResearch
            // is used.
            if (Instance.Country.ResearchCurrent != null)
            {
                ResearchObject.SetActive(true);
                ResearchValue.text = Instance.Country.ResearchCurrent.Progress + "/" + Instance.Country.ResearchCurrent.Time;
                ResearchValue.color = Instance.Country.Data.Parliament.CountryValuesColor;
	            ResearchIcon.sprite = Instance.Country.ResearchCurrent.ID > 0 ? UI.Sprite(Atlas._Icon.Icons, (int)_Icon.Media.Research) : UI.Sprite(Atlas._Icon.Icons, (int)_Icon.Media.TrendResearch);

	            // Only a positive research balance is shown; ResearchArrow is toggled, but its
	            // sprite is not set here.
	            if (Instance.Country.ResearchBalance > 0) 
		            {
			            ResearchBalance.gameObject.SetActive(true);
			            ResearchBalance.text = Instance.Country.ResearchBalance.ToString();
			            ResearchBalance.color = Color.Lerp(Color.white, Color.green, 0.5f);
			            ResearchArrow.gameObject.SetActive(true);
		            }
	            else 
		            {
			            ResearchBalance.gameObject.SetActive(false);
			            ResearchArrow.gameObject.SetActive(false);
		            }
            }
            else ResearchObject.SetActive(false);
        }
        internal void RefreshTime()
        {
            // Week ID and year date are shown on two lines.
            Time.text = Instance.Country.Calendar.Week.ID.ToString() + "\n" + Instance.Country.Calendar.Year.Date;
            // Rank appears only once this country has points, and stays blank while the top
            // country by points, then population, has 0. Otherwise it is this country's 1-based
            // position in RankPoints, so index 2 reads "3.".
            if (Instance.Country.Points > 0)
                Rank.text = Instance.World.Countries.OrderByDescending(x => x.Points).ThenByDescending(x => x.Population).FirstOrDefault().Points == 0 ? string.Empty : (Instance.World.RankPoints.FindIndex(x => x.ID == Instance.Country.ID) + 1) + ".";
            else Rank.text = string.Empty;
        }
        /// <summary>
        /// Refreshes the four panels first, then every stacked window in Instance.Game.Windows.
        /// </summary>
        internal void RefreshWindows()
        {
            Party.RefreshFocused();
            World.RefreshFocused();
            Country.RefreshFocused();
            Calendar.RefreshFocused();
            foreach(UIWindow window in Instance.Game.Windows) window.RefreshFocused();
        }
        /// <summary>
        /// Picks the turn button sprite by priority: a finished game that is not being continued
        /// shows victory or failure and returns; next, a pending calendar confirmation; last, the
        /// current week's element.
        /// </summary>
        internal void RefreshTurn()
        {
            if (Instance.Data.complete && !Instance.Data.completeContinue) 
            {
                // Any other completion type falls through to the checks below.
                if (Instance.Data.completeType == Instance._CompleteType.Victory) { TurnImage.sprite = UI.Sprite(Atlas._Icon.Victory, (int)_Icon.Menu.TurnVictory); return; }
		        else if (Instance.Data.completeType == Instance._CompleteType.Defeat || Instance.Data.completeType == Instance._CompleteType.Failure) { TurnImage.sprite = UI.Sprite(Atlas._Icon.Menu, (int)_Icon.Menu.TurnFailure); return; }
	        }

	        // SelectedRequirements is invoked without a null check, so it must be set whenever
	        // SelectedConfirm is. Otherwise the current week's element icon shows while that
	        // element is unchecked, and the empty turn sprite shows when there is none or it is
	        // checked.
	        if (Calendar.SelectedConfirm != null) TurnImage.sprite = Calendar.SelectedRequirements() ? UI.Sprite(Atlas._Icon.Turn, (int)_Icon.Menu.TurnActive) : UI.Sprite(Atlas._Icon.Turn, (int)_Icon.Menu.TurnLocked);
	        else TurnImage.sprite = Instance.Country.Calendar.Week.Element != null && !Instance.Country.Calendar.Week.Element.Checked ? Instance.Country.Calendar.Week.Element.Icon.Sprite : UI.Sprite(Atlas._Icon.Menu, (int)_Icon.Menu.TurnEmpty);
        }
    }
}
