using System;

namespace Politics
{
    [Serializable]
    public class _Yearbook : _Alert
    {
        internal _Year Year;

        internal bool released;

        public _Yearbook(_Year year)
        {
            Year = year;
        }

        /// <summary>
        /// Release the yearbook of the year which ends.
        /// </summary>
        internal void Release()
        {
            released = true;
            Add(this);
        }
    }
}
