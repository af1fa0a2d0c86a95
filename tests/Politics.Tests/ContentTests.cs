using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	public class ContentTests
	{
		// A new game on each shipped country plays two years.
		[Fact]
		public void EachCountryPlaysTwoYears()
		{
			// The game is started once before the loop so that Lib.Countries is read only after
			// the content has loaded.
			TestGame.Start();

			List<int> played = new List<int>();
			for (int i = 0; i < Lib.Countries.Count; i++)
			{
				TestGame.Start();
				TestGame.Press("UIMain.Newgame");
				TestGame.Press("UINewgame.StandardGame");
				TestGame.Press("UIStandard.ButtonCountries");
				// This takes the i-th country row. The final assertion checks that these rows
				// cover every country exactly once.
				TestGame.Press("Country(Clone)[" + i + "]:UICountriesElement.Button");
				TestGame.Press("UIStandard.ButtonStart");
				played.Add(Instance.Country.ID);

				// A week whose election or vote is due opens it on Turn; it is held before the next Turn goes on.
				while (Instance.Turn <= 2 * 52)
				{
					int turn = Instance.Turn;
					TestGame.Press("UIGame.Turn");
					if (Instance.Turn == turn && Player.Buttons().FirstOrDefault(x => x.EndsWith("UIVote.Button")) is string vote)
						TestGame.Press(vote);
				}
				Assert.False(Instance.Data.complete);
			}
			// Both sides are sorted, so list order does not matter. A country played twice or
			// never fails the test.
			Assert.Equal(Lib.Countries.Keys.OrderBy(x => x), played.OrderBy(x => x));
		}
	}
}
