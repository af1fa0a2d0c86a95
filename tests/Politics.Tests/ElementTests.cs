using System.Linq;
using Xunit;

namespace Politics.Tests
{
	// The calendar elements of the first year, each from its week to its result: election, fundraise, research vote, yearbook.
	public class ElementTests
	{
		// Presses Turn until the given week, voting for the first option where a vote waits for the player.
		static void TurnTo(int turn)
		{
			while (Instance.Turn < turn)
			{
				TestGame.Press("UIGame.Turn");
				_Element element = Instance.Country.Calendar.Week.Element;
				if (element != null && !element.Checked && Instance.Game.Calendar.currentWindow != null)
					TestGame.Press(Player.Buttons().First(x => x.EndsWith("UIVote.Button")));
			}
		}

		// The first week of the first year holding an element of type T (a shifted element keeps the turn it asked for).
		static _Week First<T>()
		{
			return Instance.Country.Calendar.Years[0].Weeks.First(x => x.Element is T);
		}

		// V3
		[Fact]
		public void ElectionFillsTheParliamentOnItsWeek()
		{
			TestGame.NewStandardGame();
			_Week week = First<_Election>();
			_Election election = (_Election)week.Element;
			TurnTo(week.Turn);
			TestGame.Press("UIGame.Turn");
			Assert.True(election.Checked);
			Assert.Equal(_Election.DisplayStatus.Results, election.displayStatus);
			Assert.Equal(Instance.Country.Parliament.Plenary.SeatNumber, election.Data.Sum(x => x.Lawmakers));
			_Election._Data player = election.Data.Single(x => x.partyID == Instance.Party.ID);
			Assert.Equal(Instance.Party.Lawmakers.Count, player.Lawmakers);
			Assert.Contains(player.Percent.ToString("F2") + "%", Player.Screen());
			Assert.Contains(Instance.Country.Calendar.GetNextWeeks(), x => x.Turn > week.Turn && x.Element is _Election);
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
			TestGame.Press("UIGame.Turn");
			Assert.True(fundraise.Checked);
			Assert.Equal(_Fundraise.DisplayStatus.Results, fundraise.displayStatus);
			int raised = fundraise.Data.Single(x => x.partyID == Instance.Party.ID).Value;
			Assert.Equal(money + raised, Instance.Party.Money);
		}

		// V5
		[Fact]
		public void ResearchVoteSetsTheCurrentResearch()
		{
			TestGame.NewStandardGame();
			_Week week = First<_VoteResearch>();
			_VoteResearch vote = (_VoteResearch)week.Element;
			Assert.InRange(vote.Researches.Count, 1, 3);
			TurnTo(week.Turn);
			TestGame.Press("UIGame.Turn");
			if (!vote.Checked)
				TestGame.Press(Player.Buttons().First(x => x.EndsWith("UIVote.Button")));
			Assert.True(vote.Checked);
			int chosen = vote.Researches.IndexOf(Instance.Country.ResearchCurrent);
			Assert.True(chosen >= 0);
			Assert.Equal(vote.Data.Max(x => x.Lawmakers.Count), vote.Data[chosen].Lawmakers.Count);
			Assert.Equal(vote.Present.Count, vote.Data.Sum(x => x.Lawmakers.Count));
			UICalendarResearch page = (UICalendarResearch)Instance.Game.Calendar.currentWindow.currentPage;
			Assert.Equal(vote.Data[chosen].Lawmakers.Count.ToString(), page.Votes[chosen].Count.text);
		}

		// G15
		[Fact]
		public void YearbookIsReleasedAtTheNewYear()
		{
			TestGame.NewStandardGame();
			TurnTo(53);
			_Yearbook yearbook = Instance.World.Yearbooks[0];
			Assert.True(yearbook.released);
			Assert.False(Instance.World.Yearbooks[1].released);
			Assert.Equal(2, Instance.World.Yearbooks[1].Year.ID);
			Assert.Contains(yearbook, Instance.Party.Alerts);
			UIAlertsElement alert = Instance.Game.Alerts.Elements.Single(x => x.Alert == yearbook);
			int index = Instance.Game.Alerts.Directory.Cast<UnityEngine.Transform>().ToList().IndexOf(alert.transform);
			TestGame.Press("Element(Clone)[" + index + "]:UIAlertsElement.Open");
			UIYearbook window = Instance.Game.Windows.OfType<UIYearbook>().Single();
			Assert.Equal(Instance.Data.startYear.ToString(), window.Year.text);
			Assert.Equal(Instance.Country.YearbookPointsChange(yearbook.Year).ToString(), window.Points.text);
			Assert.DoesNotContain(yearbook, Instance.Party.Alerts);
		}
	}
}
