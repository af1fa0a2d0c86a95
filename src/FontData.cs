using UnityEngine;

namespace Politics
{
    /// <summary>
    /// Data with custom fonts.
    /// </summary>
    public class _FontData : _Data
    {
        public Font Normal;
        /// <summary>
        /// Language.Bold reads this field from the current language's Script.
        /// </summary>
        public Font Bold;
    }
}
