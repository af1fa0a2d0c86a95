using System;
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	// Calendar actions (C1–C7) and the events that come due (V1–V8), with the rules they rest on.
	public class CalendarJobsTests
	{
		static System.Text.StringBuilder log = new System.Text.StringBuilder();
		static void S(string label) { log.AppendLine("#### " + label + " errors=" + string.Join(";", Player.Errors)); log.AppendLine(string.Join("\n", Player.Screen().Split('\n').Where(l => !l.Contains("UIChair") && !l.Contains("UICalendarElement.Open") && !l.Contains("UIGame.") && !l.Contains("UICalendarWindow.")))); }
		static void Dump() { System.IO.File.AppendAllText("/tmp/probe/screen.txt", log.ToString()); log.Clear(); }

		static void StartWithLawmakers(int count)
		{
			TestGame.NewStandardGame();
			for (int i = 0; i < count; i++) Instance.Party.AddLawmaker();
			Instance.Country.Parliament.Plenary.Refresh();
		}

		static _Week OpenWeek(int week)
		{
			_Week w = Instance.Country.Calendar.Year.Weeks[week - 1];
			TestGame.Press("UIGame.OpenCalendar");
			TestGame.Press($"Elements[{week - 1}]:UICalendarElement.Open");
			return w;
		}

		static _Week OpenFreeWeek(int week)
		{
			Instance.Country.Calendar.Year.Weeks[week - 1].Element = null;
			return OpenWeek(week);
		}

		[Fact]
		public void Probe()
		{
			StartWithLawmakers(2);
			log.AppendLine(string.Join("; ", Instance.Country.Parties.Select(p => p.Name + " " + p.ID + " lm=" + p.Lawmakers.Count + " act=" + p.Activists.Count + " v=" + p.Voters + " pres=" + (p.President != null))));
			log.AppendLine("laws " + string.Join(",", Instance.Country.LawsActive.Select(l => l.ID + ":" + l.Data.Type)) + " seats " + Instance.Country.Parliament.Plenary.SeatNumber + " budget " + Instance.Country.Budget + " corr " + Instance.Country.Corruption);
			Dump();
		}

		[Fact]
		public void ProposeALaw()
		{
			// C1
			StartWithLawmakers(1);
			_Week week = OpenFreeWeek(3);
			TestGame.Press("UICalendarWindow.PrepareLaw 0");
			TestGame.Press("UICalendarLaw.OpenPersons");
			TestGame.Press("UIPersonElement.Select");
			TestGame.Press("UICalendarLaw.OpenLaws");
			TestGame.Press("LawBox(Clone)[1]:UILawBox.Select");
			TestGame.Press("UILaw.Confirm");
			int money = Instance.Party.Money;
			TestGame.Press("UIGame.Turn");
			var vote = Assert.IsType<_VoteLaw>(week.Element);
			Assert.Equal(_Law._Mode.Write, vote.Mode);
			Assert.Equal(money - vote.Expenditure, Instance.Party.Money);
			Assert.Equal(2, vote.Person.Busy);
			Assert.Equal(1, Instance.Turn);
			Assert.False(Instance.Game.Calendar.isOpen);
		}

		[Fact]
		public void ChangeTheConstitution()
		{
			// C2
			StartWithLawmakers(5);
			_Week week = OpenFreeWeek(3);
			TestGame.Press("UICalendarWindow.PrepareLaw 2");
			TestGame.Press("UICalendarLaw.OpenPersons");
			TestGame.Press("PersonBox(Clone)[0]:UIPersonElement.Select");
			TestGame.Press("UICalendarLaw.OpenLaws");
			TestGame.Press("LawBox(Clone)[0]:UILawBox.Select");
			TestGame.Press("UILaw.Confirm");
			TestGame.Press("UICalendarLaw.OpenAmendments");
			TestGame.Press("AmendmentBox(Clone)[2]:UIAmendmentBox.Select");
			int budget = Instance.Country.Budget;
			TestGame.Press("UIGame.Turn");
			var vote = Assert.IsType<_VoteLaw>(week.Element);
			Assert.Equal(_Law._Mode.Change, vote.Mode);
			Assert.Equal(61, vote.Law.ID);
			Assert.Equal(12, vote.Law.Amendments.Single().ID);
			Assert.Equal(budget - vote.Expenditure, Instance.Country.Budget);
		}

		[Fact]
		public void CallAReferendum()
		{
			// C3
			TestGame.NewStandardGame();
			_Week week = OpenFreeWeek(3);
			TestGame.Press("UICalendarWindow.PrepareReferendum 1");
			TestGame.Press("UICalendarReferendum.OpenLaws");
			TestGame.Press("LawBox(Clone)[0]:UILawBox.Select");
			TestGame.Press("UILaw.Confirm");
			TestGame.Press("UIGame.Turn");
			var referendum = Assert.IsType<_Referendum>(week.Element);
			Assert.Equal(_Law._Mode.Remove, referendum.Mode);
			Assert.Contains(Instance.Country.LawsActive, x => x.ID == referendum.Law.ID);
		}

		[Fact]
		public void RunAPoll()
		{
			// C4
			TestGame.NewStandardGame();
			_Week week = OpenFreeWeek(3);
			TestGame.Press("UICalendarWindow.PreparePoll");
			TestGame.Press("UICalendarPoll.OpenPolls");
			TestGame.Press("PollBox(Clone)[0]:UIPollBox.Select");
			int money = Instance.Party.Money;
			TestGame.Press("UIGame.Turn");
			var poll = Assert.IsType<_Poll>(week.Element);
			Assert.Equal(money - poll.Expenditure, Instance.Party.Money);
			Assert.Equal(_Poll.Price(poll.Data, 3), poll.Expenditure);
		}

		[Fact]
		public void GiveAnInterview()
		{
			// C5
			TestGame.NewStandardGame();
			_Week week = OpenFreeWeek(2);
			TestGame.Press("UICalendarWindow.PrepareInterview");
			TestGame.Press("UICalendarInterview.OpenPersons");
			TestGame.Press("PersonBox(Clone)[0]:UIPersonElement.Select");
			TestGame.Press("UICalendarInterview.OpenMedia");
			TestGame.Press("UIMediaBox.Select");
			TestGame.Press("UIGame.Turn");
			var interview = Assert.IsType<_Interview>(week.Element);
			TestGame.Turns(2);
			S("interview due"); 
			TestGame.Press("UICalendarInterview.OpenMissions");
			S("missions"); Dump();
			TestGame.Press("MissionBox(Clone)[0]:UIMissionBox.Select");
			int popularity = interview.Member.Popularity.Value;
			TestGame.Press("UIGame.Turn");
			Assert.True(interview.Checked);
			Assert.Contains(interview.Mission, Instance.Party.Missions);
		}

		[Fact]
		public void OrganiseAPartyEvent()
		{
			// C6
			TestGame.NewStandardGame();
			_Week week = OpenFreeWeek(3);
			TestGame.Press("UICalendarWindow.PrepareEvent");
			TestGame.Press("UICalendarEvent.OpenEvents");
			TestGame.Press("UIEventBox.Select");
			TestGame.Press("UICalendarEvent.DurationSlider = 4");
			TestGame.Press("UICalendarEvent.RefreshSlider");
			int money = Instance.Party.Money;
			TestGame.Press("UIGame.Turn");
			var e = Assert.IsType<_Event>(week.Element);
			Assert.Equal(4, e.Turns);
			Assert.Equal(money - 4 * e.Data.CostMoney, Instance.Party.Money);
		}
	}
}
