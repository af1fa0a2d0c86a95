/*
 * Computes a country parameter as the smaller of supply (from active laws and events) and demand
 * (from country data, population tiers and ideologies).
 */
using System;
using System.Linq;
using UnityEngine;
using static Politics.Instance;
using System.Xml.Serialization;

namespace Politics{
public class _ParameterData : _Data{
public Sprite Sprite;
public Sprite SpriteNegative;
public Sprite SpritePoints;

public _ResearchData Research = null;
}

[Serializable]
public class _Parameter{
[NonSerialized]
internal _Country Country;
public int Number = 0;
public int ID = 0;

public _Parameter(_ParameterData d, _Country c){
ID = d.ID;
Country = c;
}

internal int Value{get{return Mathf.Min(Supply, Demand);}}

internal int Supply{get{
var result = 0;

// Laws and events with an empty parameter array add nothing. A non-empty array must contain an
// entry for this ID, because First throws otherwise.
foreach(var e in Country.LawsActive)
if(e.Data.Parameters.Length > 0)result += e.Data.Parameters.First(x => x.ID == ID).Number;

foreach(var e in Country.EventsActive)
if(e.parameters.Length > 0)result += e.parameters.First(x => x.ID == ID).Number;

return result;
}}

internal int Demand{get{
var result = Country.Data.Demands.Count(x => x.ID == ID);
switch(ID){
// Parameters 8 and 9 add a population-tier bonus from _Math.Switch, with thresholds that differ
// between the two.
case 8: result += _Math.Switch(Country.Population, 50, 120, 250, 400, 600); break;
case 9: result += _Math.Switch(Country.Population, 70, 150, 300, 450, 700); break;
}

// Each occurrence of this ID in an ideology's Demands adds one.
foreach(var e in Country.Ideologies)
if(e.Demands.Any(x => x == ID))foreach(var i in e.Demands.Where(x => x == ID))result++;

return result;
}}

/// <summary>
/// Lib.Parameters is read at ID-1, so parameter IDs are 1-based.
/// </summary>
internal _ParameterData Data{get{return Lib.Parameters[ID-1];}}
}}
