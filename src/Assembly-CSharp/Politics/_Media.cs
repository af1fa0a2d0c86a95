/*
 * Describes a media outlet's display name, cost, reach and sprite; _Media itself holds no state.
 * Each value is derived on read from the outlet's Popularity tier, its Type, the first listed
 * country's language and the current country's Activeness.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
    /// <summary>
    /// Controls the activity of journalism.
    /// </summary>
    [Serializable]
    public class _Media
    {
    }

    public class _MediaData : _Data
    {
        public enum _Type
        {
            Newspaper,
            Radio,
            Television,
            SocialNetwork
        }

        public enum _Popularity
        {
            Local,
            Regional,
            National,
            International
        }

        public string NameInternational;
        public _Type Type;
        public _Popularity Popularity;
        public _ResearchData Research;
        public List<_CountryData> Countries;
        public _Ideology[] Ideologies;

        /// <summary>
        /// Display name based on game language.
        /// </summary>
        public string NameDisplay
        {
            // The language match uses only the first country in Countries. Name and
            // NameInternational each fall back to the other when empty, so a name is still shown
            // when one is missing.
            get
            {
                // Return the original name based on the default country language.
                // A newspaper in Poland is usually printed and distribuited in Polish.
                if (Language.Current.ID == Countries.FirstOrDefault().Language.ID)
                {
                    // Avoid empty string if the media has no original name.
                    if (Name == string.Empty)
                        return NameInternational;
                    
                    return Name;
                }

                // Avoid empty string if the media has no international name.
                if (NameInternational == string.Empty)
                    return Name;

                return NameInternational;
            }
        }

        internal int Money
        {
            get
            {
                int a;
                switch(Popularity)
                {
                    // Local, and any value outside the named tiers, gets a base of 20.
                    default: a = 20; break;
                    case _Popularity.Regional: a = 40; break;
                    case _Popularity.National: a = 60; break;
                    case _Popularity.International: a = 80; break;
                }

                // The scale is 0.5 plus 0.01 per Activeness point. A National outlet (base 60) at
                // Activeness 30 gives 60 × 0.8 = 48 before _Math.RoundUp, and Activeness 50 leaves
                // the base about unchanged.
                float b = 0.5f + Instance.Country.Activeness * 0.01f;
                return _Math.RoundUp(a * b);
            }
        }

        internal float Followers
        {
            get
            {
                switch (Popularity)
                {
                    // The fraction rises by 0.1 per tier; unmatched values give 0.
                    case _Popularity.Local: return 0.1f;
                    case _Popularity.Regional: return 0.2f;
                    case _Popularity.National: return 0.3f;
                    case _Popularity.International: return 0.4f;
                    default: return 0f;
                }
            }
        }

        internal UnityEngine.Sprite Sprite
        {
            get
            {
                switch (Type)
                {
                    // Newspaper, and any value outside the named types, takes the default branch
                    // at position 2.
                    default: return UI.Sprite(15, 2);
                    case _Type.Radio: return UI.Sprite(15, 1);
                    case _Type.Television: return UI.Sprite(15, 0);
                    case _Type.SocialNetwork: return UI.Sprite(15, 3);
                }
            }
        }
    }
}
