using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Politics.Tests
{
	public class ElementTests
	{
		readonly ITestOutputHelper o;
		public ElementTests(ITestOutputHelper o) { this.o = o; }

		void TurnTo(int turn)
		{
			while (Instance.Turn < turn)
			{
				Player.Press("UIGame.Turn");
				foreach (var e in Player.Errors) o.WriteLine("ERR " + e);
				Assert.Empty(Player.Errors);
				var el = Instance.Country.Calendar.Week.Element;
				if (el != null && !el.Checked) { o.WriteLine("vote at " + Instance.Turn + " " + el.GetType().Name); Player.Press(Instance.Game.Calendar.currentWindow.currentPage.GetType().Name + ".Vote 0"); }
			}
		}

		[Fact]
		public void ExploreElements()
		{
			var t = DateTime.Now;
			TestGame.NewStandardGame();
			var c = Instance.Country.Calendar;
			o.WriteLine(string.Join("\n", c.Years.SelectMany(y => y.Weeks).Where(w => w.Element != null).Select(w => w.Turn + " " + w.Element.GetType().Name)));
			int research = c.Years[0].Weeks.First(w => w.Element is _VoteResearch).Turn;
			TurnTo(research);
			o.WriteLine("turn " + Instance.Turn + " lawmakers " + Instance.Party.Lawmakers.Count + " " + (DateTime.Now - t));
			Player.Press("UIGame.Turn");
			foreach (var e in Player.Errors) o.WriteLine("ERR " + e);
			o.WriteLine(Player.Screen());
			Player.Press("UICalendarResearch.Vote 0");
			foreach (var e in Player.Errors) o.WriteLine("ERR " + e);
			o.WriteLine(Player.Screen());
			var v = (_VoteResearch)Instance.Country.Calendar.Week.Element;
			o.WriteLine(string.Join(",", v.Researches.Select(r => r.ID)) + " | " + string.Join(",", v.Data.Select(d => d.Lawmakers.Count)) + " -> " + Instance.Country.ResearchCurrent?.ID);
			TurnTo(53);
			o.WriteLine("turn " + Instance.Turn + " " + (DateTime.Now - t));
			o.WriteLine(string.Join(",", Instance.World.Yearbooks.Select(y => y.Year.ID + ":" + y.released)) + " alerts " + string.Join(",", Instance.Party.Alerts.Select(a => a.GetType().Name)));
			Player.Press("UIGame.OpenWorld");
			o.WriteLine(Player.Screen());
		}
	}
}
