/*
 * Holds a party's data (acronyms, international names, size, behaviour, colour, country,
 * ideologies, and the laws it backs or opposes) and can derive an uppercase acronym from Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Politics
{
    public class _PartyData : _Data
    {
        public enum _Size { S1, S2, S3, S4, S5 }

        public string Acronym;
        public _Time Time;
        public _PartyData Merge;
        public string NameInternational;
        public string AcronymInternational;
        public int Size;
        public int Behaviour;
        public _ColorData Color;
        public _CountryData Country;
        public _Ideology[] Ideologies;
        public List<_LawData> PositiveLaws;
        public List<_LawData> NegativeLaws;

        public _PartyData() { }

        /// <summary>
        /// Splits Name on whitespace and collects capitals and digits word by word, skipping empty
        /// pieces. For example, 'Union of 5 Regions' takes U, nothing from 'of' or '5', then R,
        /// giving 'UR'.
        /// </summary>
        public string GenerateAcronym()
        {
            string result = string.Empty;
            string[] words = Regex.Split(Name, @"\s");

            foreach(string word in words)
            {
                // The four-character cap is checked only before each word, so a single word full
                // of capitals can push the result past it.
                if(result.Length >= 4) { return result.ToUpper(); }

                if (word.Length > 0)
                {
                    if (word.Any(char.IsUpper))
                    {
                        for (int i = 0; i < word.Length; i++)
                        {
                            if (char.IsUpper(word[i]))
                            {
                                result += word[i];
                            }
                            else if (char.IsNumber(word[i]))
                            {
                                result += word[i];
                            }
                        }
                    }
                    else
                    {
                        // An all-lowercase word gives its first letter only when the name has one
                        // or two words, and gives digits only from its second character on; 'green
                        // party' gives 'GP'.
                        if (words.Length <= 2) { result += word[0]; }

                        for (int i = 1; i < word.Length; i++)
                        {
                            if (char.IsNumber(word[i]))
                            {
                                result += word[i];
                            }
                        }
                    }
                }
            }

            return result.ToUpper();
        }
    }
}
