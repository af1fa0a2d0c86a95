/*
 * Pairs two numbers that are passed to UI.Sprite, and offers helpers that choose a sprite by the
 * sign of a value.
 */
using System;
using UnityEngine;

namespace Politics
{
    /// <summary>
    /// Small visual representation of a concept.
    /// </summary>
    [Serializable]
    public class _Icon
    {
        internal enum Media { TrendResearch = 0, Research = 1 }
        internal enum Menu { TurnVictory = 1, TurnFailure = 1, TurnEmpty = 2, TurnActive = 3, TurnLocked = 4 }

        public int ID;

        public int Position;

        public _Icon(int a, int b)
        {
            ID = a;
            Position = b;
        }

        public Sprite Sprite => UI.Sprite(ID, Position);

        internal static Sprite Happiness(float a)
        {
            // There are three outcomes: 0 gives position 1, a positive value gives 0 and a
            // negative value gives 2.
            if (a == 0)
                return UI.Sprite(2, 1);
            else if (a > 0)
                return UI.Sprite(2, 0);
            else
                return UI.Sprite(2, 2);
        }

        internal static Sprite Budget(float a)
        {
            // Zero counts as non-negative here and in Research and Money, unlike Happiness, which
            // has its own sprite for 0.
            return a >= 0 ? UI.Sprite(1, 0) : UI.Sprite(1, 1);
        }

        internal static Sprite Research(float a)
        {
            return a >= 0 ? UI.Sprite(18, 1) : UI.Sprite(18, 2);
        }

        internal static Sprite Money(float a)
        {
            return a >= 0 ? UI.Sprite(14, 2) : UI.Sprite(14, 4);
        }
    }

    public class _IconData : _Data
    {
        /// <summary>
        /// Graphic files with random frames.
        /// </summary>
        public System.Collections.Generic.List<Sprite> Sprites;
    }
}
