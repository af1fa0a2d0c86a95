/*
 * Contract exposing a read-only array of parameters plus integer budget, happiness, research,
 * money and black values that implementers report.
 */
using UnityEngine;

namespace Politics
{
    public interface IChanges
    {
        _Parameter[] parameters
        {
            get;
        }

        int budget
        {
            get;
        }

        int happiness
        {
            get;
        }

        int research
        {
            get;
        }

        int money
        {
            get;
        }

        int black
        {
            get;
        }
    }
}
