/*
 * Edits the advanced new-game options stored in Settings.Data.Advanced. Each button or toggle
 * handler changes one field, keeps it in range, saves the settings and calls RefreshAlways.
 * RefreshAlways is the single path from the stored values to the screen: difficulty, voter
 * percentage, speed label, start year, nation, party, the three toggles and the first mission.
 * Nation, party and mission are chosen in the countries, parties and missions windows, which are
 * reached by forward moves. ButtonStart hands the whole Advanced block to the engine's NewGame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIAdvanced : UIWindow
    {
        public Text Description;
        public Text TimeDescription;
        public InputField TimeInput;
        public Text NationDescription;
        public Text NationName;
        public Image NationFlag;
        public Text PartyDescription;
        public Text PartyName;
        public Image PartyIcon;
        public Text VictoryDescription;
        public UIFormat VictoryValue;
        public Text DifficultyDescription;
        public Text DifficultyValue;
        public Text SpeedDescription;
        public Text SpeedValue;
        public Text PercentageDescription;
        public Text Percentage;
        public Text EventsDescription;
        public Toggle EventsToggle;
        public Text EventsName;
        public Text SandboxName;
        public Toggle SandboxToggle;
        public Text ResearchName;
        public Toggle ResearchToggle;
        public Text StartName;
        public Text BackName;

        internal override void RefreshAlways()
        {
            // The text comes from Difficulty.Value, while the step buttons below change
            // Difficulty.Main.
            DifficultyValue.text = Settings.Data.Advanced.Difficulty.Value.ToString();
            Percentage.text = Settings.Data.Advanced.startPercentageValue.ToString() + "%";

            // Speed 0, 1 and 2 map to the slow, normal and fast labels; AddSpeed and RemoveSpeed
            // keep the value within that range.
            switch (Settings.Data.Advanced.Speed)
            {
                case 0: SpeedValue.text = Language.System.Slow; break;
                case 1: SpeedValue.text = Language.System.Normal; break;
                case 2: SpeedValue.text = Language.System.Fast; break;
            }

            TimeInput.text = Settings.Data.Advanced.startYear.ToString();

            // CountryID indexes both the localized name table and the country library, so it must
            // be a key present in each.
            NationName.text = Language.Countries[Settings.Data.Advanced.CountryID];
            NationFlag.sprite = Lib.Countries[Settings.Data.Advanced.CountryID].Flag;

            // The selected party is looked up by ID in Parties.All; its full name and party sprite
            // fill the party row.
            _Party party = Parties.All.Find(x => x.ID == Settings.Data.Advanced.PartyID);
            PartyName.text = party.Fullname;
            PartyIcon.sprite = party.ColorData.Party;

            if (Settings.Data.Advanced.sandbox)
            {
                SandboxToggle.isOn = true;
            }
            else
            {
                SandboxToggle.isOn = false;
            }

            if (Settings.Data.Advanced.allResearches)
            {
                ResearchToggle.isOn = true;
            }
            else
            {
                ResearchToggle.isOn = false;
            }

            // The events toggle is inverted: it shows on when disableEvents is false.
            if (Settings.Data.Advanced.disableEvents)
            {
                EventsToggle.isOn = false;
            }
            else
            {
                EventsToggle.isOn = true;
            }

            // Only the first element of the first selected mission is shown as the victory
            // condition.
            VictoryValue.Set(Language.Missions[Settings.Data.Advanced.Missions[0]].Elements[0]);
            VictoryValue.SetFont();
        }

        internal override void RefreshLanguage()
        {
            Description.text = Language.System.Advanced;
            TimeDescription.text = Language.System.Time;
            NationDescription.text = Language.System.Nation;
            PartyDescription.text = Language.System.Party;
            VictoryDescription.text = Language.System.Victory;
            DifficultyDescription.text = Language.System.Difficulty;
            SpeedDescription.text = Language.System.Speed;
            EventsDescription.text = Language.System.Events;
            PercentageDescription.text = Language.System.Voters;
            ResearchName.text = Language.Description.AllResearches;
            SandboxName.Format(Language.System.Sandbox);

            StartName.text = Language.System.Start.ToUpper();
            BackName.text = Language.System.Back.ToUpper();

            if (loadedScript != Language.Current.Script.ID)
            {
                Description.font = Language.Bold;
                TimeDescription.font = Language.Bold;
                NationDescription.font = Language.Bold;
                PartyDescription.font = Language.Bold;
                DifficultyDescription.font = Language.Bold;
                SpeedDescription.font = Language.Bold;
                VictoryDescription.font = Language.Bold;
                PercentageDescription.font = Language.Bold;
                EventsName.font = Language.Bold;
                SandboxName.font = Language.Bold;
                NationName.font = Language.Bold;
                StartName.font = Language.Bold;
                BackName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }

        /// <summary>
        /// Steps Difficulty.Main up by one through an int cast, capped at 6: for example 5 becomes
        /// 6, and 6 stays 6.
        /// </summary>
        public void AddDifficulty()
        {
            int d = (int)Settings.Data.Advanced.Difficulty.Main;

            if (d < 6)
            {
                d++;
            }
            else
            {
                d = 6;
            }

            SetDifficulty(d);
        }

        /// <summary>
        /// Steps down by one with a floor of 0: 1 becomes 0, and 0 stays 0.
        /// </summary>
        public void RemoveDifficulty()
        {
            int d = (int)Settings.Data.Advanced.Difficulty.Main;

            if (d > 0)
            {
                d--;
            }
            else
            {
                d = 0;
            }

            SetDifficulty(d);
        }

        /// <summary>
        /// Casts the integer back to the _Difficulty._Main enum, then saves and redraws; this
        /// method checks no range, so callers pass 0 to 6.
        /// </summary>
        public void SetDifficulty(int a)
        {
            Settings.Data.Advanced.Difficulty.Main = (_Difficulty._Main)a;
            Settings.Save();
            RefreshAlways();
        }

        /// <summary>
        /// Speed stays within 0 to 2; at either end a press still saves and redraws but changes
        /// nothing.
        /// </summary>
        public void AddSpeed()
        {
            if (Settings.Data.Advanced.Speed < 2)
            {
                Settings.Data.Advanced.Speed++;
            }

            Settings.Save();
            RefreshAlways();
        }

        public void RemoveSpeed()
        {
            if (Settings.Data.Advanced.Speed > 0)
            {
                Settings.Data.Advanced.Speed--;
            }

            Settings.Save();
            RefreshAlways();
        }

        /// <summary>
        /// The starting voter percentage moves in steps of one between 0 and 20; at 20 a further
        /// press leaves it at 20, shown as "20%".
        /// </summary>
        public void AddVoters()
        {
            if (Settings.Data.Advanced.startPercentageValue < 20)
            {
                Settings.Data.Advanced.startPercentageValue++;
            }

            Settings.Save();
            RefreshAlways();
        }

        public void RemoveVoters()
        {
            if (Settings.Data.Advanced.startPercentageValue > 0)
            {
                Settings.Data.Advanced.startPercentageValue--;
            }

            Settings.Save();
            RefreshAlways();
        }

        /// <summary>
        /// Events, Research and Sandbox each receive the toggle that changed and copy its state
        /// into the matching setting, inverted in the case of events.
        /// </summary>
        public void Events(Toggle t)
        {
            if (t.isOn)
            {
                Settings.Data.Advanced.disableEvents = false;
            }
            else
            {
                Settings.Data.Advanced.disableEvents = true;
            }

            Settings.Save();
            RefreshAlways();
        }

        public void Research(Toggle t)
        {
            if (t.isOn)
            {
                Settings.Data.Advanced.allResearches = true;
            }
            else
            {
                Settings.Data.Advanced.allResearches = false;
            }

            Settings.Save();
            RefreshAlways();
        }

        public void Sandbox(Toggle t)
        {
            if (t.isOn)
            {
                Settings.Data.Advanced.sandbox = true;
            }
            else
            {
                Settings.Data.Advanced.sandbox = false;
            }

            Settings.Save();
            RefreshAlways();
        }

        /// <summary>
        /// Validates the typed start year. Text that does not parse reverts to the stored
        /// startYear, and numbers outside Instance.minYear to Instance.maxYear are clamped to the
        /// nearer bound.
        /// </summary>
        public void OnEditEnd()
        {
            int a;
            if (!System.Int32.TryParse(TimeInput.text, out a)) TimeInput.text = Settings.Data.Advanced.startYear.ToString();
            else if (a < Instance.minYear) TimeInput.text = Instance.minYear.ToString();
            else if (a > Instance.maxYear) TimeInput.text = Instance.maxYear.ToString();
            // After the checks above the field holds a valid integer, so Parse succeeds; editing
            // the year also resets the start week to 1.
            Settings.Data.Advanced.startYear = System.Int32.Parse(TimeInput.text);
            Settings.Data.Advanced.startWeek = 1;
            Settings.Save();
        }

        public void ButtonCountries()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Countries);
        }

        public void ButtonParties()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Parties);
        }

        public void ButtonMissions()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Missions);
        }

        public void ButtonStart()
        {
            // Moves to the game window. The first callback starts a new game from the advanced
            // settings, and the second hides the menu canvas.
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game, () => UI.Engine.NewGame(Settings.Data.Advanced), () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }

        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Newgame);
        }
    }
}
