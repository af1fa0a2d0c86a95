/*
 * Defines an organisation: static data holds its type and flag, and the runtime object starts with
 * one random ideology and one person.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Politics.Instance;
using System.Xml.Serialization;

namespace Politics{
public class _OrganisationData : _Data{

public _Organisation._Type Type;
public Sprite Flag;

}

[Serializable]
public class _Organisation: _Group{

public enum _Type{International, National}

/// <summary>
/// Lib.Organizations is read at ID-1, so organisation IDs are 1-based and contiguous.
/// </summary>
internal _OrganisationData Data{ get{return Lib.Organizations[ID-1];} }

internal List<_Person> Persons;
internal int ID;

internal _Organisation(_OrganisationData d): base(){
ID = d.ID;

Ideologies = new List<_Ideology>();
// Each organisation starts with one ideology picked at random, created with 0 as its first
// argument, and one person built from a random country's data.
Ideologies.Add(new _Ideology(0, _RandomExtension.Random<_IdeologyData>(Lib.Ideologies)));

Persons = new List<_Person>();
Persons.Add(new _Person(this, _RandomExtension.Random<_CountryData>(Lib.Countries.Values)));
}

}}
