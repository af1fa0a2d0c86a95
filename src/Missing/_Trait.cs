/*
 * An empty class marked [Serializable], so instances can sit in binary-saved data.
 */
using System;

namespace Politics
{
    [Serializable]
    public class _Trait
    {
    }
}
