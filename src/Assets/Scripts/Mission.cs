/*
 * Tracks a party's missions from proposal to completion or failure. Static handlers (OnTurn,
 * OnElection, OnVoteLaw) are driven by game events; each checks the player party's active missions
 * against that mission's ID-specific condition and calls Complete, or ends the game through
 * Instance.Data for victory missions. Add builds and registers a mission and sets its rewards.
 * CalcVoters works out a voter payoff, and some branches also change world state. The _Mission
 * object keeps only its ID and reads its static definition back from Lib.Missions on each access
 * through Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Politics.Instance;
using Random = UnityEngine.Random;
using System.Xml.Serialization;

namespace Politics{
public class _MissionData : _Data{
/// <summary>
/// Static definition of a mission. Time seeds _Mission.Turns, and Money and Black are the default
/// completion rewards that Add copies.
/// </summary>
public string Description;
public int Order = 0;
public _Mission._Type Type = _Mission._Type.Time;
public _Mission._Plan Plan = _Mission._Plan.System;
public _Ideology[] Ideologies = null;
public _ResearchData Research = null;
public int Time = 0;
public int Money = 0;
public int Black = 0;
}

//Mission
[Serializable]public class _Mission:_Alert{
internal const string Name = "_Mission";
internal _Status Status = _Status.Proposal;
internal int Turns = 0;
internal int turnStarted = 0;
internal int turnCompleted = 0;
internal float Voters = 0;
internal int Money = 0;
internal int Black = 0;
internal List<int> intData;

internal _ElementSettings Settings = null;

internal int ID;

internal _Mission(_MissionData d, bool open):base(){
ID = d.ID;
// Data looks up Lib.Missions[ID], so ID must be assigned before this line.
Turns = Data.Time;

// When open is true, a UIMission window is created, registered in Game.Windows and bound to this
// mission. Add and GetAvailable pass false, so no window is built for them.
if(open){
UIMission window = UnityEngine.Object.Instantiate(Lib.Prefab.Mission, Game.WindowsDirectory, false);
Game.Windows.Add(window);
window.Mission = this;
window.Open(Game);
}
}

internal static void Add(int id, bool alert){
if(!Lib.Missions.ContainsKey(id)){
Log.ERROR("Mission to add doesn't exists");
return;
}



// The new mission is built without a window and passed on with the caller's alert flag.
Add(new _Mission(Lib.Missions[id], false), alert);
return;
}

internal static void Add(_Mission m, bool alert){
// Statement missions are never registered. A second mission with an ID that is already active is
// rejected with a warning.
if(m.Data.Type == _Mission._Type.Statement)return;
if(Party.MissionsActive.Any(x => x.ID == m.ID)){
Log.WARNING("Mission to add has been already added");
return;
}

// Optional missions start as proposals. System and Interview missions are active at once.
switch(m.Data.Plan){
case _Plan.Optional: m.Status = _Status.Proposal; break;
case _Plan.Interview:
case _Plan.System: m.Status = _Status.Active; break;
}

switch(m.ID){
// Mission 5 is dropped when no law can be written, and mission 6 when no law can be removed.
case 5: if(Country.AvailableLawsWrite.Count == 0)return; break;
case 6:
if(Country.AvailableLawsRemove.Count == 0)return;

m.intData = new List<int>();
_Law l = Country.AvailableLawsRemove.RandomOrDefault();
m.intData.Add(l.ID);
var v = 0f;
switch(l.Data.Change){
case _Law._Change.Minimal: v = 30; break;
case _Law._Change.Moderate: v = 40; break;
case _Law._Change.Substantial: v = 50; break;
case _Law._Change.Fundamental: v = 60; break;
case _Law._Change.Radical: v = 70; break;
case _Law._Change.Impossible: v = 80; break;
}

switch(l.Data.Type){
case _Law._Type.SERVICE: break;
case _Law._Type.TAX: v *= 1.25f; break;
case _Law._Type.CONSTITUTIONAL: v *= 1.4f; break;
}

if(l.Data.Person[0] < 0)v *= 1.05f;

m.Black = (int)v;
break;

default:
m.Money = m.Data.Money;
m.Black = m.Data.Black;
break;
}


// With alert set, the mission is also passed to the one-argument Add overload.
Party.Missions.Add(m);
if(alert)Add(m);
}

/// <summary>
/// Returns the voter gain for a mission. Cases 15, 16, 2, 19 and 20 also change competitor voters,
/// party relations, presidential popularity, corruption or ideology strength, so each call applies
/// those effects again.
/// </summary>
internal static float CalcVoters(_Mission m){
float v = 0;

_Party p;
switch(m.ID){

case 13: v = _Random.Range(2f, 3f); break;

//Prosperity
case 3:
// The reward follows the bucket index that _Math.Switch gives for Difference against multiples of
// Step. Indices 2 to 5 map to 0.8 to 2.2, and anything else gives 0.5.
switch(_Math.Switch(m.Settings.Difference, m.Settings.Step, m.Settings.Step*2, m.Settings.Step*3, m.Settings.Step*4, m.Settings.Step*5)){
default: v = 0.5f; break;
case 2: v = 0.8f; break;
case 3: v = 1.2f; break;
case 4: v = 1.7f; break;
case 5: v = 2.2f; break;
}
break;

//Happiness
case 4:
switch(m.Settings.Difference){
default: v = 1; break;
case 2: v = 2; break;
case 3: v = 3; break;
case 4: v = 4; break;
case 5: v = 5; break;
}
break;

case 5: v = _Random.Range(1f, 1.8f); break;

case 14: v = _Random.Range(.8f, 1.6f); break;

//Kill member
case 15:
p = Party.Competitors.First(x => x.ID == m.Settings.Data[0]);
v = _Random.Range(p.Voters*0.01f, p.Voters*0.03f);
p.RemoveVoters(v);
Country.RelationsParties.Set(Party, p, -3);
break;

case 16:
Country.Parliament.Government.President.Popularity.RemovePoints(3);
Country.RelationsParties.Set(Party, Country.Parliament.Government.President.Party, -7);
Country.AddCorruption(3);
Country.Parliament.Government.President.Party.RemoveVoters(_Random.Range(.1f, .8f));
break;
//Team up
case 2:
p = Party.Competitors.First(x => x.ID == m.Settings.Data[0]);
v = _Random.Range(p.Voters*0.01f, p.Voters*0.03f);
p.AddVoters(v);
Country.RelationsParties.Set(Party, p, 3);
break;

case 19:
// Later matches overwrite earlier ones. An ideology outside the top three leaves v at 0. The
// party's own Number for that ideology grows but stops at 3.
if(Country.RankIdeologies[0].ID == m.Settings.Data[0])v = _Random.Range(.3f, .8f);
if(Country.RankIdeologies[1].ID == m.Settings.Data[0])v = _Random.Range(.2f, .6f);
if(Country.RankIdeologies[2].ID == m.Settings.Data[0])v = _Random.Range(.1f, .4f);
if(Party.Ideologies.Find(x => x.ID == m.Settings.Data[0]).Number < 3)Party.Ideologies.Find(x => x.ID == m.Settings.Data[0]).Number++;
break;

case 20:
// The party's current stance on the ideology decides the gain or loss (from +0.7 down to -0.7).
// The stance then drops by one but no lower than -2. Case 20 returns v = 0.
switch(Party.Ideologies.Find(x => x.ID == m.Settings.Data[0]).Number){
case -3: Party.AddVoters(.7f); break;
case -2: Party.AddVoters(.5f); break;
case -1: Party.AddVoters(.3f); break;
case 0: break;
case 1: Party.RemoveVoters(.3f); break;
case 2: Party.RemoveVoters(.5f); break;
case 3: Party.RemoveVoters(.7f); break;
}

if(Party.Ideologies.Find(x => x.ID == m.Settings.Data[0]).Number > -2)
Party.Ideologies.Find(x => x.ID == m.Settings.Data[0]).Number--;
break;

default: Log.WARNING("No mission id found"); break;
}

// Interviews from the previous 50 turns dampen the result. Each one whose mission is active, and
// each one for this same mission ID, multiplies v by 0.85. Example: two active ones plus one
// repeat give v × 0.85³ ≈ 0.61 v.
var Interviews = Party.Country.Calendar.GetElements<_Interview>(Instance.Turn-50, Instance.Turn-1).Select(x => x.Mission).ToList();

for(int i = 0; i < Interviews.Count(x => x.Status == _Status.Active); i++)v *= .85f;
for(int i = 0; i < Interviews.Count(x => x.ID == m.ID); i++)v *= .85f;
return v;
}

public enum _Plan{System, Interview, Optional}
public enum _Type{Time, Action, Statement, Victory}
public enum _Status{Proposal, Active, Completed, Failed}

internal _MissionData Data{ get{return Lib.Missions[ID];} }
/// <summary>
/// Lists fresh, windowless missions with an Interview plan whose research the country already has
/// and whose Requirements pass.
/// </summary>
internal static List<_Mission> GetAvailable(){
var missions = new List<_Mission>();

foreach(_MissionData d in Lib.Missions.Values)
if(Country.Researches.Any(x => x.ID == d.Research.ID) && Requirements(d) && d.Plan == _Plan.Interview)missions.Add(new _Mission(d, false));

return missions;
}

/// <summary>
/// True only while no active mission shares this ID.
/// </summary>
internal bool Listed{get{if(Party.MissionsActive.Any(x => x.ID == ID))return false; return true;}}

internal static void OnTurn(){
var additer = new List<_MissionData>();
foreach(_Mission m in Party.MissionsActive){switch(m.Data.ID){

//Prosperity
case 3: if(Country.Budget >= m.Settings.Value)Complete(m); break;
//Happiness
case 4: if(Country.Happiness >= m.Settings.Value)Complete(m); break;

//World domination
case 7:
// Cases 7, 12, 17, 18, 21 and 22 share one pattern. When the world leader in population (1000 or
// 2000) or in points (100, 200, 300 or 50) reaches the threshold, the game ends with Victory if
// that leader is this country and with Failure otherwise.
if(Instance.World.RankPopulation.FirstOrDefault().Population >= 1000){
if(Instance.World.RankPopulation.FirstOrDefault() == Country){
Instance.Data.Complete(_CompleteType.Victory, 4);
m.Status = _Status.Completed;
}else{
Instance.Data.Complete(_CompleteType.Failure, 4);
m.Status = _Status.Failed;
}
}
break;

//Acquire total power
case 10:
// Runs only when every plenary seat is filled and all of them belong to one party. The game is won
// if that party is the player's and lost otherwise.
if(!Country.Parliament.Plenary.Seats.Any(x => x.Person == null)){
var par = Country.Parliament.Plenary.Seats.First().Person.Party.ID;
if(Country.Parliament.Plenary.Seats.All(x => x.Person.Party.ID == par)){
if(par == Party.ID){
Instance.Data.Complete(_CompleteType.Victory, 4);
m.Status = _Status.Completed;
}else{
Instance.Data.Complete(_CompleteType.Failure, 4);
m.Status = _Status.Failed;
}
}

}
break;

case 12:
if(Instance.World.RankPoints.FirstOrDefault().Points >= 100){
if(Instance.World.RankPoints.FirstOrDefault() == Country){
Instance.Data.Complete(_CompleteType.Victory, 4);
m.Status = _Status.Completed;
}else{
Instance.Data.Complete(_CompleteType.Failure, 4);
m.Status = _Status.Failed;
}
}
break;

case 17:
if(Instance.World.RankPoints.FirstOrDefault().Points >= 200){
if(Instance.World.RankPoints.FirstOrDefault() == Country){
Instance.Data.Complete(_CompleteType.Victory, 4);
m.Status = _Status.Completed;
}else{
Instance.Data.Complete(_CompleteType.Failure, 4);
m.Status = _Status.Failed;
}
}
break;

case 18:
if(Instance.World.RankPoints.FirstOrDefault().Points >= 300){
if(Instance.World.RankPoints.FirstOrDefault() == Country){
Instance.Data.Complete(_CompleteType.Victory, 4);
m.Status = _Status.Completed;
}else{
Instance.Data.Complete(_CompleteType.Failure, 4);
m.Status = _Status.Failed;
}
}
break;

case 21:
if(Instance.World.RankPoints.FirstOrDefault().Points >= 50){
if(Instance.World.RankPoints.FirstOrDefault() == Country){
Instance.Data.Complete(_CompleteType.Victory, 4);
m.Status = _Status.Completed;
}else{
Instance.Data.Complete(_CompleteType.Failure, 4);
m.Status = _Status.Failed;
}
}
break;

case 22:
if(Instance.World.RankPopulation.FirstOrDefault().Population >= 2000){
if(Instance.World.RankPopulation.FirstOrDefault() == Country){
Instance.Data.Complete(_CompleteType.Victory, 4);
m.Status = _Status.Completed;
}else{
Instance.Data.Complete(_CompleteType.Failure, 4);
m.Status = _Status.Failed;
}
}
break;

}}

foreach(var i in additer)Add(i.ID, true);
}

internal static void OnElection(){
foreach(var m in Party.MissionsActive){
switch(m.ID){
// Mission 1 completes at an election once the party holds at least one lawmaker seat.
case 1: if(Party.Lawmakers.Count > 0)Complete(m); break;
}
}
}

internal static void OnVoteLaw(_VoteLaw vote, bool approved){
foreach(var m in Party.MissionsActive){
switch(m.ID){

// Mission 5 needs an approved SERVICE law written by a member of the player's party. Mission 6
// needs approved removal of the law stored in intData[0].
case 5: if(vote.Law.Data.Type == _Law._Type.SERVICE && vote.Person.Party == Party && vote.Mode == _Law._Mode.Write && approved)Complete(m); break;
case 6: if(vote.Law.ID == m.intData[0] && vote.Mode == _Law._Mode.Remove && approved)Complete(m); break;

case 13:
// For mission 13, an approved new TAX law costs voters, and an approved TAX removal completes it.
if(vote.Law.Data.Type == _Law._Type.TAX)switch(vote.Mode){
case _Law._Mode.Write: if(approved)Party.RemoveVoters(_Random.Range(.3f, .8f)); break;
case _Law._Mode.Remove: if(approved)Complete(m); break;
}
break;
}
}
}

internal static void Complete(_Mission m){
// Only Time and Action missions pay Money, Black and queued voters. Victory and Statement missions
// skip straight to the status change.
switch(m.Data.Type){
case _Mission._Type.Victory: break;
case _Mission._Type.Time:
case _Mission._Type.Action:
Party.AddMoney(m.Money);
Party.AddBlack(m.Black);

var tickets = new List<float>();
switch(m.ID){
case 1: break;

default:
// Every mission except 1 also queues the four follow-up shares 0.2, 0.15, 0.1 and 0.05. Mission 1
// gets only the base 0.8.
tickets.Add(.2f);
tickets.Add(.15f);
tickets.Add(.1f);
tickets.Add(.05f);
break;
}

Party.AddVotersQueue(.6f + .2f, tickets.ToArray());
break;
}

// The status is stamped and the mission is passed to the one-argument Add.
m.Status = _Status.Completed;
m.turnCompleted = Instance.Turn;
Add(m);
}

internal static void Failure(_Mission m){
m.Status = _Status.Failed;
Add(m);

float d = _Math.Linear(Country.Data.Naivety, 20, 60, 1, 1.5f, true);

Party.RemoveVoters(m.Voters*_Random.Range(d - .35f, d + .35f));
}

/// <summary>
/// Mission 14 needs party lawmakers and mission 16 needs a sitting president. Every other ID
/// passes.
/// </summary>
internal static bool Requirements(_MissionData m){switch(m.ID){
case 14: if(Party.Lawmakers.Count > 0)return true; return false;
case 16: if(Country.Parliament.Government.President != null)return true; return false;

default: return true;
}}
}}
