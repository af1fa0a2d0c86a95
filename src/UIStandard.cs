/*
 * A setup window for a standard new game, keeping its choices in Settings.Data.Standard.
 * RefreshAlways loads the stored difficulty, start year, country and party into the controls. The
 * year has two controls, a slider and a text field: RefreshSlider copies slider to text and stores
 * the year, OnValueChanged moves the slider while the user types a valid year, and OnEditEnd
 * corrects the text when editing ends. Each change is saved at once, and ButtonStart starts a game
 * from these settings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIStandard : UIWindow
    {
        public Text Description;
        public Text TimeDescription;
        public InputField TimeInput;
        public Slider TimeSlider;
        public Text NationDescription;
        public Text NationName;
        public Image NationFlag;
        public Text PartyDescription;
        public Text PartyName;
        public Image PartyIcon;
        public Text DifficultyDescription;
        public Text StartName;
        public Text BackName;
        public Image[] DifficultyImages;
        public Text[] DifficultyValues;

        internal override void RefreshStart()
        {
        }

        internal override void RefreshAlways()
        {
            // SetDifficulty is used here to highlight the stored difficulty; it also saves again.
            SetDifficulty((int)Settings.Data.Standard.Difficulty.Main);
            TimeSlider.value = Settings.Data.Standard.startYear;
            TimeSlider.minValue = Instance.minYear;
            TimeSlider.maxValue = Instance.maxYear;

            NationName.text = Language.Countries[Settings.Data.Standard.CountryID];
            NationFlag.sprite = Lib.Countries[Settings.Data.Standard.CountryID].Flag;

            // The party is found by its stored ID in Parties.All.
            _Party party = Parties.All.Find(x => x.ID == Settings.Data.Standard.PartyID);
            PartyName.text = party.Fullname;
            PartyIcon.sprite = party.ColorData.Party;
        }

        internal override void RefreshLanguage()
        {
            Description.text = Language.System.Standard;
            TimeDescription.text = Language.System.Time;
            NationDescription.text = Language.System.Nation;
            PartyDescription.text = Language.System.Party;
            DifficultyDescription.text = Language.System.Difficulty;
            NationName.font = Language.Bold;
            PartyName.font = Language.Bold;
            StartName.text = Language.System.Start.ToUpper();
            BackName.text = Language.System.Back.ToUpper();
            if (loadedScript != Language.Current.Script.ID)
            {
                Description.font = Language.Bold;
                TimeDescription.font = Language.Bold;
                NationDescription.font = Language.Bold;
                PartyDescription.font = Language.Bold;
                DifficultyDescription.font = Language.Bold;
                StartName.font = Language.Bold;
                BackName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }

        /// <summary>
        /// Resets every image to white and hides every value, then highlights only index a in green
        /// and stores it as the difficulty. a must be a valid index into both arrays.
        /// </summary>
        public void SetDifficulty(int a)
        {
            for (int i = 0; i < DifficultyImages.Length; i++)
            {
                DifficultyImages[i].color = Color.white;
                DifficultyValues[i].enabled = false;
            }
            DifficultyImages[a].color = Color.green;
            DifficultyValues[a].enabled = true;
            Settings.Data.Standard.Difficulty.Main = (_Difficulty._Main)a;
            Settings.Save();
        }

        public void RefreshSlider()
        {
            // The slider value is shown with no decimals and parsed back as the start year; the
            // start week is always reset to 1.
            TimeInput.text = TimeSlider.value.ToString("F0");
            Settings.Data.Standard.startYear = int.Parse(TimeInput.text);
            Settings.Data.Standard.startWeek = 1;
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

        public void ButtonStart()
        {
            // Passes two callbacks to navigation: one starts a game from the standard settings,
            // the other hides the menu canvas.
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game, () => UI.Engine.NewGame(Settings.Data.Standard), () => Lib.UI.MenuCanvas.gameObject.SetActive(false));
        }

        public void OnValueChanged()
        {
            // Runs only while the field has focus, so code that writes TimeInput.text does not
            // move the slider. Only whole numbers passing _Math.Inside against the year bounds are
            // applied.
            if (TimeInput.isFocused)
            {
                int a;
                if (int.TryParse(TimeInput.text, out a) && _Math.Inside(a, Instance.minYear, Instance.maxYear))
                {
                    TimeSlider.value = a;
                }
            }
        }

        public void OnEditEnd()
        {
            int a;
            // Non-numeric text is replaced by the slider's value, and numbers outside the range
            // are clamped: with a minYear of 1900, typing 1850 becomes "1900".
            if (!int.TryParse(TimeInput.text, out a)) TimeInput.text = TimeSlider.value.ToString("F0");
            else if (a < Instance.minYear) TimeInput.text = Instance.minYear.ToString();
            else if (a > Instance.maxYear) TimeInput.text = Instance.maxYear.ToString();

            // The text is now a valid integer, so this parse succeeds and the slider follows it.
            TimeSlider.value = int.Parse(TimeInput.text);
            Settings.Save();
        }

        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Newgame);
        }
    }
}
