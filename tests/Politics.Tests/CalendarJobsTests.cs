using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Politics.Tests
{
	public class CalendarJobsTests
	{
		static System.Text.StringBuilder log = new System.Text.StringBuilder();
		static void S(string label) { log.AppendLine("#### " + label + " errors=" + string.Join(";", Player.Errors)); log.AppendLine(string.Join("\n", Player.Screen().Split('\n').Where(l => !l.Contains("UIChair") && !l.Contains("UICalendarElement.Open") && !l.Contains("UIGame.") && !l.Contains("UICalendarWindow.")))); }
		static void P(string b) { try { Player.Press(b); } catch (Exception e) { log.AppendLine("PRESS FAIL " + b + " " + e.Message); } S(b); }

		static void StartWithLawmakers(int count)
		{
			TestGame.NewStandardGame();
			for (int i = 0; i < count; i++) Instance.Party.AddLawmaker();
			Instance.Country.Parliament.Plenary.Refresh();
		}

		static void OpenWeek(int week)
		{
			TestGame.Press("UIGame.OpenCalendar");
			TestGame.Press($"Elements[{week - 1}]:UICalendarElement.Open");
		}

		[Fact]
		public void Probe()
		{
			try {
			StartWithLawmakers(5);
			Instance.Country.Calendar.Year.Weeks[2].Element = null;
			OpenWeek(3);
			P("UICalendarWindow.PrepareLaw 2");
			P("UICalendarLaw.OpenPersons");
			P("PersonBox(Clone)[0]:UIPersonElement.Select");
			P("UICalendarLaw.OpenLaws");
			P("LawBox(Clone)[0]:UILawBox.Select");
			P("UILaw.Confirm");
			P("UICalendarLaw.OpenAmendments");
			} finally { System.IO.File.WriteAllText("/tmp/probe/screen.txt", log.ToString()); }
		}
	}
}
