/*
 * Edits one party, which must be assigned to Party before the window opens. Real parties show
 * read-only size, founding year and up to two leading ideologies, while custom parties show the
 * edit controls. Both get name and acronym fields and one UIIdeology row per library ideology, and
 * those rows are rebuilt on every refresh. Name and acronym edits are written straight into Party,
 * into the native or international field depending on the current language. Revert restores
 * defaults and refreshes, and Ok fills empty fields and returns to the parties list, whose
 * callback saves and redraws the lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Politics
{
    public class UICustomParty : UIWindow
    {
        /// <summary>
        /// Party being edited; every refresh and edit method below dereferences it, so it must be
        /// set before RefreshAlways runs.
        /// </summary>
        internal _Party Party;

        public Text Description;
        public Text BackName;
        public Image Image;
        public Text NameText;
        public Text AcronymText;
        public Text ColorText;
        public Text IdeologiesText;
        public InputField InputName;
        public InputField InputAcronym;

        public Transform IdeologiesDirectory;
        /// <summary>
        /// Row instances created by the last RefreshAlways; null until the first refresh, then
        /// destroyed and replaced on each one.
        /// </summary>
        public List<UIIdeology> Ideologies;
        /// <summary>
        /// Template row cloned into IdeologiesDirectory; each clone is activated explicitly, so the
        /// template itself can stay inactive.
        /// </summary>
        public UIIdeology Ideology;
        public Text SizeName;
        public Text SizeValue;
        public Text FoundedName;
        public Text FoundedValue;
        public Text ResetName;

        public Text IdeologyName;
        /// <summary>
        /// Parallel arrays indexed together; RefreshAlways fills at most indices 0 and 1, so each
        /// needs two entries when a real party has two or more qualifying ideologies.
        /// </summary>
        public GameObject[] IdeologyObjects;
        public Image[] IdeologyIcon;
        public Text[] IdeologyValue;

        public GameObject EditObjects;
        public GameObject InfoObjects;

        public UIColor[] Colors;

        internal override void RefreshStart()
        {
            // Paints each swatch with its data colour; only swatches at index 5 and above have
            // their lock object hidden here, and the first five keep whatever lock state they
            // already have.
            for (int i = 0; i < Colors.Length; i++)
            {
                Colors[i].Image.color = Colors[i].Data.Color;
                if (i >= 5)
                {
                    Colors[i].Lock.SetActive(false);
                }
            }
        }
        internal override void RefreshAlways()
        {
            switch (Party.Type)
            {
                case _Party._Type.Real:
                    {
                        InfoObjects.SetActive(true);
                        EditObjects.SetActive(false);

                        SizeValue.text = Party.Data.Size.ToString();
                        FoundedValue.text = Party.Data.Time.startYear.ToString();

                        // Keeps ideologies weighted above 1 and sorts them by weight, highest
                        // first; e.g. weights 3, 2, 1, 3 become 3, 3, 2, and only the first two
                        // are shown. The sort is stable, so equal weights keep their list order.
                        var list = Party.Ideologies.Where(x => x.Number > 1).ToArray();
                        list = list.OrderByDescending(x => x.Number).ToArray();
                        // Every slot is hidden first, so a party with fewer than two qualifying
                        // ideologies leaves no stale entries from an earlier one.
                        foreach (var element in IdeologyObjects)
                        {
                            element.SetActive(false);
                        }
                        for (int i = 0; i < Mathf.Min(list.Length, 2); i++)
                        {
                            IdeologyObjects[i].SetActive(true);
                            IdeologyValue[i].text = Language.Ideologies[list[i].ID].Elements[0];
                            IdeologyValue[i].font = Language.Bold;
                            IdeologyIcon[i].sprite = list[i].Data.Sprite;
                        }
                        break;
                    }
                case _Party._Type.Custom:
                    {
                        EditObjects.SetActive(true);
                        InfoObjects.SetActive(false);
                        break;
                    }
            }

            InputName.text = Party.Name;
            InputAcronym.text = Party.Acronym;

            // The previous rows are destroyed before rebuilding; otherwise each refresh would add
            // another full set under IdeologiesDirectory.
            if (Ideologies != null)
            {
                foreach (var element in Ideologies)
                {
                    Destroy(element.gameObject);
                }
            }

            Ideologies = new List<UIIdeology>();
            foreach (var data in Lib.Ideologies)
            {
                var uiElement = Instantiate(Ideology, IdeologiesDirectory, false);
                uiElement.gameObject.SetActive(true);
                uiElement.Data = data;
                uiElement.Initialize();
                Ideologies.Add(uiElement);
            }

            // A party without ideology data gets one zero-weighted entry per library ideology, so
            // every row below can find a match by ID.
            if (Party.Ideologies == null)
            {
                var list = new List<_Ideology>();
                foreach (var element in Lib.Ideologies)
                {
                    list.Add(new _Ideology(0, element));
                }
                Party.Ideologies = list.ToList();
            }
            // Binds each row to the party entry with the same ID, and Insert then shows that
            // entry's weight.
            foreach (var element in Ideologies)
            {
                if (Party.Ideologies.Any(x => x.ID == element.Data.ID))
                {
                    element.Ideology = Party.Ideologies.First(x => x.ID == element.Data.ID);
                }
                element.Insert();
            }
            Refresh();
        }
        internal void Refresh()
        {
            Image.sprite = Party.ColorData.Party;
        }
        internal override void RefreshLanguage()
        {
            Description.text = Language.Description.CustomizeParty;
            NameText.text = Language.System.Name;
            AcronymText.text = Language.System.Acronym;
            ColorText.text = Language.System.Color;
            IdeologiesText.text = Language.System.Ideologies;
            IdeologyName.text = Language.System.Ideology;
            SizeName.text = Language.System.Size;
            FoundedName.text = Language.System.Founded;
            ResetName.text = Language.System.Reset.ToUpper();
            BackName.text = Language.System.Back.ToUpper();

            // Fonts are reassigned only when the script has changed since the last pass;
            // loadedScript records which script the current fonts belong to.
            if (loadedScript != Language.Current.Script.ID)
            {
                Description.font = Language.Bold;
                InputName.textComponent.font = Language.Bold;
                InputAcronym.textComponent.font = Language.Bold;
                NameText.font = Language.Bold;
                AcronymText.font = Language.Bold;
                ColorText.font = Language.Bold;
                IdeologiesText.font = Language.Bold;
                ResetName.font = Language.Bold;
                BackName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }
        public void NameCorrection()
        {
            // Collapses pairs of spaces and strips newlines. Replace runs only once, so four
            // spaces become two, not one.
            InputName.text = InputName.text.Replace("  ", " ").Replace("\n", string.Empty);
            // The edit goes to the native name when the interface language is the party's country
            // language, and to the international name otherwise.
            if (Language.Current.ID == Party.Data.Country.Language.ID)
            {
                Party.NameOriginal = InputName.text;
            }
            else
            {
                Party.NameInternational = InputName.text;
            }
        }
        public void AcronymCorrection()
        {
            InputAcronym.text = InputAcronym.text.Replace("  ", " ").Replace("\n", string.Empty);
            if (Language.Current.ID == Party.Data.Country.Language.ID)
            {
                Party.AcronymOriginal = InputAcronym.text;
            }
            else
            {
                Party.AcronymInternational = InputAcronym.text;
            }
        }
        public void Revert()
        {
            // Real parties go back to their source data, with ideologies sorted by weight, highest
            // first. Custom parties get the default name, acronym and colour and have every weight
            // zeroed in place. Their international name and acronym are left as they were.
            switch (Party.Type)
            {
                case _Party._Type.Real:
                    {
                        Party.NameOriginal = Party.Data.Name;
                        Party.NameInternational = Party.Data.NameInternational;
                        Party.AcronymOriginal = Party.Data.Acronym;
                        Party.AcronymInternational = Party.Data.AcronymInternational;
                        Party.ColorID = Party.Data.Color.ID;
                        Party.Ideologies = Party.Data.Ideologies.OrderByDescending(x => x.Number).ToList();
                        break;
                    }
                case _Party._Type.Custom:
                    {
                        Party.NameOriginal = "Custom Party";
                        Party.AcronymOriginal = "CP";
                        Party.ColorID = 1;
                        foreach (var element in Party.Ideologies)
                        {
                            element.Number = 0;
                        }
                        break;
                    }
            }
            // Redraws the whole window, including rebuilding the ideology rows from the reverted
            // data.
            RefreshAlways();
        }
        public void Ok()
        {
            // An empty or single-space field falls back to the default name or acronym before the
            // window is left.
            if(InputName.text == string.Empty || InputName.text == " ")
            {
                InputName.text = "Custom Party";
            }
            if (InputAcronym.text == string.Empty || InputAcronym.text == " ")
            {
                InputAcronym.text = "CP";
            }

            // Saving and refreshing both party lists are handed to the navigation as its callback
            // for the move back to the parties window.
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Parties, () =>
            {
                Parties.Save();
                Lib.UI.Parties.RefreshCountryParties();
                Lib.UI.Parties.RefreshCustomParties();
            });
        }
        public void Help()
        {
            _Tutorial.Open(55, _Tutorial._Type.Information, _Tutorial._Option.Normal);
        }
    }
}
