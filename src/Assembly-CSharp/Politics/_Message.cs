using System;
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
    [Serializable]
    public class _Message : _Alert
    {
        #region Constants
        internal const string Name = "_Message";
        #endregion

        internal int ID;

        internal bool Red;

        /// <summary>
        /// List with values to replace in text pattern.
        /// </summary>
        internal List<int> Data;

        /// <summary>
        /// Data stays null until it is set; Add fills it.
        /// </summary>
        public _Message(int id)
        {
            ID = id;
        }

        /// <summary>
        /// Add new message.
        /// </summary>
        internal static void Add(int id, params int[] idData)
        {
            // The message is stored in the party's message list and also passed to _Alert.Add.
            _Message a = new _Message(id);
            a.Data = idData.ToList();

            Instance.Party.Messages.Add(a);
            _Alert.Add(a);
        }
    }
}
