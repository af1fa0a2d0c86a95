/*
 * Tests the in-game management panels by pressing their buttons and checking the money, budget,
 * corruption, loans, missions and windows that result, along with the save file and statistics.
 * The helpers start from TestGame.NewStandardGame. Chair maps a plenary seat to its button path,
 * and SeatLawmakers gives every active party a seated lawmaker. NextWeek makes sure exactly one
 * turn passes, and its callback lets a test change the state just before that turn. Victory,
 * defeat and failure are checked both in Instance.Data and on the end screen, which opens on the
 * Turn press after the game completes.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	// The in-game management panels (jobs G1–G19) and the rules they rest on: defeat, victory, loans, autosave, the end screen.
	public class GameJobsTests
	{
		static string Chair(_Seat seat)
		{
			// The chairs form a grid with one row per plenary row. The seat ID gives the row as ID
			// % rows, and the column counted from the far end as ID / rows. With 30 seats in 3
			// rows, seat 7 is in row 1 at index 10 - 1 - 2 = 7.
			int rows = Instance.Country.Parliament.Plenary.Rows.Count, columns = Instance.Country.Parliament.Plenary.Seats.Count / rows;
			return seat.ID % rows + "/Seat(Clone)[" + (columns - 1 - seat.ID / rows) + "]:UIChair.Open";
		}

		static void SeatLawmakers()
		{
			// Gives every active party one lawmaker, then refreshes the plenary once so each of
			// them has a seat.
			foreach (_Party party in Instance.Country.PartiesActive) party.AddLawmaker();
			Instance.Country.Parliament.Plenary.Refresh();
		}

		// Ends the week; a random event that came to this week opens first, as the Turn button does.
		static void NextWeek(Action before = null)
		{
			int turn = Instance.Turn;
			// A due element that is not yet checked takes the first Turn press, which only opens
			// it. The second press then ends the week, and the callback runs between the two.
			if (Instance.Country.Calendar.Week.Element != null && !Instance.Country.Calendar.Week.Element.Checked) TestGame.Press("UIGame.Turn");
			before?.Invoke();
			TestGame.Press("UIGame.Turn");
			Assert.Equal(turn + 1, Instance.Turn);
		}

		/// <summary>
		/// The save file for the current game, named after its ID, in the Saves folder under the
		/// test data folder.
		/// </summary>
		static string SaveFile => Path.Combine(TestGame.Data, "Saves", Instance.Data.ID + ".locgame");

		// G1
		[Fact]
		public void AdvanceTheWeek()
		{
			TestGame.NewStandardGame();
			TestGame.Press("UIGame.Turn");
			Assert.Equal(2, Instance.Turn);
			// The first week passed counts one turn in the statistics, writes the save file, and
			// lists the save at turn 2.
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
			// The time text is the turn number, a newline, then the year's date.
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
			// The donation takes 30 of the party's 40 but adds only 10 to the budget, and it
			// lowers corruption by 1.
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
			// Laundering takes 30 black money, gives 10 clean money, and adds 2 to corruption.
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
			// Exiting from the pause menu clears the current game but keeps its save.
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
			// The loan adds 50 with a debt of 60, and repaying it at once takes the full 60,
			// leaving 10 less than before.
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
			Instance.Party.Credits.Add(new _Bank(Lib.Banks[0]));
			Instance.Country.Credits.Add(new _Bank(Lib.Banks[1]));
			// The first bank's loan repays 2 a week and the second's 4, so the debts fall from 60
			// to 58 and from 120 to 116.
			Assert.Equal(-2, Instance.Party.MoneyCredit);
			Assert.Equal(-4, Instance.Country.BudgetCredit);
			NextWeek();
			Assert.Equal(58, Instance.Party.Credits[0].Debt);
			Assert.Equal(116, Instance.Country.Credits[0].Debt);
			// With each debt set to exactly one week's payment, the next week clears both loans.
			Instance.Party.Credits[0].Debt = 2;
			Instance.Country.Credits[0].Debt = 4;
			NextWeek();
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
			NextWeek();
			Assert.True(Instance.Data.complete);
			Assert.Equal(Instance._CompleteType.Victory, Instance.Data.completeType);
			// The game completes during the week, but the end screen only opens on the next Turn
			// press.
			TestGame.Press("UIGame.Turn");
			Assert.True(Lib.UI.End.gameObject.activeSelf);
			Assert.Equal(Language.System.Victory, Lib.UI.End.Description.text);
			Assert.Equal("2", Lib.UI.End.TurnValue.text);
			TestGame.Press("UIEnd.Continue");
			Assert.True(Instance.Data.completeContinue);
			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			// The callback sets the budget so that it lands at exactly -300 after the week's
			// balance. That defeats even a game that is being continued, and the end screen then
			// offers no Continue.
			NextWeek(() => Instance.Country.Budget = -300 - Instance.Country.BudgetBalance);
			TestGame.Press("UIGame.Turn");
			Assert.True(Lib.UI.End.gameObject.activeSelf);
			Assert.Throws<ArgumentException>(() => Player.Press("UIEnd.Continue"));
		}

		[Fact]
		public void VictoryMissionsEndInVictoryOrFailure()
		{
			TestGame.NewStandardGame();
			Instance.Country.Points = 49;
			NextWeek();
			Assert.False(Instance.Data.complete);
			// The score of 49 alone ends nothing. A rival reaching 50 fails the game and the
			// victory mission.
			NextWeek(() => Instance.Country.Competitors[0].Points = 50);
			Assert.Equal(Instance._CompleteType.Failure, Instance.Data.completeType);
			Assert.Equal(_Mission._Status.Failed, Instance.Party.Missions.Find(x => x.ID == Instance.Data.Missions[0]).Status);
			Assert.Equal(1, Statistics.Data.GameFail);
			Assert.Equal(0, Statistics.Data.GamesWon);
			TestGame.Press("UIGame.Turn");
			Assert.True(Lib.UI.End.ResumeButton.activeSelf);
			Assert.False(Lib.UI.End.ViewButton.activeSelf);

			TestGame.NewStandardGame();
			_Mission.Add(10, false);
			// Mission 10 is not won while seat 0 stays empty, but it is won once the player holds
			// every seat.
			foreach (_Seat seat in Instance.Country.Parliament.Plenary.Seats.Skip(1)) seat.Person = Instance.Party.AddLawmaker();
			_Mission.OnTurn();
			Assert.False(Instance.Data.complete);
			Instance.Country.Parliament.Plenary.Seats[0].Person = Instance.Party.AddLawmaker();
			_Mission.OnTurn();
			Assert.Equal(Instance._CompleteType.Victory, Instance.Data.completeType);
			Assert.Equal(1, Statistics.Data.GamesWon);
			_Mission.Add(10, false);
			// A competitor holding one seat leaves the new mission active. Holding them all fails
			// it, and the win count stays at 1.
			Instance.Country.Parliament.Plenary.Seats[0].Person = Instance.Party.Competitors[0].AddLawmaker();
			_Mission.OnTurn();
			Assert.Equal(_Mission._Status.Active, Instance.Party.Missions.Last().Status);
			foreach (_Seat seat in Instance.Country.Parliament.Plenary.Seats) seat.Person = Instance.Party.Competitors[0].AddLawmaker();
			_Mission.OnTurn();
			Assert.Equal(Instance._CompleteType.Failure, Instance.Data.completeType);
			Assert.Equal(1, Statistics.Data.GamesWon);
		}

		[Fact]
		public void DefeatWhenThePartyRunsOutOfMoneyOrTheBudgetSinks()
		{
			TestGame.NewStandardGame();
			Instance.Party.Money = 0;
			// Below the largest gift (50) that an unknown supporter may give, any week, to a party short of money.
			while (Instance.Party.MoneyBalance > -51) Instance.Party.Credits.Add(new _Bank(Lib.Banks[0]));
			NextWeek();
			Assert.Equal(Instance._CompleteType.Defeat, Instance.Data.completeType);
			// Running out of money ends the game with completeID 1. View returns to the board at
			// turn 2 and does not offer Resume.
			Assert.Equal(1, Instance.Data.completeID);
			TestGame.Press("UIGame.Turn");
			Assert.Equal(Language.Description.GoalMoney, Lib.UI.End.Message.text);
			Assert.True(Lib.UI.End.ViewButton.activeSelf);
			Assert.False(Lib.UI.End.ResumeButton.activeSelf);
			TestGame.Press("UIEnd.View");
			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			Assert.Equal(2, Instance.Turn);

			TestGame.NewStandardGame();
			// A budget that lands at -299 after the week passes, but one at -300 ends the game
			// with completeID 2. That save is then marked complete.
			NextWeek(() => Instance.Country.Budget = -299 - Instance.Country.BudgetBalance);
			Assert.False(Instance.Data.complete);
			NextWeek(() => Instance.Country.Budget = -300 - Instance.Country.BudgetBalance);
			Assert.Equal(2, Instance.Data.completeID);
			TestGame.Press("UIGame.Turn");
			int id = Instance.Data.ID;
			TestGame.Press("UIEnd.Exit");
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
			Assert.True(Instance.Saves.Single(x => x.ID == id).complete);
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
			// The hire cost is read before the press, because the person only joins after the
			// press.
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
			// Sending the new leader on a mission makes them busy for 5.
			Assert.Equal(5, hired.Busy);
			TestGame.Press("UIPerson.Close");
			// The second activist box is expected to show the most experienced activist who is not
			// the leader. The same rule picks who dies next.
			_Person fired = Instance.Party.Activists.Where(x => !x.Leader).OrderByDescending(x => x.Experience.Value).First();
			TestGame.Press("Activists/PersonBox(Clone)[1]:UIPersonElement.Open");
			TestGame.Press("UIPerson.ButtonFire");
			Assert.DoesNotContain(fired, Instance.Party.Members);
			Assert.Contains(fired, Instance.Party.FormerMembers);
			_Person dead = Instance.Party.Activists.Where(x => !x.Leader).OrderByDescending(x => x.Experience.Value).First();
			dead.Die(_Person._DeathType.Natural);
			money = Instance.Party.Money;
			TestGame.Press("Activists/PersonBox(Clone)[1]:UIPersonElement.Open");
			TestGame.Press("UIPerson.ButtonCommemorate");
			Assert.True(dead.Commemorated);
			// Commemorating the dead activist costs 10 party money.
			Assert.Equal(money - 10, Instance.Party.Money);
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
			// Opening another tab hides the main page of the party panel.
			Assert.False(Lib.UI.Game.Party.Main.gameObject.activeSelf);
			TestGame.Press("UIParty.Open Missions");
			TestGame.Press("MissionBox(Clone)[1]:UIMissionBox.Select");
			Assert.Equal(1, Assert.IsType<UIMission>(Assert.Single(Lib.UI.Game.Party.Windows)).Mission.ID);
			TestGame.Press("UIMission.Close");
			TestGame.Press("UIParty.Open Messages");
			TestGame.Press("UIMessageBox.Open");
			Assert.Equal("Loan repaid", Assert.IsType<UIMessage>(Assert.Single(Lib.UI.Game.Party.Windows)).Subject.text);
			// Opening the message is expected to leave the first message's Red flag set.
			Assert.True(Instance.Party.Messages[0].Red);
			// Pressing the party button while the panel is open closes it.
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
			// Accepting mission 6 adds 5 to corruption, and declining it adds 3. Declining also
			// removes the mission and its alert.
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
			// The message window shows the sum as money, and Remove deletes the message and closes
			// the window.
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
			// Closing the hint stores its ID in the settings, so adding the same hint again raises
			// no alert.
			Assert.Contains(2, Settings.Data.Hints);
			_Hint.Add(2);
			Assert.DoesNotContain(Instance.Party.Alerts, x => x is _Hint);
		}

		// G3
		[Fact]
		public void BrowseTheCalendar()
		{
			TestGame.NewStandardGame();
			// Setting the turn past one year's weeks starts the game in the second year, so the
			// calendar can go back exactly one year.
			Instance.Data.Turn = _Year.WeekNumber + 1;
			TestGame.Press("UIGame.OpenCalendar");
			UICalendar calendar = Lib.UI.Game.Calendar;
			Assert.True(calendar.isOpen);
			Assert.Equal("2019", calendar.YearValue.text);
			TestGame.Press("UICalendar.Back");
			Assert.Equal("2018", calendar.YearValue.text);
			Assert.False(calendar.BackObject.activeSelf);
			TestGame.Press("UICalendar.Forward");
			Assert.Equal("2019", calendar.YearValue.text);
			TestGame.Press("Elements[9]:UICalendarElement.Open");
			Assert.Equal(10, calendar.currentWindow.Week.ID);
			// Opening a week replaces the calendar with the week window, and the window's own
			// calendar button returns to it.
			Assert.False(calendar.isOpen);
			TestGame.Press("UICalendarWindow.OpenCalendar");
			Assert.True(calendar.isOpen);
			Assert.Null(calendar.currentWindow);
			TestGame.Press("UIGame.OpenCalendar");
			Assert.False(calendar.isOpen);
			// Pressing the game's calendar button while the calendar is open closes it and opens
			// the simple view.
			Assert.True(calendar.Simple.isOpen);
		}

		// G4
		[Fact]
		public void CountryPanel()
		{
			TestGame.NewStandardGame();
			// A started research and an event opened for 2 make sure the Research and Events tabs
			// each have an entry to open.
			_Research.Add(new _Research(Lib.Researches[2]), _Research.AddMode.Start);
			new _Event(Lib.Events[2], 0).Open(2);
			TestGame.Press("UIGame.OpenCountry");
			UICountry country = Lib.UI.Game.Country;
			Assert.Equal(Instance.Country.Population.ToString(), country.Main.PopulationValue.text);
			TestGame.Press("UICountry.Open Constitution");
			TestGame.Press("LawBox(Clone)[0]:UILawBox.Select");
			Assert.Equal("Constitutional majority", Assert.IsType<UILaw>(Assert.Single(country.Windows)).Name.text);
			TestGame.Press("UILaw.Close");
			foreach (string tab in new[] { "Laws", "Happiness", "Population", "Budget" })
				TestGame.Press("UICountry.Open " + tab);
			TestGame.Press("UICountry.Open Research");
			TestGame.Press("UIResearchElement.Open");
			Assert.Equal(2, Assert.IsType<UIResearch>(Assert.Single(country.Windows)).Research.ID);
			TestGame.Press("UIResearch.Close");
			TestGame.Press("UICountry.Open Events");
			TestGame.Press("UIEventBox.Select");
			Assert.Equal(3, Assert.IsType<UIEvent>(Assert.Single(country.Windows)).Event.ID);
			TestGame.Press("UIEvent.Close");
			Assert.Empty(country.Windows);
		}

		// G16
		[Fact]
		public void OpenAParliamentSeat()
		{
			TestGame.NewStandardGame();
			SeatLawmakers();
			_Seat seat = Instance.Country.Parliament.Plenary.Seats[0];
			TestGame.Press(Chair(seat));
			UIPerson window = Assert.IsType<UIPerson>(Assert.Single(Lib.UI.Game.Windows));
			Assert.Equal(seat.Person, window.Person);
			Assert.Equal(seat.Person.Name, window.InputName.text);
			TestGame.Press("UIPerson.Close");
			Assert.Empty(Lib.UI.Game.Windows);
		}

		// G10
		[Fact]
		public void BribeOrAssassinateARival()
		{
			TestGame.NewStandardGame();
			SeatLawmakers();
			Instance.Party.Black = 1000;
			float corruption = Instance.Country.Corruption;
			_Seat seat = Instance.Country.Parliament.Plenary.Seats.First(x => x.Person.Party != Instance.Party);
			_Person rival = seat.Person;
			rival.Loyalty.Value = 0;
			// Buying the rival with loyalty 0 brings them into the party, takes CostBuy in black
			// money, and adds 3 to corruption.
			int cost = rival.CostBuy;
			TestGame.Press(Chair(seat));
			TestGame.Press("UIPerson.ButtonBuy");
			Assert.Equal(Instance.Party, rival.Party);
			Assert.Equal(1000 - cost, Instance.Party.Black);
			Assert.Equal(corruption + 3, Instance.Country.Corruption);
			TestGame.Press("UIPerson.Close");
			seat = Instance.Country.Parliament.Plenary.Seats.First(x => x.Person.Party != Instance.Party);
			rival = seat.Person;
			int black = Instance.Party.Black;
			cost = rival.CostAssassinate;
			TestGame.Press(Chair(seat));
			TestGame.Press("UIPerson.ButtonAssassinate");
			Assert.Contains(Instance.Country.PersonsAssassination, x => x[0] == rival.ID);
			// Ordering the assassination lists the rival and locks them, charges CostAssassinate,
			// and closes the window.
			Assert.Equal(1, rival.Locked);
			Assert.Equal(black - cost, Instance.Party.Black);
			Assert.Empty(Lib.UI.Game.Windows);
		}

		// G11
		[Fact]
		public void ActAsPresident()
		{
			TestGame.NewStandardGame();
			_Person president = Instance.Party.AddLawmaker();
			Instance.Country.Parliament.Government.AddPresident(president);
			Instance.Country.ResearchCurrent = new _Research(Lib.Researches[2]);
			int budget = Instance.Country.Budget, black = Instance.Party.Black;
			float corruption = Instance.Country.Corruption;
			TestGame.Press("GovernmentDirectory/Seat(Clone):UIChair.Open");
			Assert.Equal(president, Assert.IsType<UIPerson>(Assert.Single(Lib.UI.Game.Windows)).Person);
			TestGame.Press("UIPerson.ButtonResearch");
			// The research button adds 10 progress for 30 of the budget. Stealing takes 20 more
			// from the budget, so 50 in all, and gives 10 black money and 2 corruption.
			Assert.Equal(10, Instance.Country.ResearchCurrent.Progress);
			Assert.Equal(budget - 30, Instance.Country.Budget);
			TestGame.Press("UIPerson.ButtonSteal");
			Assert.Equal(budget - 50, Instance.Country.Budget);
			Assert.Equal(black + 10, Instance.Party.Black);
			Assert.Equal(corruption + 2, Instance.Country.Corruption);
			Assert.Equal((budget - 50).ToString(), Lib.UI.Game.BudgetValue.text);
		}

		// G15
		[Fact]
		public void WorldPanel()
		{
			TestGame.NewStandardGame();
			Instance.Country.Points = 3;
			Instance.Country.AddYearbook();
			Instance.Party.AddYearbook();
			foreach (_Country country in Instance.Country.Competitors) country.AddYearbookAI();
			// The yearbook is released only after the country, the party and every competitor have
			// added their entries.
			Instance.World.Yearbooks[0].Release();
			TestGame.Press("UIGame.OpenWorld");
			UIWorld world = Lib.UI.Game.World;
			Assert.Equal(Instance.World.Countries.Count.ToString(), world.Main.NationsValue.text);
			Assert.Equal(Instance.World.Population.ToString(), world.Main.PopulationValue.text);
			TestGame.Press("UIWorld.Open Rank");
			Assert.Contains("\"1.\"\n  \"Freeland\"\n  \"3\"", Player.Screen());
			TestGame.Press("UIWorld.Open Happiness");
			TestGame.Press("UIWorld.Open Population");
			TestGame.Press("UIWorld.Open Yearbook");
			TestGame.Press("UIYearbookBox.Open");
			UIYearbook yearbook = Assert.IsType<UIYearbook>(Assert.Single(world.Windows));
			Assert.Equal("2018", yearbook.Year.text);
			Assert.DoesNotContain(Instance.World.Yearbooks[0], Instance.Party.Alerts);
			TestGame.Press("UIYearbook.Close");
			Assert.Empty(world.Windows);
		}

		[Fact]
		public void TheYearEndScoresTheYearsGoalAndRenewsTheCitizens()
		{
			TestGame.NewStandardGame();
			// The game is put at the year's last week, so the next week runs the year end.
			Instance.Data.Turn = _Year.WeekNumber;
			_Country rival = Instance.Country.Competitors[0];
			// The goal is Health, where Freeland holds 3 (public healthcare) and Valverde at most 1; Valverde holds 3 or 4
			// of every other parameter, above Freeland. Valverde's population gains the most, so its points come from that.
			Instance.World.parameterID = 1;
			foreach (var parameter in rival.AI.Parameters) parameter[1] = parameter[0] == 1 ? 0 : 4;
			rival.AI.Population += 1000;
			// Every citizen turns 100 at the year end and a newborn takes their place.
			foreach (_Citizen citizen in Instance.Country.Citizens) citizen.Age = 99;
			int points = Instance.Country.Points;
			// Fixed dice: the next year's goal, if drawn before the scoring, is another parameter.
			NextWeek(() => _Random.Value = new Random(1));
			// Freeland's health parameter is the only one where it beats Valverde, so the year's
			// goal gives it exactly one point.
			Assert.Equal(points + 1, Instance.Country.Points);
			// Every citizen aged 99 is replaced at the year end, and each newcomer's ideology is
			// expected to be one of those in Lib.
			Assert.All(Instance.Country.Citizens, x => Assert.Contains(Lib.Ideologies, y => y.ID == x.ideologyID));
		}

		// G17
		[Fact]
		public void ContextHelpPages()
		{
			TestGame.NewStandardGame();
			// Each panel tab's help opens its own tutorial page.
			foreach ((string panel, string tab, int page) in new[] { ("Country", "Budget", 14), ("Party", "Money", 22), ("World", "Rank", 30) })
			{
				TestGame.Press("UIGame.Open" + panel);
				TestGame.Press("UI" + panel + ".Open " + tab);
				TestGame.Press("UI" + panel + ".Help");
				Assert.True(Lib.UI.Tutorial.isOpen);
				Assert.Equal(page, Lib.UI.Tutorial.Tutorial.Data.ID);
				TestGame.Press("UITutorial.Continue");
				Assert.False(Lib.UI.Tutorial.isOpen);
			}
			TestGame.Press("UIGame.OpenCalendar");
			TestGame.Press("Elements[9]:UICalendarElement.Open");
			TestGame.Press("UICalendarWindow.Help");
			Assert.True(Lib.UI.Tutorial.isOpen);
		}

		[Fact]
		public void NationalLoansNeedThePresidencyAndABudgetToRepay()
		{
			TestGame.NewStandardGame();
			_Research.Add(new _Research(Lib.Researches[2]), _Research.AddMode.Start);
			TestGame.Press("UIGame.OpenCountry");
			TestGame.Press("UICountry.Open Budget");
			// Without the presidency the national loan button is disabled, so a press throws.
			Assert.Contains("disabled", Assert.Throws<ArgumentException>(() => Player.Press("UIBankElement.Button")).Message);
			Instance.Country.Parliament.Government.AddPresident(Instance.Party.AddLawmaker());
			// The first press closes the open country panel and the second reopens it, so the loan
			// button shows the new presidency.
			TestGame.Press("UIGame.OpenCountry");
			TestGame.Press("UIGame.OpenCountry");
			int budget = Instance.Country.Budget;
			TestGame.Press("UIBankElement.Button");
			Assert.Equal(budget + 100, Instance.Country.Budget);
			// A national loan adds 100 to the budget and owes 120.
			Assert.Equal(120, Assert.Single(Instance.Country.Credits).Debt);
			Instance.Country.Budget = -80;
			// Repaying 120 from -80 would leave -200, which is refused. From -79 it leaves -199,
			// which is allowed.
			TestGame.Press("UIBankElement.Button");
			Assert.Single(Instance.Country.Credits);
			Instance.Country.Budget = -79;
			TestGame.Press("UIBankElement.Button");
			Assert.Empty(Instance.Country.Credits);
			Assert.Equal(-199, Instance.Country.Budget);
		}

		[Fact]
		public void DonatingAndLaunderingNeedTheMoneyAndLaunderingGetsCheaperWithCorruption()
		{
			TestGame.NewStandardGame();
			// With 29 money, one short of the 30 a donation takes, Donate is disabled.
			Instance.Party.Money = 29;
			TestGame.Press("UIGame.OpenCountry");
			TestGame.Press("UICountry.Open Budget");
			Assert.Contains("disabled", Assert.Throws<ArgumentException>(() => Player.Press("UICountryBudget.Donate")).Message);
			Instance.Party.Black = 29;
			TestGame.Press("UIGame.OpenParty");
			TestGame.Press("UIParty.Open Black");
			// Laundering costs 30, so 29 black money is not enough.
			Assert.Equal("30", Lib.UI.Game.Party.Black.WashValue.text);
			Assert.Contains("disabled", Assert.Throws<ArgumentException>(() => Player.Press("UIPartyBlack.Wash")).Message);
			// Raising corruption by 50 to 80 halves the laundering cost to 15, so 29 black money
			// falls to 14 and money rises by 10 to 39.
			Instance.Country.AddCorruption(50);
			Assert.Equal(80, Instance.Country.Corruption);
			TestGame.Press("UIGame.OpenParty");
			TestGame.Press("UIGame.OpenParty");
			TestGame.Press("UIPartyBlack.Wash");
			Assert.Equal(29 - 15, Instance.Party.Black);
			Assert.Equal(39, Instance.Party.Money);
		}
	}
}
