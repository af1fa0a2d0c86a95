/*
 * Pairs one Color with party, person and lawmaker sprites for each gender, plus an Invert flag.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Politics
{
public class _ColorData : _Data
{
    public Color Color;

    public Sprite Party;
    public Sprite Man;
    public Sprite Woman;
    public Sprite ManLawmaker;
    public Sprite WomanLawmaker;

    public bool Invert;
}
}
