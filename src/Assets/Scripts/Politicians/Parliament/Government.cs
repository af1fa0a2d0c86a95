/*
 * Manages the government's single president seat: it finds the president among party members,
 * draws the seat's images, chair and panel, and handles degree changes when a new president is
 * installed. Initialize must run before Create, since Create fills Seats[0]. Parliament and
 * Directory must be assigned first as well. AddPresident ends by refreshing the plenary, this seat
 * and the game view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.GameObject;
using static Politics.Instance;
using Random = UnityEngine.Random;

namespace Politics{
[Serializable]
public class _Government{
[NonSerialized] internal _Parliament Parliament = null;
[NonSerialized] internal Transform Directory = null;

internal List<_Seat> Seats;

internal _Person President{get{
// The first member found in any party with the President degree. Returns null when none exists.
foreach(_Party p in Parliament.Country.Parties)if(p.Members.Any(x => x.Degree == _Person._Degree.President))return p.Members.Find(x => x.Degree == _Person._Degree.President);
return null;
}}

internal _Seat SeatPresident{get{return Seats.Find(x => x.Type == _Seat._Type.President);}}

internal void Initialize(){
Seats = new List<_Seat>();
for(int i = 0; i < 1; i++)Seats.Add(new _Seat());
}

internal void Create(){
//BACK
var sprite = new GameObject("Back");
sprite.AddComponent<Image>().sprite = Parliament.Country.Data.Parliament.PresidentBack;
sprite.transform.SetParent(Directory, false);
sprite.GetComponent<Image>().raycastTarget = false;
sprite.transform.SetAsLastSibling();
sprite.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
sprite.GetComponent<RectTransform>().localPosition = new Vector3(0, -200, 0);

//FRONT
sprite = new GameObject("Front");
sprite.AddComponent<Image>().sprite = Parliament.Country.Data.Parliament.PresidentFront;
sprite.transform.SetParent(Directory, false);
sprite.GetComponent<Image>().raycastTarget = false;
sprite.transform.SetAsFirstSibling();
sprite.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
sprite.GetComponent<RectTransform>().localPosition = new Vector3(0, -200, 0);

Seats[0].Parliament = Parliament;
Seats[0].Type = _Seat._Type.President;

    Seats[0].Chair = UnityEngine.Object.Instantiate(Game.Seat, Directory, false);
    Seats[0].Chair.Seat = Seats[0];
    Seats[0].Chair.GetComponent<RectTransform>().localPosition = new Vector3(0, -180, 0);
Seats[0].Chair.transform.SetSiblingIndex(1);

Seats[0].Panel = UnityEngine.Object.Instantiate(Game.Panel, Directory, false);
// The president's panel hides its vote control.
Seats[0].Panel.Vote.gameObject.SetActive(false);
Seats[0].Panel.transform.localPosition = new Vector3(0, -222, 0);
Seats[0].Panel.transform.SetParent(Directory, false);
Seats[0].Panel.transform.SetAsLastSibling();
}

internal void AddPresident(_Person p){
if(President != null){
// Re-electing the sitting president only adds 2 loyalty. Otherwise the outgoing president is
// demoted. If their party has lawmakers, the one with the smallest Turn - startLawmaker (the most
// recently seated) becomes an activist and the ex-president takes a lawmaker degree. Otherwise the
// ex-president becomes an activist.
if(President == p){
p.Loyalty.AddPoints(2);
}else{
if(President.Party.Lawmakers.Count > 0){
_Person lawmaker = President.Party.Lawmakers.OrderBy(x => Turn - x.startLawmaker).FirstOrDefault();

lawmaker.Degree = _Person._Degree.Activist;

President.Degree = _Person._Degree.Lawmaker;
}else{
President.Degree = _Person._Degree.Activist;
}


p.AddHistory(3, new int[0]);
}
}

// Only a lawmaker is promoted to President here, and their party then gets AddLawmaker. Any
// incoming person gains 5 loyalty.
if(p.Degree == _Person._Degree.Lawmaker){
p.Degree = _Person._Degree.President;
p.Party.AddLawmaker();
}

p.Loyalty.AddPoints(5);

Parliament.Plenary.Refresh();
Refresh();
Game.Refresh();
}

internal void Load(){
foreach(_Seat e in Seats){
e.Chair.Refresh();
e.Refresh();
}
}

internal void Refresh(){
// With a president, the seat's chair is shown with the party's man or woman sprite. Without one,
// the seat is cleared and the chair image hidden.
if(President != null){
SeatPresident.Person = President;
President.Seat.Chair.GetComponent<Image>().enabled = true;

switch(President.Sex){
case _Person._Sex.Man: President.Seat.Chair.GetComponent<Image>().sprite = President.Party.ColorData.Man; break;
case _Person._Sex.Woman: President.Seat.Chair.GetComponent<Image>().sprite = President.Party.ColorData.Woman; break;
}
}

else {
SeatPresident.Person = null;
SeatPresident.Chair.GetComponent<Image>().enabled = false;
}

SeatPresident.Chair.Refresh();
SeatPresident.Refresh();
}
}}
