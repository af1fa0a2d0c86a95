/*
 * Shows one research's name, its researched date and what it unlocks. RefreshStart creates one
 * Model1 row under Model1Directory for the optional parameter, then for each bank, media entry,
 * mission, law and poll, in that order, each with an icon and centred localized text.
 */
using System;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

namespace Politics
{
 public class UIResearch : UIWindow
 {
 // PROPERTIES
 [NonSerialized]
 internal _Research Research;

 public Transform Model1Directory;
 public Text Name;
 public Text Date;

 internal override void RefreshStart()
 {
  UIModel1 model1;

  if (Research.Data.Parameter)
  {
   model1 = Instantiate(Lib.Prefab.Model1, Model1Directory, false);
   model1.Icon.sprite = Research.Data.Parameter.Sprite;
   model1.Text.text = Language.Parameters[Research.Data.Parameter.ID];
   model1.Text.alignment = TextAnchor.MiddleCenter;
  }

  foreach (_Bank bank in Research.Banks)
  {
   model1 = Instantiate(Lib.Prefab.Model1, Model1Directory, false);
   model1.Icon.sprite = UI.Sprite(9, 0);
   model1.Text.text = Language.Banks[bank.ID];
   model1.Text.alignment = TextAnchor.MiddleCenter;
  }

  foreach (_MediaData data in Research.Media)
  {
   model1 = Instantiate(Lib.Prefab.Model1, Model1Directory, false);
   model1.Icon.sprite = data.Sprite;
   model1.Text.text = data.Name;
   model1.Text.alignment = TextAnchor.MiddleCenter;
  }

  foreach (_Mission mission in Research.Missions)
  {
   model1 = Instantiate(Lib.Prefab.Model1, Model1Directory, false);
   model1.Icon.sprite = UI.Sprite(6, 1);
   // Mission rows use the first element of the mission's localized text, passed through
   // UIFormat.Remove.
   model1.Text.text = UIFormat.Remove(Language.Missions[mission.ID].Elements[0]);
   model1.Text.alignment = TextAnchor.MiddleCenter;
  }

  // Laws are listed by ascending name length, shortest first.
  foreach (_Law law in Research.Laws.OrderBy(x=> x.Data.Name.Length))
  {
   model1 = Instantiate(Lib.Prefab.Model1, Model1Directory, false);
   model1.Icon.sprite = UILaw.GetIcon(law);
   model1.Text.text = Language.Laws[law.ID].Name;
   model1.Text.alignment = TextAnchor.MiddleCenter;
  }

  foreach (_Poll poll in Research.Polls)
  {
   model1 = Instantiate(Lib.Prefab.Model1, Model1Directory, false);
   model1.Icon.sprite = UI.Sprite(16, 4);
   model1.Text.text = Language.Polls[poll.ID].Elements[0];
   model1.Text.alignment = TextAnchor.MiddleCenter;
  }

  // A date appears only when TurnResearched is above 1, written as the week ID, a dot and the
  // year's date.
  if (Research.TurnResearched > 1)
  {
   _Week week = Instance.Country.Calendar.GetWeek(Research.TurnResearched);
   Date.text = @"" + week.ID + "." + week.Year.Date;
  }
 }

 internal override void RefreshLanguage()
 {
  Name.text = Language.Researches[Research.ID];
  Name.font = Language.Bold;
 }

 public void Help()
 {
 }

 /// <summary>
 /// Removes this window from the game's window list before the base close.
 /// </summary>
 public override void Close()
 {
  Lib.UI.Game.Windows.Remove(this);
  base.Close();
 }
 }
}
