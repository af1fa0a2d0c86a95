using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Politics.Tests
{
	public class NewGameJobsTests
	{
		readonly ITestOutputHelper output;
		public NewGameJobsTests(ITestOutputHelper output) { this.output = output; }
		void P(string s) { TestGame.Press(s); output.WriteLine("### " + s); output.WriteLine(Player.Screen()); }

		[Fact]
		public void ExploreTutorial()
		{
			TestGame.Start();
			int[] chain = { 2, 3, 4, 5, 6, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 7 };
			for (int i = 0; i < chain.Length - 1; i++) Lib.Tutorials[chain[i] - 1].Next = Lib.Tutorials[chain[i + 1] - 1];
			P("UIMain.Newgame");
			P("UINewgame.TutorialGame");
			for (int i = 0; i < chain.Length; i++)
			{
				output.WriteLine("step " + Lib.UI.Tutorial.Tutorial?.Data.ID + " turn " + Instance.Turn);
				if (Lib.UI.Tutorial.Tutorial?.Data.ID == 44) { var pg = Instance.Game.Calendar.currentWindow.currentPage as UICalendarInterview; output.WriteLine("pg " + (pg != null) + " list " + (pg?.mediaList != null) + " dir " + (pg?.mediaList?.Directory != null) + " n " + pg?.mediaList?.Directory?.childCount + " c0 " + pg?.mediaList?.Directory?.GetChild(0)?.gameObject + " comp " + (pg?.mediaList?.Directory?.GetChild(0)?.GetComponent<UIMediaBox>() != null)); }
				P("UITutorial.Continue");
			}
			output.WriteLine(Settings.Data.Tutorial + " " + Instance.Data.Mode + " " + string.Join(",", Settings.Data.Messages) + " missions " + string.Join(",", Instance.Party.Missions.Select(m => m.ID)));
		}
	}
}
