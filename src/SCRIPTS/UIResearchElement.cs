/*
 * A list row for one research: its name, an optional parameter icon and one of three detail fields
 * chosen by Mode. Open shows a UIResearch window for it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Politics
{
 public class UIResearchElement : UIElement
 {
 // PROPERTIES
 [NonSerialized]
 internal _Research Research;
 [NonSerialized]
 internal int Mode;

 public Image Icon;
 public Text Name;
 public GameObject Date;
 public Text DateValue;
 public Image Happiness;
 public GameObject Percentage;
 public Text PercentageValue;
 public GameObject Time;
 public Text TimeValue;

 internal override void RefreshStart()
 {
  if (Research.Data.Parameter)
  {
   Happiness.enabled = true;
   Happiness.sprite = Research.Data.Parameter.Sprite;
  }
  else
  Happiness.enabled = false;

  // Mode 0 shows the researched date, only when TurnResearched is above 1. Mode 1 shows the total
  // time. Mode 2 shows progress over time, such as 3/8.
  switch (Mode)
  {
   case 0:
   if (Research.TurnResearched > 1)
   {
    Date.SetActive(true);
    _Week week = Instance.Country.Calendar.GetWeek(Research.TurnResearched);
    DateValue.text = @"" + week.ID + "." + week.Year.Date;
   }
   break;

   case 1:
   Time.SetActive(true);
   TimeValue.text = Research.Time.ToString();
   break;

   case 2:
   Percentage.SetActive(true);
   PercentageValue.text = @"" + Research.Progress + "/" + Research.Time;
   break;
  }

  RefreshLanguage();
 }

 internal override void RefreshLanguage()
 {
  Name.text = Language.Researches[Research.ID];
 }

 public void Open()
 {
  // Nothing opens while the host window already has a child window in its list.
  if (Window.Windows.Count > 0)
  return;

  UIResearch window = Instantiate(Lib.Prefab.Research, Window.Transform, false);
  Window.Windows.Add(window);

  window.Research = Research;
  window.Open(Window);
 }
 }
}
