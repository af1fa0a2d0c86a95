/*
 * One bank row that lets the player take or repay a loan, for the party in Mode 0 or for the
 * country in Mode 1. Refresh shows the outstanding debt when the bank is already a creditor, and
 * otherwise the loan amount with its cost in brackets. Button takes or repays the loan, then
 * auto-saves.
 */
using System;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

namespace Politics
{
 public class UIBankElement : UIElement
 {
 // PROPERTIES
 [NonSerialized]
 internal _Bank Bank;
 [NonSerialized]
 internal int Mode;

 public Text Name;
 public Text Money;
 public Image MoneyIcon;
 public Button ButtonObject;

 internal override void RefreshStart()
 {
  Refresh();
  RefreshLanguage();
 }

 internal override void Refresh()
 {
  switch (Mode)
  {
   case 0:
   if (Instance.Party.Credits.Any(x => x.ID == Bank.ID))
   {
    MoneyIcon.sprite = UI.Sprite(14, 4);
    Money.text = Bank.Debt + "";
   }
   else
   {
    MoneyIcon.sprite = UI.Sprite(14, 2);
    Money.text = Bank.Data.Money + " (" + Bank.Data.Cost + ")";
   }
   break;

   case 1:
   // Country loans can only be used while the player's party holds the presidency.
   if (Instance.Party.President != null)
    ButtonObject.interactable = true;
   else
    ButtonObject.interactable = false;
   
   if (Instance.Country.Credits.Any(x => x.ID == Bank.ID))
   {
    MoneyIcon.sprite = UI.Sprite(1, 1);
    Money.text = Bank.Debt + "";
   }
   else
   {
    MoneyIcon.sprite = UI.Sprite(1, 0);
    Money.text = Bank.Data.Money + " (" + Bank.Data.Cost + ")";
   }
   break;
  }
 }

 internal override void RefreshLanguage()
 {
  Name.text = Language.Banks[Bank.ID];
 }

 public void Button()
 {
  switch (Mode)
  {
   case 0:
   if (Instance.Party.Credits.Any(x => x.ID == Bank.ID))
   {
    // The party credit is removed and the view refreshed only inside the callback given to
    // RemoveMoney.
    Instance.Party.RemoveMoney(Bank.Debt, () =>
    {
     Instance.Party.Credits.RemoveAll(x => x.ID == Bank.ID);
     Refresh();
     Lib.UI.Game.Party.Money.Refresh();
    });
   }
   else
   {
    // Taking a loan pays the bank's money at once and sets the debt to the bank's total.
    Instance.Party.Credits.Add(Bank);
    Instance.Party.AddMoney(Bank.Data.Money);
    Bank.Debt = Bank.Data.Total;
    Refresh();
    Lib.UI.Game.Party.Money.Refresh();
   }
   break;

   case 1:
   if (Instance.Country.Credits.Any(x => x.ID == Bank.ID))
   {
    // Repayment is refused if it would leave the budget at -200 or lower. Budget 100 with debt 250
    // leaves -150 and is allowed; debt 300 leaves -200 and is refused.
    if (Instance.Country.Budget - Bank.Debt > -200)
    {
     Instance.Country.RemoveBudget(Bank.Debt);
     Instance.Country.Credits.RemoveAll(x => x.ID == Bank.ID);
     Refresh();
     Lib.UI.Game.RefreshCountry();
     Lib.UI.Game.Country.Budget.Refresh();
    }
   }
   else
   {
    Instance.Country.Credits.Add(Bank);
    Instance.Country.AddBudget(Bank.Data.Money);
    Bank.Debt = Bank.Data.Total;
    Refresh();
    Lib.UI.Game.RefreshCountry();
    Lib.UI.Game.Country.Budget.Refresh();
   }
   break;
  }

  Instance.Save(Instance._Type.Auto);
 }
 }
}
