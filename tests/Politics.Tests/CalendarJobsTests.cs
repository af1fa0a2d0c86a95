using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Politics.Tests
{
	public class CalendarJobsTests
	{
		readonly ITestOutputHelper o;
		public CalendarJobsTests(ITestOutputHelper o) { this.o = o; }

		[Fact]
		public void Probe()
		{
			TestGame.NewStandardGame();
			System.IO.File.WriteAllText("/tmp/probe/screen.txt", Player.Screen() + "\n----\n" + string.Join("\n", Player.Buttons()));
			var c = Instance.Country.Calendar;
			var s = string.Join("\n", c.Years.SelectMany(y => y.Weeks).Where(w => w.Element != null).Select(w => w.Turn + " " + w.Element.GetType().Name));
			System.IO.File.WriteAllText("/tmp/probe/cal.txt", s + "\nlawmakers " + Instance.Party.Lawmakers.Count + " seats " + Instance.Country.Parliament.Plenary.SeatNumber + " money " + Instance.Party.Money + " black " + Instance.Party.Black);
		}
	}
}
