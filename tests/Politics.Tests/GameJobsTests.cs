using System;
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	public class GameJobsTests
	{
		[Fact]
		public void Probe()
		{
			TestGame.NewStandardGame();
			System.IO.File.WriteAllText("/tmp/g/screen.txt", Player.Screen() + "\n-----\n" + string.Join("\n", Player.Buttons()));
		}
	}
}
