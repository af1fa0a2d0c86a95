using System;
using System.Linq;

namespace Politics
{
    [Serializable]
    public class _Hint : _Alert
    {
        #region Constants
        internal const string Name = "_Hint";
        #endregion

        internal readonly int ID;

        internal _Hint(_HintData d)
        {
            ID = d.ID;
        }

        /// <summary>
        /// IDs are one-based, so ID 1 reads Lib.Hints[0].
        /// </summary>
        internal _HintData Data => Lib.Hints[ID - 1];

        /// <summary>
        /// Open hint.
        /// </summary>
        /// <param name="id">_HintData unique identifier.</param>
        internal static void Add(int id)
        {
            // Verify if it is a new hint.
            // Verify if it is active hint.

            if (Settings.Data.Help && Lib.Hints.Any(x => x.ID == id))
            {
                _HintData hint = Lib.Hints.First(x => x.ID == id);
                // Shown only if the player has not closed this hint before and the party has no
                // open alert for the same hint.
                if (!Settings.Data.Hints.Any(x => x == hint.ID) && 
                    !Instance.Party.Alerts.Where(x => x is _Hint).Any(x => ((_Hint)x).ID == hint.ID))
                    Add(new _Hint(hint));
            }
        }

        internal static void Close(_HintData h)
        {
            // Recording the ID in settings keeps Add from showing this hint again.
            Settings.Data.Hints.Add(h.ID);
        }
    }

    public class _HintData : _Data
    {
        public string Description;

        /// <summary>
        /// String with a line break support.
        /// </summary>
        internal string Text => Description.Replace("$r", "\n");
    }
}
