/*
 * A list row that shows a person's name, icon, stats and leader, president and busy markers;
 * selecting it opens a UIPerson window for that person.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
 public class UIPersonElement : UIElement
 {
 // PROPERTIES
 [NonSerialized]
 internal _Person Person;
 [NonSerialized]
 internal Action Action;

 public Text Name;
 public Image Icon;
 public Button Button;
 public Text Popularity;
 public Text Experience;
 public Text Loyalty;
 public Image Leader;
 public Image President;
 public Image Busy;

 internal override void RefreshStart()
 {
  Name.text = Person.Name;

  // Select calls Action, so RefreshStart must run before Select.
  Action = Open;

  Icon.sprite = Person.Sprite;

  if (Person.Size > 0)
  Icon.rectTransform.localScale = new Vector3(1, 1, 1) * Person.Size;

  Popularity.text = Person.Popularity.Value.ToString();
  Experience.text = Person.Experience.Value.ToString();
  Loyalty.text = Person.Loyalty.Value.ToString();

  if (Person.Leader)
   Leader.enabled = true;
  else
   Leader.enabled = false;

  if (Person.Degree == _Person._Degree.President)
   President.enabled = true;
  else
   President.enabled = false;

  if (Person.Busy > 0)
  {
   Busy.enabled = true;
   Busy.sprite = Person.BusySprite;
  }
  else
  Busy.enabled = false;
 }

 public void Open()
 {
  // Only one child window may be open at a time; a select while any child window is open does
  // nothing.
  if (Window.Windows.Count > 0)
  return;

  UIPerson window = Instantiate(Lib.Prefab.Person, Window.Transform, false);

  // The window is registered before Open, so later selects are ignored while it stays in the list.
  Window.Windows.Add(window);

  window.Person = Person;
  window.Open(Window);
 }

 public void Select()
 {
  Action();
 }
 }
}
