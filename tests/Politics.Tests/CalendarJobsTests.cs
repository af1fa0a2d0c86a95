using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Politics.Tests
{
	public class CalendarJobsTests
	{
		[Fact]
		public void Probe()
		{
			var sw = System.Diagnostics.Stopwatch.StartNew();
			var log = new System.Text.StringBuilder();
			TestGame.NewStandardGame(); log.AppendLine("new " + sw.ElapsedMilliseconds);
			TestGame.Press("UIGame.OpenCalendar"); log.AppendLine("cal " + sw.ElapsedMilliseconds);
			TestGame.Press("Elements[2]:UICalendarElement.Open"); log.AppendLine("el " + sw.ElapsedMilliseconds);
			var s = Player.Screen(); log.AppendLine("screen " + sw.ElapsedMilliseconds);
			TestGame.Press("UICalendarWindow.Close"); log.AppendLine("close " + sw.ElapsedMilliseconds);
			TestGame.Turns(3); log.AppendLine("turns3 " + sw.ElapsedMilliseconds);
			TestGame.NewStandardGame(); log.AppendLine("new2 " + sw.ElapsedMilliseconds);
			System.IO.File.WriteAllText("/tmp/probe/time.txt", log.ToString());
		}
	}
}
