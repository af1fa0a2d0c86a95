/*
 * Shows the end screen for the game held in Instance: the turn count, a heading, an image and
 * buttons chosen by how the game ended, and a message chosen by completeID. From here the player
 * can resume a game that was won or failed, view the board after a defeat, or exit to the main
 * menu. Exiting updates and then resets the game state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Politics
{
    public class UIEnd : UIWindow
    {
        public Text Description;
        public GameObject Victory;
        public GameObject Fail;
        public Text Message;
        public Text TurnName;
        public Text TurnValue;

        public GameObject ViewButton;
        public Text ViewName;
        public GameObject ResumeButton;
        public Text ResumeName;

        public Text ExitName;

        internal override void RefreshAlways()
        {
            TurnValue.text = Instance.Data.completeTurn.ToString();

            // Victory and Failure offer Resume; Defeat offers View instead, so a defeat cannot be
            // continued from this screen.
            switch (Instance.Data.completeType)
            {
                case Instance._CompleteType.Victory:
                    {
                        Description.text = Language.System.Victory;
                        Victory.SetActive(true);
                        Fail.SetActive(false);
                        ResumeButton.SetActive(true);
                        ViewButton.SetActive(false);
                        break;
                    }
                case Instance._CompleteType.Defeat:
                    {
                        Description.text = Language.System.GameOver;
                        Victory.SetActive(false);
                        Fail.SetActive(true);
                        ResumeButton.SetActive(false);
                        ViewButton.SetActive(true);
                        break;
                    }
                case Instance._CompleteType.Failure:
                    {
                        Description.text = Language.System.Failure;
                        Victory.SetActive(false);
                        Fail.SetActive(true);
                        ResumeButton.SetActive(true);
                        ViewButton.SetActive(false);
                        break;
                    }
            }
            // completeID picks the message: 1 uses the money text, 2 prefixes the player's country
            // name to the budget text, and 4 prefixes the name of the country with the most
            // points. Any other value gets the fixed fallback text.
            switch (Instance.Data.completeID)
            {
                case 1:
                    {
                        Message.text = Language.Description.GoalMoney;
                        break;
                    }
                case 2:
                    {
                        Message.text = Language.Countries[Instance.Country.ID] + Language.Description.GoalBudget;
                        break;
                    }
                case 4:
                    {
                        // On tied points, OrderByDescending is stable, so the first tied country
                        // in World.Countries is named.
                        Message.text = Language.Countries[Instance.World.Countries.OrderByDescending(x => x.Points).FirstOrDefault().ID] + Language.Description.GoalPoints;
                        break;
                    }
                default:
                    {
                        Message.text = "Game over for a strange reason XD";
                        break;
                    }
            }
        }
        internal override void RefreshLanguage()
        {
            ResumeName.text = Language.System.Resume.ToUpper();
            ViewName.text = Language.System.View.ToUpper();
            TurnName.text = Language.Description.TotalTurns;
            ExitName.text = Language.System.Exit.ToUpper();
        }
        public void Continue()
        {
            // The first callback sets completeContinue and refreshes the turn display; the second
            // hides the menu canvas.
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game, () =>
            {
                Instance.Data.completeContinue = true;
                Lib.UI.Game.RefreshTurn();
            }, () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }
        public void View()
        {
            // Returns to the game board without changing any game data; only the menu canvas is
            // hidden.
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Game, () =>
            {
            }, () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }
        public void Exit()
        {
            // Update receives the current Data before Reset is called; reversing the order would
            // hand Update the data after the reset.
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main, () =>
            {
                Instance.Update(Instance.Data);
                Instance.Reset();
            });
        }
    }
}
