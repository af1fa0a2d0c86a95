/*
 * Binds one alert to a button. Initialize picks the icon from the alert's runtime type name, and
 * for missions also from the mission status, then stores an Action that opens the matching window.
 * Open runs that Action only when no other game window is open, and autosaves after it runs. Open
 * then removes the alert through the game's alert list, except for mission proposals, which stay
 * available.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIAlertsElement : MonoBehaviour
    {
        [System.NonSerialized]
        internal _Alert Alert;

        /// <summary>
        /// Create a new window and open it or execute the task.
        /// </summary>
        [System.NonSerialized]
        internal Action Action;

        /// <summary>
        /// Interact with this element.
        /// </summary>
        public Button Button;

        /// <summary>
        /// Change this icon depends of selected element.
        /// </summary>
        public Image Icon;

        internal void Initialize(_Alert alert)
        {
            Alert = alert;

            // The match is on the exact type name, so a subclass of one of these types falls to
            // the default case and is logged.
            switch (alert.GetType().Name)
            {
                case "_Message":

                    Icon.sprite = UI.Sprite(3, 1);

                    // When the message is already read, Action is not assigned here, so it keeps
                    // its previous value, which is null on a new element.
                    if (((_Message)alert).Red == false)
                    {
                        // Marks the message as read before opening it, so a later Initialize on
                        // the same alert sets no action.
                        Action = delegate ()
                        {
                            ((_Message)alert).Red = true;
                            UIMessage frame = Instantiate(Lib.Prefab.Message, Instance.Game.WindowsDirectory, false);
                            Instance.Game.Windows.Add(frame);
                            frame.Message = (_Message)alert;
                            frame.Open(Instance.Game);
                        };
                    }

                    break;

                case "_Mission":

                    // A status not listed here leaves both the icon and Action unchanged.
                    switch (((_Mission)alert).Status)
                    {
                        case _Mission._Status.Proposal:

                            Icon.sprite = UI.Sprite(6, 8);

                            Action = delegate ()
                            {
                                UIMission frame = Instantiate(Lib.Prefab.Mission, Instance.Game.WindowsDirectory, false);
                                Instance.Game.Windows.Add(frame);
                                frame.Mission = (_Mission)alert;
                                frame.Open(Instance.Game);
                            };

                            break;

                        case _Mission._Status.Active:

                            // In the Active state, Victory missions get a different icon from
                            // other missions; both open the same mission window.
                            if (((_Mission)alert).Data.Type == _Mission._Type.Victory)
                            {
                                Icon.sprite = UI.Sprite(6, 4);

                                Action = delegate ()
                                {
                                    UIMission frame = Instantiate(Lib.Prefab.Mission, Instance.Game.WindowsDirectory, false);
                                    Instance.Game.Windows.Add(frame);
                                    frame.Mission = (_Mission)alert;
                                    frame.Open(Instance.Game);

                                };
                            }
                            else
                            {
                                Icon.sprite = UI.Sprite(6, 1);

                                Action = delegate ()
                                {
                                    UIMission frame = Instantiate(Lib.Prefab.Mission, Instance.Game.WindowsDirectory, false);
                                    Instance.Game.Windows.Add(frame);
                                    frame.Mission = (_Mission)alert;
                                    frame.Open(Instance.Game);

                                };
                            }

                            break;
                        case _Mission._Status.Completed:

                            Icon.sprite = UI.Sprite(6, 2);

                            Action = delegate ()
                            {
                                UIMission frame = Instantiate(Lib.Prefab.Mission, Instance.Game.WindowsDirectory, false);
                                Instance.Game.Windows.Add(frame);
                                frame.Mission = (_Mission)alert;
                                frame.Open(Instance.Game);
                            };

                            break;
                        case _Mission._Status.Failed:

                            Icon.sprite = UI.Sprite(6, 3);

                            Action = delegate ()
                            {
                                UIMission frame = Instantiate(Lib.Prefab.Mission, Instance.Game.WindowsDirectory, false);
                                Instance.Game.Windows.Add(frame);
                                frame.Mission = (_Mission)alert;
                                frame.Open(Instance.Game);
                            };

                            break;
                    }
                    break;

                case "_Research":

                    Icon.sprite = UI.Sprite(18, 1);

                    Action = delegate ()
                    {
                        UIResearch frame = Instantiate(Lib.Prefab.Research, Instance.Game.WindowsDirectory, false);
                        Instance.Game.Windows.Add(frame);
                        frame.Research = (_Research)alert;
                        frame.Open(Instance.Game);
                    };

                    break;

                case "_Hint":

                    Icon.sprite = Lib.Sprite.Hint;

                    Action = delegate ()
                    {
                        UIHint frame = Instantiate(Lib.Prefab.Hint, Instance.Game.WindowsDirectory, false);
                        Instance.Game.Windows.Add(frame);
                        frame.Hint = (_Hint)alert;
                        frame.Open(Instance.Game);
                    };

                    break;

                case "_Yearbook":

                    Icon.sprite = UI.Sprite(19, 2);

                    Action = delegate ()
                    {
                        UIYearbook frame = Instantiate(Lib.Prefab.Yearbook, Instance.Game.WindowsDirectory, false);
                        Instance.Game.Windows.Add(frame);
                        frame.Yearbook = (_Yearbook)alert;
                        frame.Open(Instance.Game);
                    };

                    break;

                default:

                    // An unknown type changes neither the icon nor Action, so Open does nothing
                    // more for it than the removal.
                    Log.ERROR(alert.GetType().Name + " is not a valid alert");

                    break;
            }
        }

        public void Open()
        {
            // Only one window may be open at a time; while another is open, the tap is ignored and
            // the alert stays.
            if (Instance.Game.Windows.Count > 0)
            {
                return;
            }

            if (Action != null)
            {
                Action();
                // The autosave runs only when an action actually opened something.
                Instance.Save(Instance._Type.Auto);
            }

            // Proposals stay in the list so the player can reopen them after closing the window.
            if (Alert is _Mission && ((_Mission)Alert).Status == _Mission._Status.Proposal)
            {
                return;
            }

            Instance.Game.Alerts.Remove(Alert);
        }
    }
}
