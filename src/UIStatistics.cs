/*
 * A read-only window showing lifetime play statistics from Statistics.Data. RefreshAlways formats
 * each stored number, computes the average difficulty, and fills the favourite country and
 * ideology only when their keys are found in Lib. RefreshLanguage sets the captions and switches
 * them to the bold font when the script changes. Back returns to the main menu.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIStatistics : UIWindow
    {
        public Text BackName;
        public Text TotalTurns;
        public Text TotalTurnsNumber;
        public Text LongestGame;
        public Text LongestGameNumber;
        public Text Highscore;
        public Text HighscoreNumber;
        public Text HighestPopulation;
        public Text HighestPopulationNumber;
        public Text HighestHappiness;
        public Text HighestHappinessValue;
        public Text HighestBudget;
        public Text HighestBudgetValue;
        public Text MostVoters;
        public Text MostVotersValue;
        public Text AverageDifficulty;
        public Text AverageDifficultyValue;
        public Text FavouriteCountryName;
        public Image FavouriteCountryImage;
        public Text FavouriteCountryValue;
        public Text FavouriteIdeologyName;
        public Image FavouriteIdeologyImage;
        public Text FavouriteIdeologyValue;
        public Text MoneySpentName;
        public Text MoneySpentValue;
        public Text BlackMoneySpentName;
        public Text BlackMoneySpentValue;
        public Text GamesPlayedName;
        public Text GamesPlayedValue;
        public Text GamesWonName;
        public Text GamesWonValue;

        internal override void RefreshAlways()
        {
            TotalTurnsNumber.text = Statistics.Data.Turns.ToNumberString();
            LongestGameNumber.text = Statistics.Data.MaxTurns.ToNumberString();
            HighscoreNumber.text = Statistics.Data.MaxPoints.ToNumberString();
            HighestPopulationNumber.text = Statistics.Data.MaxPopulation.ToNumberString();
            HighestHappinessValue.text = Statistics.Data.MaxHappiness.ToNumberString();
            HighestBudgetValue.text = Statistics.Data.MaxBudget.ToNumberString();
            // The voter maximum is shown with one decimal and a percent sign, for example "52.3
            // %".
            MostVotersValue.text = Statistics.Data.MaxVoters.ToString("F1") + " %";
            // The integer sum is cast to float so the average keeps its fraction: difficulties 1,
            // 2, 2 give 5 / 3, shown as "1.7". An empty list shows an empty text instead of
            // dividing by zero.
            if (Statistics.Data.Difficulties.Count > 0) AverageDifficultyValue.text = ((float)Statistics.Data.Difficulties.Sum() / Statistics.Data.Difficulties.Count).ToString("F1");
            else AverageDifficultyValue.text = string.Empty;

            // The flag and name are set only when a favourite exists and its key is present in
            // Lib.Countries; otherwise the image and text keep what they last showed.
            if (Statistics.Data.FavouriteCountry != null)
            {
                if (Lib.Countries.Any(x => x.Key == Statistics.Data.FavouriteCountry.First))
                {
                    FavouriteCountryImage.sprite = Lib.Countries[Statistics.Data.FavouriteCountry.First].Flag;
                    FavouriteCountryValue.text = Language.Countries[Statistics.Data.FavouriteCountry.First];
                }
            }
            if (Statistics.Data.FavouriteIdeology != null)
            {
                // The ideology is looked up by ID in Lib.Ideologies: the sprite comes from that
                // entry, and the name is the first element of its Language.Ideologies entry.
                if (Lib.Ideologies.Any(x => x.ID == Statistics.Data.FavouriteIdeology.First))
                {
                    FavouriteIdeologyImage.sprite = Lib.Ideologies.First(x => x.ID == Statistics.Data.FavouriteIdeology.First).Sprite;
                    FavouriteIdeologyValue.text = Language.Ideologies[Lib.Ideologies.First(x => x.ID == Statistics.Data.FavouriteIdeology.First).ID].Elements[0];
                }
            }
            MoneySpentValue.text = Statistics.Data.MoneySpent.ToNumberString();
            BlackMoneySpentValue.text = Statistics.Data.BlackMoneySpent.ToNumberString();
            GamesPlayedValue.text = Statistics.Data.Games.ToNumberString();
            GamesWonValue.text = Statistics.Data.GamesWon.ToNumberString();
        }

        internal override void RefreshLanguage()
        {
            TotalTurns.text = Language.Description.TotalTurns;
            LongestGame.text = Language.Description.LongestGame;
            Highscore.text = Language.Description.Highscore;
            HighestPopulation.text = Language.Description.HighestPopulation;
            HighestHappiness.text = Language.Description.HighestHappiness;
            HighestBudget.text = Language.Description.HighestBudget;
            MostVoters.text = Language.Description.MostVoters;
            AverageDifficulty.text = Language.Description.AverageDifficulty;
            FavouriteCountryName.text = Language.Description.FavouriteCountry;
            FavouriteIdeologyName.text = Language.Description.FavouriteIdeology;
            MoneySpentName.text = Language.Description.MoneySpent;
            BlackMoneySpentName.text = Language.Description.BlackMoneySpent;
            GamesPlayedName.text = Language.Description.GamesPlayed;
            GamesWonName.text = Language.Description.GamesWon;
            BackName.text = Language.System.Back.ToUpper();

            // Apart from the captions, the two favourite value labels also get the bold font; the
            // other value labels keep theirs.
            if (loadedScript != Language.Current.Script.ID)
            {
                TotalTurns.font = Language.Bold;
                LongestGame.font = Language.Bold;
                Highscore.font = Language.Bold;
                HighestPopulation.font = Language.Bold;
                HighestHappiness.font = Language.Bold;
                HighestBudget.font = Language.Bold;
                MostVoters.font = Language.Bold;
                AverageDifficulty.font = Language.Bold;
                FavouriteCountryName.font = Language.Bold;
                FavouriteIdeologyName.font = Language.Bold;
                FavouriteCountryValue.font = Language.Bold;
                FavouriteIdeologyValue.font = Language.Bold;
                MoneySpentName.font = Language.Bold;
                BlackMoneySpentName.font = Language.Bold;
                GamesPlayedName.font = Language.Bold;
                GamesWonName.font = Language.Bold;
                BackName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }

        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main);
        }
    }
}
