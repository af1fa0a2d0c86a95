/*
 * Delegate type for callbacks that receive a _Trend and return nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    internal delegate void _TrendFunc (_Trend trend);
}
