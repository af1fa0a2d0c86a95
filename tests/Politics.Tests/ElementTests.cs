using System.Linq;
using Xunit;

namespace Politics.Tests
{
	// The calendar elements of the first year, each from its week to its result: fundraise, yearbook.
	public class ElementTests
	{
		// Presses Turn until the given week, voting for the first option where a vote waits for the player.
		static void TurnTo(int turn)
		{
			while (Instance.Turn < turn)
			{
				TestGame.Press("UIGame.Turn");
				_Element element = Instance.Country.Calendar.Week.Element;
				// On an unchecked element's week, Turn opens its window instead of advancing.
				// First throws if that window offers no vote button.
				if (element != null && !element.Checked && Instance.Game.Calendar.currentWindow != null)
					TestGame.Press(Player.Buttons().First(x => x.EndsWith("UIVote.Button")));
			}
		}

		// The first week of the first year holding an element of type T (a shifted element takes the turn of the week it lands in).
		static _Week First<T>()
		{
			// This throws if no week of the first year holds a T.
			return Instance.Country.Calendar.Years[0].Weeks.First(x => x.Element is T);
		}

		// V6
		[Fact]
		public void FundraisePaysThePartyOnItsWeek()
		{
			TestGame.NewStandardGame();
			_Week week = First<_Fundraise>();
			_Fundraise fundraise = (_Fundraise)week.Element;
			TurnTo(week.Turn);
			int money = Instance.Party.Money;
			// This Turn runs the fundraise. Money was read just before, so the change is this
			// party's raised amount alone.
			TestGame.Press("UIGame.Turn");
			Assert.True(fundraise.Checked);
			Assert.Equal(_Fundraise.DisplayStatus.Results, fundraise.displayStatus);
			// Single fails unless the player's party has exactly one entry.
			int raised = fundraise.Data.Single(x => x.partyID == Instance.Party.ID).Value;
			Assert.Equal(money + raised, Instance.Party.Money);
		}

		// G15
		[Fact]
		public void YearbookIsReleasedAtTheNewYear()
		{
			TestGame.NewStandardGame();
			// Turn 53 is the first week of the second year, at 52 weeks a year.
			TurnTo(53);
			_Yearbook yearbook = Instance.World.Yearbooks[0];
			Assert.True(yearbook.released);
			Assert.False(Instance.World.Yearbooks[1].released);
			Assert.Equal(2, Instance.World.Yearbooks[1].Year.ID);
			Assert.Contains(yearbook, Instance.Party.Alerts);
		}
	}
}
