/*
 * A detail window for one law, built once in RefreshStart from Law. It shows a type icon and the
 * expected stance of each ideology, which is skipped for constitutional laws. It also shows the
 * vote each competing party's AI would cast, the amendments, the signed changes, the net democracy
 * change and the lawmaker. Law, and ConfirmAction when used, must be set before the refresh, since
 * neither is serialized. The static Changes turns any IChanges into value and sprite pairs, which
 * both this window and UIEventBox sort with gains first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Politics
{
    public class UILaw : UIWindow
    {
        [NonSerialized]
        internal _Law Law;
        /// <summary>
        /// When set, RefreshStart shows the confirm button, and Confirm runs this after closing.
        /// </summary>
        [NonSerialized]
        internal Action ConfirmAction;

        public Image Icon;
        /// <summary>
        /// Neutral plus three strengths each of For and Against, matched to stance scores -3 to 3
        /// and to party votes.
        /// </summary>
        public Sprite Neutral;
        public Sprite For1;
        public Sprite For2;
        public Sprite For3;
        public Sprite Against1;
        public Sprite Against2;
        public Sprite Against3;

        public Text Name;
        public Text Description;

        public GameObject Acceptance;
        public Text AcceptanceName;

        public GameObject ChangesObject;
        public Text ChangesName;

        public UILawVote UILawVote;

        public Transform PartyDirectory;
        public Transform IdeologyDirectory;

        public Transform AmendmentDirectory;
        
        public GameObject Lawmaker;
        public Text LawmakerDescription;
        public Text LawmakerName;
        public Image LawmakerIcon;

        public GameObject Democracy;
        public Text DemocracyValue;

        public GameObject ConfirmObject;

        /// <summary>
        /// Parallel slots: change j writes its sprite to Sprites[j] and its size to Values[j], so
        /// Values needs at least as many slots as Sprites.
        /// </summary>
        public Text[] Values;
        public Image[] Sprites;

        internal override void RefreshStart()
        {
            Icon.sprite = GetIcon(Law);

            // The acceptance section is hidden when Instance.Party has no competitors; the party
            // rows below are then empty too.
            if (Instance.Party.Competitors.Length == 0) { Acceptance.SetActive(false); }

            // The changes section stays only if the law has at least one change or amendment.
            if (Changes(Law).Count == 0 && Law.Amendments.Count == 0) { ChangesObject.SetActive(false); }

            if (Law.Data.Type != _Law._Type.CONSTITUTIONAL)
            {
                foreach (_Ideology i in Instance.Country.Ideologies.OrderBy(x => x.ID))
                {
                    UILawVote ideology = Instantiate(UILawVote, IdeologyDirectory, false);

                    ideology.Icon.sprite = i.Data.Sprite;
                    ideology.Size(65);

                    // First throws InvalidOperationException if the law lacks an entry for this
                    // ideology; a Number outside -3 to 3 leaves the template's vote sprite.
                    _Ideology lawIdeology = Law.Data.Ideologies.First(x => x.Data.ID == i.ID);

                    switch (lawIdeology.Number)
                    {
                        case -3: { ideology.Vote.sprite = Against3; break; }
                        case -2: { ideology.Vote.sprite = Against2; break; }
                        case -1: { ideology.Vote.sprite = Against1; break; }
                        case 0: { ideology.Vote.sprite = Neutral; break; }
                        case 1: { ideology.Vote.sprite = For1; break; }
                        case 2: { ideology.Vote.sprite = For2; break; }
                        case 3: { ideology.Vote.sprite = For3; break; }
                    }
                }
            }
            foreach (_Party i in Instance.Party.Competitors.OrderBy(x => x.ID))
            {
                UILawVote party = Instantiate(UILawVote, PartyDirectory, false);

                party.Icon.sprite = i.ColorData.Party;
                party.Size(55);

                // The vote is rebuilt for each competitor with the same arguments: write mode,
                // this law and Instance.Party's leader.
                _VoteLaw vote = new _VoteLaw(_Law._Mode.Write, Law, Instance.Party.Leader);

                // A result of 0 shows strong against, 1 strong for, and 2 or 3 neutral; any other
                // result keeps the template sprite.
                switch (i.AI.VoteLaw(vote))
                {
                    case 0: { party.Vote.sprite = Against3; break; }
                    case 1: { party.Vote.sprite = For3; break; }
                    case 2: case 3: { party.Vote.sprite = Neutral; break; }
                }
            }

            foreach (_Amendment i in Law.Amendments)
            {
                UIModel1 amendment = Instantiate(Lib.Prefab.Model1, AmendmentDirectory, false);
                amendment.Icon.sprite = UI.Sprite(8, 4);
                amendment.Text.text = Language.Amendments[i.ID];
            }

            List<_Element> data = Changes(Law);

            data = data.OrderBy(x => x.value < 0).ToList();

            // Shows at most Sprites.Length changes, so 7 changes with 5 slots show the first 5
            // after sorting.
            for (int j = 0, s = Mathf.Min(data.Count, Sprites.Length); j < s; j++)
            {
                Sprites[j].sprite = data[j].sprite;
                Values[j].text = Math.Abs(data[j].value).ToString();
                // Values show the size only; a loss such as -3 reads 3 in red.
                if (data[j].value < 0) { Values[j].color = new Color32(255, 104, 104, 255); }
                Sprites[j].gameObject.SetActive(true);
                Values[j].gameObject.SetActive(true);
            }

            // Democracy

            int democracy = (Law.Data.Democracy + Law.Amendments.Sum(x => x.Data.Democracy));

            // The net change adds each amendment's democracy to the law's, so 2 with amendments of
            // -1 and -3 gives -2, shown as a red 2. A net of 0 leaves the section hidden.
            if (democracy != 0)
            {
                Democracy.SetActive(true);

                DemocracyValue.text = Math.Abs(democracy).ToString();
                if (democracy < 0) { DemocracyValue.color = new Color32(255, 104, 104, 255); }
            }

            // Lawmaker

            if (Law.Lawmaker != null)
            {
                // A lawmaker with a party gets a party-colored icon chosen by sex; one without a
                // party is shown by its organization's name and flag. With no lawmaker the section
                // stays hidden.
                if (Law.Lawmaker.Party != null)
                {
                    Lawmaker.SetActive(true);

                    LawmakerName.text = Law.Lawmaker.Name;

                    switch (Law.Lawmaker.Sex)
                    {
                        case _Person._Sex.Man: { LawmakerIcon.sprite = Law.Lawmaker.Party.ColorData.ManLawmaker; break; }
                        case _Person._Sex.Woman: { LawmakerIcon.sprite = Law.Lawmaker.Party.ColorData.WomanLawmaker; break; }
                    }
                }
                else
                {
                    Lawmaker.SetActive(true);
                    LawmakerName.text = Law.Lawmaker.Organization.Data.Name;
                    LawmakerIcon.sprite = Law.Lawmaker.Organization.Data.Flag;
                }
            }

            // Confirm
            
            if (ConfirmAction != null)
            {
                ConfirmObject.SetActive(true);
            }
        }

        /// <summary>
        /// Constitutional and tax laws get their own sprites; every other type uses the default.
        /// </summary>
        internal static Sprite GetIcon(_Law law)
        {
            switch (law.Data.Type)
            {
                default: { return UI.Sprite(8, 1); }
                case _Law._Type.CONSTITUTIONAL: { return UI.Sprite(8, 5); }
                case _Law._Type.TAX: { return UI.Sprite(8, 6); }
            }
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.Laws[Law.ID].Name;
            Name.font = Language.Bold;

            AcceptanceName.text = Language.System.Acceptance;
            AcceptanceName.font = Language.Bold;

            ChangesName.text = Language.System.Changes;
            ChangesName.font = Language.Bold;

            // Lawmaker

            LawmakerDescription.text = Language.System.Lawmaker;
            LawmakerDescription.font = Language.Bold;

            // Description

            if (Language.Laws[Law.ID].Description != string.Empty)
            {
                // A nonempty description is wrapped in quotes; an empty one hides the description
                // object.
                Description.text = "\"" + Language.Laws[Law.ID].Description + "\"";
            }
            else
            {
                Description.text = string.Empty; Description.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Collects each nonzero effect of d as a signed value with a sprite chosen by its sign.
        /// Parameters come first, in d's order, and only when the country has a parameter with the
        /// same ID. Happiness, research, money, black and budget follow in that fixed order, each
        /// only when nonzero.
        /// </summary>
        public static List<_Element> Changes(IChanges d)
        {
            List<_Element> data = new List<_Element>();

            foreach (_Parameter i in d.parameters)
            {
                if (Instance.Country.Parameters.Any(x => x.ID == i.ID) && i.Number != 0)
                {
                    if (i.Number > 0) { data.Add(new _Element(i.Number, i.Data.Sprite)); }
                    else { data.Add(new _Element(i.Number, i.Data.SpriteNegative)); }
                }
            }

            if (d.happiness != 0)
            {
                data.Add(new _Element(d.happiness, d.happiness > 0 ? UI.Sprite(2, 0) : UI.Sprite(2, 2)));
            }

            if (d.research != 0)
            {
                data.Add(new _Element(d.research, d.research > 0 ? UI.Sprite(18, 1) : UI.Sprite(18, 2)));
            }

            if (d.money != 0)
            {
                data.Add(new _Element(d.money, d.money > 0 ? UI.Sprite(14, 2) : UI.Sprite(14, 4)));
            }

            if (d.black != 0)
            {
                data.Add(new _Element(d.black, d.black > 0 ? UI.Sprite(14, 5) : UI.Sprite(14, 5)));
            }

            if (d.budget != 0)
            {
                data.Add(new _Element(d.budget, d.budget > 0 ? UI.Sprite(1, 0) : UI.Sprite(1, 1)));
            }

            return data;
        }

        /// <summary>
        /// A signed change amount paired with the sprite that represents it.
        /// </summary>
        public class _Element
        {
            public int value;
            public Sprite sprite;

            public _Element(int value, Sprite sprite)
            {
                this.value = value;
                this.sprite = sprite;
            }
        }

        public void Help()
        {
            _Tutorial.Open(28, _Tutorial._Type.Information, _Tutorial._Option.Normal);
        }
        public void Confirm()
        {
            // Closes first, then runs ConfirmAction; if ConfirmAction is null, the call throws
            // after closing.
            Close(); ConfirmAction();
        }
    }
}
