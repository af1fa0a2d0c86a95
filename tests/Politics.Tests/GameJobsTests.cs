using System.IO;
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	// The in-game management panels (jobs G1–G19) and the rules they rest on: defeat, victory, loans, autosave, the end screen.
	public class GameJobsTests
	{
		static string SaveFile => Path.Combine(TestGame.Data, "Saves", Instance.Data.ID + ".locgame");

		// G1
		[Fact]
		public void AdvanceTheWeek()
		{
			TestGame.NewStandardGame();
			TestGame.Press("UIGame.Turn");
			Assert.Equal(2, Instance.Turn);
			Assert.Equal(1, Statistics.Data.Turns);
			Assert.True(File.Exists(SaveFile));
			Assert.Contains(Instance.Saves, x => x.ID == Instance.Data.ID && x.Turn == 2);
		}

		// G2
		[Fact]
		public void ReadTheHud()
		{
			TestGame.NewStandardGame();
			TestGame.Press("UIGame.Turn");
			UIGame game = Lib.UI.Game;
			Assert.Equal("2\n" + Instance.Country.Calendar.Year.Date, game.Time.text);
			Assert.Equal(Instance.Country.Budget.ToString(), game.BudgetValue.text);
			Assert.Equal(Instance.Country.Population.ToString(), game.PopulationValue.text);
			Assert.Equal(Instance.Party.Money.ToString(), game.Money.text);
			Assert.Equal(Instance.Party.Voters.ToString("F2"), game.Percentage.text);
			Assert.Equal(Instance.Party.Members.Count.ToString(), game.Members.text);
		}

		// G5
		[Fact]
		public void DonatePartyMoneyToTheState()
		{
			TestGame.NewStandardGame();
			Instance.Party.Money = 40;
			int budget = Instance.Country.Budget;
			float corruption = Instance.Country.Corruption;
			TestGame.Press("UIGame.OpenCountry");
			TestGame.Press("UICountry.Open Budget");
			TestGame.Press("UICountryBudget.Donate");
			Assert.Equal(10, Instance.Party.Money);
			Assert.Equal(budget + 10, Instance.Country.Budget);
			Assert.Equal(corruption - 1, Instance.Country.Corruption);
			Assert.Equal((budget + 10).ToString(), Lib.UI.Game.BudgetValue.text);
			Assert.True(File.Exists(SaveFile));
		}

		// G7
		[Fact]
		public void LaunderBlackMoney()
		{
			TestGame.NewStandardGame();
			Instance.Party.Black = 40;
			int money = Instance.Party.Money;
			float corruption = Instance.Country.Corruption;
			TestGame.Press("UIGame.OpenParty");
			TestGame.Press("UIParty.Open Black");
			TestGame.Press("UIPartyBlack.Wash");
			Assert.Equal(40 - 30, Instance.Party.Black);
			Assert.Equal(money + 10, Instance.Party.Money);
			Assert.Equal(corruption + 2, Instance.Country.Corruption);
			Assert.True(File.Exists(SaveFile));
		}

		// G18
		[Fact]
		public void PauseResumeAndExitToTheMenu()
		{
			TestGame.NewStandardGame();
			TestGame.Press("UIGame.Pause");
			Assert.True(Lib.UI.Pause.gameObject.activeSelf);
			TestGame.Press("UIPause.Resume");
			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			Assert.False(Lib.UI.Pause.gameObject.activeSelf);
			TestGame.Press("UIGame.Pause");
			int id = Instance.Data.ID;
			TestGame.Press("UIPause.Exit");
			Assert.Null(Instance.Data);
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
			Assert.False(Lib.UI.Game.gameObject.activeSelf);
			Assert.Contains(Instance.Saves, x => x.ID == id);
			Assert.True(File.Exists(Path.Combine(TestGame.Data, "Saves", id + ".locgame")));
		}

		// G6
		[Fact]
		public void TakeAndRepayABankLoan()
		{
			TestGame.NewStandardGame();
			int money = Instance.Party.Money;
			TestGame.Press("UIGame.OpenParty");
			TestGame.Press("UIParty.Open Money");
			TestGame.Press("UIBankElement.Button");
			Assert.Equal(money + 50, Instance.Party.Money);
			Assert.Equal(60, Assert.Single(Instance.Party.Credits).Debt);
			Assert.Equal("60", Lib.UI.Game.Party.Money.BankDirectory.GetComponentInChildren<UIBankElement>().Money.text);
			TestGame.Press("UIBankElement.Button");
			Assert.Empty(Instance.Party.Credits);
			Assert.Equal(money - 10, Instance.Party.Money);
		}

		[Fact]
		public void LoansAreRepaidWeekly()
		{
			TestGame.NewStandardGame();
			_Research.Add(new _Research(Lib.Researches[2]), _Research.AddMode.Game);
			Instance.Party.Credits.Add(new _Bank(Lib.Banks[0]));
			Instance.Country.Credits.Add(new _Bank(Lib.Banks[1]));
			int balance = Instance.Party.MoneyBalance, budgetBalance = Instance.Country.BudgetBalance;
			Assert.Equal(-2, Instance.Party.MoneyCredit);
			Assert.Equal(-4, Instance.Country.BudgetCredit);
			TestGame.Press("UIGame.Turn");
			Assert.Equal(58, Instance.Party.Credits[0].Debt);
			Assert.Equal(116, Instance.Country.Credits[0].Debt);
			Instance.Party.Credits[0].Debt = 2;
			Instance.Country.Credits[0].Debt = 4;
			TestGame.Press("UIGame.Turn");
			Assert.Empty(Instance.Party.Credits);
			Assert.Empty(Instance.Country.Credits);
		}
	}
}
