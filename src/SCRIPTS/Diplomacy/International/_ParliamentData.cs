/*
 * Per-country sprites, colours and offsets for the chamber scene. _Parliament.Create,
 * _Plenary.Create and _Parliament.Reset read them to set the walls, row bands and vote images.
 */
using UnityEngine;

namespace Politics
{
    public class _ParliamentData : MonoBehaviour
    {
        public Sprite Parliament;
        public Sprite Top;
        public Sprite Top2;
        public float Top2Offset;
        public float CountryValuesOffset;
        public Color CountryValuesColor;

        public Color CountryPositive;
        public Color CountryNegative;

        public Sprite Front;
        public Sprite Back;
        public Sprite Right;
        public Sprite Left;
        public Sprite Up;
        public Sprite PresidentFront;
        public Sprite PresidentBack;

        public Sprite Seat;
        public Sprite Vote;
        public Sprite VoteDefault;
    }
}
