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

		// G19
		[Fact]
		public void EndOfGameContinueAfterVictory()
		{
			TestGame.NewStandardGame();
			_Mission.Add(12, false);
			Instance.Country.Points = 100;
			TestGame.Press("UIGame.Turn");
			Assert.True(Instance.Data.complete);
			Assert.Equal(Instance._CompleteType.Victory, Instance.Data.completeType);
			TestGame.Press("UIGame.Turn");
			Assert.True(Lib.UI.End.gameObject.activeSelf);
			Assert.Equal(Language.System.Victory, Lib.UI.End.Description.text);
			Assert.Equal("2", Lib.UI.End.TurnValue.text);
			TestGame.Press("UIEnd.Continue");
			Assert.True(Instance.Data.completeContinue);
			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			TestGame.Press("UIGame.Turn");
			Assert.Equal(3, Instance.Turn);
		}

		[Fact]
		public void VictoryMissionsEndInVictoryOrFailure()
		{
			TestGame.NewStandardGame();
			_Mission.Add(12, false);
			Instance.Country.Points = 99;
			TestGame.Press("UIGame.Turn");
			Assert.False(Instance.Data.complete);
			Instance.Country.Competitors[0].Points = 100;
			TestGame.Press("UIGame.Turn");
			Assert.Equal(Instance._CompleteType.Failure, Instance.Data.completeType);
			Assert.Equal(_Mission._Status.Failed, Instance.Party.Missions.Find(x => x.ID == 12).Status);
			Assert.Equal(1, Statistics.Data.GameFail);
			Assert.Equal(0, Statistics.Data.GamesWon);
			TestGame.Press("UIGame.Turn");
			Assert.True(Lib.UI.End.ResumeButton.activeSelf);
			Assert.False(Lib.UI.End.ViewButton.activeSelf);
		}

		[Fact]
		public void DefeatWhenThePartyRunsOutOfMoneyOrTheBudgetSinks()
		{
			TestGame.NewStandardGame();
			Instance.Party.Money = 0;
			while (Instance.Party.MoneyBalance > -20) Instance.Party.Credits.Add(new _Bank(Lib.Banks[0]));
			TestGame.Press("UIGame.Turn");
			Assert.Equal(Instance._CompleteType.Defeat, Instance.Data.completeType);
			Assert.Equal(1, Instance.Data.completeID);
			TestGame.Press("UIGame.Turn");
			Assert.Equal(Language.Description.GoalMoney, Lib.UI.End.Message.text);
			Assert.True(Lib.UI.End.ViewButton.activeSelf);
			Assert.False(Lib.UI.End.ResumeButton.activeSelf);
			TestGame.Press("UIEnd.View");
			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			Assert.Equal(2, Instance.Turn);

			TestGame.NewStandardGame();
			Instance.Country.Budget = -299 - Instance.Country.BudgetBalance;
			TestGame.Press("UIGame.Turn");
			Assert.False(Instance.Data.complete);
			Instance.Country.Budget = -300 - Instance.Country.BudgetBalance;
			TestGame.Press("UIGame.Turn");
			Assert.Equal(2, Instance.Data.completeID);
			TestGame.Press("UIGame.Turn");
			int id = Instance.Data.ID;
			TestGame.Press("UIEnd.Exit");
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
			Assert.True(Instance.Saves.Single(x => x.ID == id).complete);
		}

		[Fact]
		public void Probe()
		{
			TestGame.NewStandardGame();
			var sb = new System.Text.StringBuilder();
			foreach (var seat in Instance.Country.Parliament.Plenary.Seats)
				sb.AppendLine(seat.ID + " " + (seat.Person == null ? "-" : seat.Person.Name + " " + seat.Person.Party.Acronym + " " + seat.Person.Degree));
			var gp = Instance.Country.Parliament.Government.SeatPresident;
			sb.AppendLine("pres " + (gp.Person == null ? "-" : gp.Person.Name + " " + gp.Person.Party.Acronym));
			foreach (var m in Instance.Party.Members) sb.AppendLine("member " + m.Name + " " + m.Degree + " " + m.Leader + " " + m.Busy);
			sb.AppendLine("researches " + string.Join(",", Instance.Country.Researches.Select(x => x.ID)) + " current " + Instance.Country.ResearchCurrent?.ID);
			sb.AppendLine("calendar " + string.Join(",", Instance.Country.Calendar.Years[0].Weeks.Where(w => w.Element != null).Select(w => w.ID + ":" + w.Element.GetType().Name)));
			sb.AppendLine("missions " + string.Join(",", Instance.Party.Missions.Select(x => x.ID + ":" + x.Status)));
			sb.AppendLine("messages " + Instance.Party.Messages.Count);
			File.WriteAllText("/tmp/g/probe.txt", sb.ToString());
		}

		// G9
		[Fact]
		public void ManagePoliticians()
		{
			TestGame.NewStandardGame();
			Instance.Party.Money = 500;
			TestGame.Press("UIGame.OpenParty");
			TestGame.Press("UIParty.Open Members");
			_Person hired = Instance.Country.AvailableCitizens[0];
			int cost = hired.CostHire;
			TestGame.Press("Available/PersonBox(Clone)[0]:UIPersonElement.Open");
			TestGame.Press("UIPerson.ButtonHire");
			Assert.Contains(hired, Instance.Party.Members);
			Assert.Equal(500 - cost, Instance.Party.Money);
			TestGame.Press("UIPerson.ButtonLeader");
			Assert.Equal(hired, Instance.Party.Leader);
			int loyalty = hired.Loyalty.Value, money = Instance.Party.Money;
			cost = hired.CostBonus;
			TestGame.Press("UIPerson.ButtonBonus");
			Assert.Equal(loyalty + 1, hired.Loyalty.Value);
			Assert.Equal(money - cost, Instance.Party.Money);
			TestGame.Press("UIPerson.InputName = Ada K.");
			TestGame.Press("UIPerson.Ok");
			Assert.Equal("Ada K.", hired.Name);
			TestGame.Press("UIPerson.ButtonMission");
			Assert.Equal(5, hired.Busy);
			TestGame.Press("UIPerson.Close");
			_Person fired = Instance.Party.Activists.Where(x => !x.Leader).OrderByDescending(x => x.Experience.Value).First();
			TestGame.Press("Activists/PersonBox(Clone)[1]:UIPersonElement.Open");
			TestGame.Press("UIPerson.ButtonFire");
			Assert.DoesNotContain(fired, Instance.Party.Members);
			Assert.Contains(fired, Instance.Party.FormerMembers);
		}

		// G8
		[Fact]
		public void PartyPanel()
		{
			TestGame.NewStandardGame();
			_Mission.Add(1, false);
			_Message.Add(4, 1);
			TestGame.Press("UIGame.OpenParty");
			Assert.True(Lib.UI.Game.Party.isOpen);
			Assert.Equal(Instance.Party.Fullname, Lib.UI.Game.Party.Main.PartyName.text);
			TestGame.Press("UIParty.Open Relations");
			Assert.False(Lib.UI.Game.Party.Main.gameObject.activeSelf);
			TestGame.Press("UIParty.Open Missions");
			TestGame.Press("UIMissionBox.Select");
			Assert.Equal(1, Assert.IsType<UIMission>(Assert.Single(Lib.UI.Game.Party.Windows)).Mission.ID);
			TestGame.Press("UIMission.Close");
			TestGame.Press("UIParty.Open Messages");
			TestGame.Press("UIMessageBox.Open");
			Assert.Equal("Loan repaid", Assert.IsType<UIMessage>(Assert.Single(Lib.UI.Game.Party.Windows)).Subject.text);
			Assert.True(Instance.Party.Messages[0].Red);
			TestGame.Press("UIGame.OpenParty");
			Assert.False(Lib.UI.Game.Party.isOpen);
		}

		// G12
		[Fact]
		public void AcceptOrDeclineAMission()
		{
			TestGame.NewStandardGame();
			float corruption = Instance.Country.Corruption;
			_Mission.Add(6, true);
			Player.Settle();
			TestGame.Press("UIAlertsElement.Open");
			TestGame.Press("UIMission.Accept");
			Assert.Equal(_Mission._Status.Active, Instance.Party.Missions.Single(x => x.ID == 6).Status);
			Assert.Equal(corruption + 5, Instance.Country.Corruption);
			Assert.Empty(Lib.UI.Game.Windows);
			Instance.Party.Missions.Clear();
			_Mission.Add(6, true);
			Player.Settle();
			TestGame.Press("UIAlertsElement.Open");
			TestGame.Press("UIMission.Decline");
			Assert.Empty(Instance.Party.Missions);
			Assert.Equal(corruption + 3, Instance.Country.Corruption);
			Assert.Empty(Instance.Party.Alerts);
		}

		// G13
		[Fact]
		public void ReadAndDeleteAMessage()
		{
			TestGame.NewStandardGame();
			_Message.Add(6, 15);
			Player.Settle();
			TestGame.Press("UIAlertsElement.Open");
			UIMessage window = Assert.IsType<UIMessage>(Assert.Single(Lib.UI.Game.Windows));
			Assert.Equal("Anonymous donation", window.Subject.text);
			Assert.Equal("15", window.MoneyValue.text);
			TestGame.Press("UIMessage.Remove");
			Assert.Empty(Instance.Party.Messages);
			Assert.Empty(Lib.UI.Game.Windows);
		}

		// G14
		[Fact]
		public void CloseAHintForGood()
		{
			TestGame.NewStandardGame();
			Assert.True(Settings.Data.Help);
			_Hint.Add(2);
			Player.Settle();
			TestGame.Press("UIAlertsElement.Open");
			Assert.IsType<UIHint>(Assert.Single(Lib.UI.Game.Windows));
			TestGame.Press("UIHint.Close");
			Assert.Contains(2, Settings.Data.Hints);
			_Hint.Add(2);
			Assert.DoesNotContain(Instance.Party.Alerts, x => x is _Hint);
		}
	}
}
