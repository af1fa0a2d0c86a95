/*
 * One row of the load-game list, filled from its Instance._Data with the country, party, time in
 * game, difficulty and a completion icon. The row also shows its rank among all rows by last save
 * time. Remove deletes the save and its row and returns to the main menu once no saves remain;
 * Load hands the data to the engine and hides the menu canvas.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UISavegame : MonoBehaviour
    {
        internal Instance._Data Data;

        public Image Flag;
        public Text Country;
        public Text Turns;
        public Image PartyIcon;
        public Text PartyName;
        public Text Rank;
        public Text Date;
        public Text DifficultyName;
        public Text DifficultyValue;
        public Image Complete;

        internal void RefreshParent()
        {
            Flag.sprite = Lib.Countries[Data.CountryID].Flag;
            Country.text = Language.Countries[Data.CountryID];
            // Year counts from 1, so startYear 2020 with Year 3 shows 2022 under the week.
            Turns.text = Data.Week + "\n" + (Data.startYear + Data.Year - 1);

            // Both lookups need the save's world to contain a party with Data.PartyID.
            PartyIcon.sprite = Data.World.Parties.Find(x => x.ID == Data.PartyID).ColorData.Party;
            PartyName.text = Data.World.Parties.Find(x => x.ID == Data.PartyID).Acronym;

            // Ranks by LastDateTime ascending, so the oldest save is 1.; with three saves, the
            // newest shows 3.
            Rank.text = (1 + Lib.UI.Loadgame.Elements.OrderBy(x => x.Data.LastDateTime).ToList().FindIndex(x => x.Data.ID == Data.ID)) + ".";
            // Day-first date, then 24-hour time.
            Date.text = Data.LastDateTime.ToString("dd/MM/yyyy   HH:mm");

            DifficultyValue.text = Data.Difficulty.Value.ToString();

            if (Data.complete)
            {
                Complete.gameObject.SetActive(true);

                switch (Data.completeType)
                {
                    case Instance._CompleteType.Victory:
                        Complete.sprite = UI.Sprite(Atlas._Icon.Victory, (int)_Icon.Menu.TurnVictory);
                        break;
                    case Instance._CompleteType.Failure:
                    // Failure and Defeat share the failure icon.
                    case Instance._CompleteType.Defeat:
                        Complete.sprite = UI.Sprite(Atlas._Icon.Menu, (int)_Icon.Menu.TurnFailure);
                        break;
                }
            }
        }

        internal void RefreshLanguage()
        {
            DifficultyName.text = Language.System.Difficulty + ":";
            DifficultyName.font = Language.Bold;

            PartyName.text = Data.World.Parties.Find(x => x.ID == Data.PartyID).Acronym;
            Country.text = Language.Countries[Data.CountryID];
            Country.font = Language.Bold;
            PartyName.font = Language.Bold;
        }

        public void Remove()
        {
            // The row leaves Elements before RefreshAlways, so the refreshed list no longer counts
            // it.
            Lib.UI.Loadgame.Elements.RemoveAll(x => x.Data.ID == Data.ID);
            Instance.Delete(Data);
            Destroy(gameObject);
            Lib.UI.Loadgame.RefreshAlways();

            // With no saves left, the empty list closes back to the main menu.
            if (Instance.Saves.Count == 0)
            {
                UI.Navigation.Move(Lib.UI.Loadgame, UI.Direction.BACK, Lib.UI.Main);
            }
        }

        public void Load()
        {
            UI.Navigation.Move(Lib.UI.Loadgame, UI.Direction.FORWARD, Lib.UI.Game,
            () =>
            {
                UI.Engine.LoadGame(Data);
            },
            () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }
    }
}
