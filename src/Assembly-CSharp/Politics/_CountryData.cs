using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Politics
{
    /// <summary>
    /// Game data with the properties and specifications of a country.
    /// </summary>
    public class _CountryData : _Data
    {
        /// <summary>
        /// Short and abbreviated name of the country.
        /// </summary>
        public string Acronym;

        /// <summary>
        /// Starting year of the country.
        /// </summary>
        public int Year;

        /// <summary>
        /// Picture with the official flag of the country.
        /// </summary>
        public Sprite Flag;

        /// <summary>
        /// Picture with a map of the country.
        /// </summary>
        public Sprite Territory;

        /// <summary>
        /// Index of the continent to classify the country.
        /// </summary>
        public int Region;

        /// <summary>
        /// Data with the parliament template.
        /// </summary>
        public _ParliamentData Parliament;

        /// <summary>
        /// Population on which the counting of votes will be based on.
        /// </summary>
        public int Population;

        /// <summary>
        /// Initial budget available.
        /// </summary>
        public int Budget;

        /// <summary>
        /// Level of participation and commitment by citizens.
        /// </summary>
        public int Turnout;

        /// <summary>
        /// Level of trust between the public and those in power.
        /// </summary>
        public int Corruption;

        /// <summary>
        /// Capacity of influence from the parties and media.
        /// </summary>
        public int Naivety;

        /// <summary>
        /// Level of activity of party members and activists.
        /// </summary>
        public int Activeness;

        /// <summary>
        /// Average life expectancy.
        /// </summary>
        public int Life;

        /// <summary>
        /// List of popularity ideologies.
        /// </summary>
        public List<_ParameterData> Demands;

        /// <summary>
        /// Total number of male politicians. The rest is female.
        /// </summary>
        public int MenActivists;

        /// <summary>
        /// Entries come in pairs: an even index holds the original name and the next odd index
        /// holds its international form, which may be empty.
        /// </summary>
        public List<string> Men;

        public List<string> Women;

        public string Surenames;

        public string SurenamesInternational;

        /// <summary>
        /// Predominant language.
        /// </summary>
        public _LanguageData Language;

        public _CountryData()
        {
        }

        /// <summary>
        /// List of random names of politicians with and without gender.
        /// </summary>
        public List<string> Names
        {
            // Builds a new list on every call, men first and then women, with original and
            // international entries mixed together and empty entries included.
            get
            {
                List<string> names = new List<string>();
                names.AddRange(Men);
                names.AddRange(Women);

                return names;
            }
        }

        /// <summary>
        /// List of male original names.
        /// </summary>
        public List<string> MenOriginal
        {
            get
            {
                List<string> names = new List<string>();
                for (int i = 0; i < Men.Count; i++)
                {
                    // Even indices only, so this is the original form of each pair. With six
                    // entries it returns indices 0, 2 and 4.
                    if (i % 2 == 0)
                        names.Add(Men[i]);
                }

                return names;
            }
        }

        /// <summary>
        /// List of names for male International.
        /// </summary>
        public List<string> MenInternational
        {
            get
            {
                List<string> names = new List<string>();
                for(int i = 0; i < Men.Count; i++)
                {
                    // Odd indices hold the international form. An empty entry means the pair has
                    // none and is skipped, so this list can be shorter than MenOriginal.
                    if (i % 2 == 1 && Men[i] != string.Empty)
                        names.Add(Men[i]);
                }

                return names;
            }
        }

        /// <summary>
        /// List of names for Womens Original.
        /// </summary>
        public List<string> WomenOriginal
        {
            get
            {
                List<string> names = new List<string>();
                for (int i = 0; i < Women.Count; i++)
                {
                    // Same pairing rule as MenOriginal: even indices only.
                    if (i % 2 == 0)
                        names.Add(Women[i]);
                }

                return names;
            }
        }


        /// <summary>
        /// List of names for Womens International.
        /// </summary>
        public List<string> WomenInternational
        {
            get
            {
                List<string> names = new List<string>();
                for (int i = 0; i < Women.Count; i++)
                {
                    // Same rule as MenInternational: odd indices, with empty entries skipped.
                    if (i % 2 == 1 && Women[i] != string.Empty)
                        names.Add(Women[i]);
                }

                return names;
            }
        }

        /// <summary>
        /// Recomputed on every access. Media entries are matched to this country by ID rather than
        /// by reference.
        /// </summary>
        public List<_MediaData> Media => Lib.Media.Where(x => x.Countries.Any(y => y.ID == ID)).ToList();
    }
}
