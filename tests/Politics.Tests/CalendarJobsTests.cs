/*
 * Tests each calendar job by pressing the same buttons a player would, through path strings passed
 * to TestGame.Press, and then reading the game state held in Instance. Each test first starts a
 * standard game, either directly or through StartWithLawmakers, so every later lookup has a
 * country, party and calendar to read. The helpers cover the common steps. OpenWeek and
 * OpenFreeWeek open a week's window, Due schedules an element for the current turn and presses
 * Turn so it comes due, and ChairOf and PickMission turn a game object into the indexed path a
 * press needs. Tally skips the buttons and feeds hand-made counts straight into vote_results.
 */
using System;
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	public class CalendarJobsTests
	{
		/// <summary>
		/// Adds all the lawmakers first and refreshes the plenary once at the end, so any later
		/// seat lookup or vote sees every one of them.
		/// </summary>
		static void StartWithLawmakers(int count)
		{
			TestGame.NewStandardGame();
			for (int i = 0; i < count; i++) Instance.Party.AddLawmaker();
			Instance.Country.Parliament.Plenary.Refresh();
		}

		/// <summary>
		/// Weeks are counted from 1, so week 3 reads Weeks[2] and presses "Elements[2]". The week
		/// is fetched before any press, so the caller can read its Element after a later Turn.
		/// </summary>
		static _Week OpenWeek(int week)
		{
			_Week w = Instance.Country.Calendar.Year.Weeks[week - 1];
			TestGame.Press("UIGame.OpenCalendar");
			TestGame.Press($"Elements[{week - 1}]:UICalendarElement.Open");
			return w;
		}

		/// <summary>
		/// Clears whatever the calendar planned for the week, such as a fundraiser somewhere in
		/// weeks 2 to 25. The window then opens on the menu for a new job.
		/// </summary>
		static _Week OpenFreeWeek(int week)
		{
			Instance.Country.Calendar.Year.Weeks[week - 1].Element = null;
			return OpenWeek(week);
		}

		/// <summary>
		/// Tests that count yes votes call this first, so each of the party's lawmakers lands in
		/// the option pressed; VoteOnALaw then expects all 3.
		/// </summary>
		static void Loyal(_Party party)
		{
			foreach (_Person p in party.Lawmakers) p.Loyalty.Value = p.Loyalty.Max;
		}

		/// <summary>
		/// Both numbers start at 1 for the amendment: Amend(61, 10) puts a fresh copy of
		/// Lib.Amendments[9] into slot 0 of the law whose ID is 61.
		/// </summary>
		static void Amend(int law, int amendment)
		{
			Instance.Country.Laws.First(x => x.ID == law).Amendments[0] = new _Amendment(Lib.Amendments[amendment - 1]);
		}

		/// <summary>
		/// The first party in Parties that is not the player's, so the order of that list decides
		/// which party this is.
		/// </summary>
		static _Party Rival => Instance.Country.Parties.First(x => x != Instance.Party);

		/// <summary>
		/// Adds the element at the current turn and presses Turn, which brings it due at once. The
		/// same object is returned with its own type, so the caller can read its results.
		/// </summary>
		static T Due<T>(T element) where T : _Element
		{
			Instance.Country.Calendar.Add(element, Instance.Turn);
			TestGame.Press("UIGame.Turn");
			return element;
		}

		static string ChairOf(_Person person)
		{
			// A press path counts only siblings that print the same text as the chair. The chair's
			// index is therefore taken among the row's children whose ToString matches, not among
			// all the children. The row part of the path is everything before the first " (" in
			// the row's text.
			UnityEngine.Transform chair = person.Seat.Chair.transform, row = chair.parent;
			int i = Enumerable.Range(0, row.childCount).Select(row.GetChild).Where(x => x.ToString() == chair.ToString()).ToList().IndexOf(chair);
			return "PlenaryDirectory/" + row.gameObject.ToString().Split(" (")[0] + "/Seat(Clone)[" + i + "]:UIChair.Open";
		}

		[Fact]
		public void ProposeALaw()
		{
			// C1
			StartWithLawmakers(1);
			_Week week = OpenFreeWeek(3);
			TestGame.Press("UICalendarMenu.WriteButton");
			TestGame.Press("UICalendarLaw.OpenPersons");
			TestGame.Press("UIPersonElement.Select");
			TestGame.Press("UICalendarLaw.OpenLaws");
			TestGame.Press("LawBox(Clone)[1]:UILawBox.Select");
			TestGame.Press("UILaw.Confirm");
			// Money is read after Confirm and before Turn, because the proposal's Expenditure is
			// only charged when Turn commits it.
			int money = Instance.Party.Money;
			// With the job window open, Turn commits the job and closes the calendar instead of
			// moving on a week, so Instance.Turn stays at 1.
			TestGame.Press("UIGame.Turn");
			var vote = Assert.IsType<_VoteLaw>(week.Element);
			Assert.Equal(_Law._Mode.Write, vote.Mode);
			Assert.Equal(money - vote.Expenditure, Instance.Party.Money);
			// Committing the proposal marks the chosen proposer as busy for 2.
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
			// The constitution button opens only with 4 or more own lawmakers, as
			// ProposalsNeedOwnLawmakers shows, so this test seats 5.
			TestGame.Press("UICalendarMenu.ConstitutionButton");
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
			// Law box 0 and amendment box 2 are expected to give law 61 with amendment 12.
			Assert.Equal(61, vote.Law.ID);
			Assert.Equal(12, vote.Law.Amendments.Single().ID);
			// Unlike a plain proposal, this change is charged to the country's budget and not to
			// party money.
			Assert.Equal(budget - vote.Expenditure, Instance.Country.Budget);
		}

		[Fact]
		public void CallAReferendum()
		{
			// C3
			TestGame.NewStandardGame();
			_Week week = OpenFreeWeek(2);
			TestGame.Press("UICalendarMenu.Abrogative");
			TestGame.Press("UICalendarReferendum.OpenLaws");
			TestGame.Press("LawBox(Clone)[0]:UILawBox.Select");
			TestGame.Press("UILaw.Confirm");
			TestGame.Press("UIGame.Turn");
			var referendum = Assert.IsType<_Referendum>(week.Element);
			Assert.Equal(_Law._Mode.Remove, referendum.Mode);
			// The referendum was booked for week 2 at turn 1, so two more turns are played for it
			// to be held and checked.
			TestGame.Turns(2);
			Assert.True(referendum.Checked);
			Assert.Equal(referendum.Turnout, referendum.Yes + referendum.No);
			// The law stays in force exactly when yes does not beat no, so a tie keeps the law.
			Assert.Equal(referendum.Yes <= referendum.No, Instance.Country.Laws.Any(x => x.ID == referendum.Law.ID));
		}

		[Fact]
		public void AReferendumOnALawNoIdeologyMindsSplitsTheDecidedVoters()
		{
			// C3
			TestGame.NewStandardGame();
			// Voting duty (law 94) leans only to ideologies 2 and 3; with 1 and 4 the largest and 1 the main one, no leaning moves a vote.
			foreach (_Ideology ideology in Instance.Country.Ideologies) ideology.Number = new[] { 40, 20, 10, 30 }[ideology.ID - 1];
			Instance.World.MainIdeology.Add(1);
			var referendum = Due(new _Referendum(_Law._Mode.Write, new _Law(Lib.Laws[94]), Instance.Party.Leader));
			Assert.True(referendum.Checked);
			// 80% of the turnout counts as decided and the cast truncates. A turnout of 1001 gives
			// 800 decided, so each side must get at least 400.
			int decided = (int)(referendum.Turnout * 0.8f);
			Assert.Equal(referendum.Turnout, referendum.Yes + referendum.No);
			Assert.True(referendum.Yes >= decided / 2 && referendum.No >= decided / 2);
		}

		[Fact]
		public void RunAPoll()
		{
			// C4
			TestGame.NewStandardGame();
			_Week week = OpenFreeWeek(2);
			TestGame.Press("UICalendarMenu.PollButton");
			TestGame.Press("UICalendarPoll.OpenPolls");
			TestGame.Press("PollBox(Clone)[0]:UIPollBox.Select");
			int money = Instance.Party.Money;
			TestGame.Press("UIGame.Turn");
			var poll = Assert.IsType<_Poll>(week.Element);
			// The expected charge is the poll's price for booking at week 2, taken from party
			// money when Turn commits the poll.
			Assert.Equal(money - _Poll.Price(poll.Data, 2), Instance.Party.Money);
			TestGame.Turns(2);
			Assert.True(poll.Checked);
			// Each intData row starts with a party ID, and the rows follow the order of
			// PartiesActive.
			Assert.Equal(Instance.Country.PartiesActive.Select(x => x.ID), poll.intData.Select(x => x[0]));
			OpenWeek(2);
			var page = (UICalendarPoll)Instance.Game.Calendar.currentWindow.currentPage;
			// The rest of each row, with zeros dropped, must match the page's non-empty texts in
			// order, so a zero value shows as a blank cell.
			Assert.Equal(poll.intData.Select(x => string.Join(" ", x.Skip(1).Where(n => n > 0))), page.Elements.Select(x => string.Join(" ", x.Values.Select(v => v.text).Where(v => v != ""))));
		}

		/// <summary>
		/// Books an interview for week 2 with the first person and the first media outlet, commits
		/// it, and plays two turns to reach it. The interview is returned before a mission is
		/// chosen, because the week waits for that choice, as
		/// AnIdeologyStatementWaitsForTheLastPickedIdeology shows.
		/// </summary>
		static _Interview InterviewDue()
		{
			TestGame.NewStandardGame();
			_Week week = OpenFreeWeek(2);
			TestGame.Press("UICalendarMenu.InterviewButton");
			TestGame.Press("UICalendarInterview.OpenPersons");
			TestGame.Press("PersonBox(Clone)[0]:UIPersonElement.Select");
			TestGame.Press("UICalendarInterview.OpenMedia");
			TestGame.Press("UIMediaBox.Select");
			TestGame.Press("UIGame.Turn");
			var interview = Assert.IsType<_Interview>(week.Element);
			TestGame.Turns(2);
			return interview;
		}

		[Fact]
		public void GiveAnInterview()
		{
			// C5
			_Interview interview = InterviewDue();
			TestGame.Press("UICalendarInterview.OpenMissions");
			TestGame.Press("MissionBox(Clone)[0]:UIMissionBox.Select");
			// Value and Points are merged into one number so that a gain in points alone still
			// counts: Value 2 with Points 35 gives 235.
			int popularity = interview.Member.Popularity.Value * 100 + interview.Member.Popularity.Points;
			TestGame.Press("UIGame.Turn");
			Assert.True(interview.Checked);
			Assert.True(interview.Member.Popularity.Value * 100 + interview.Member.Popularity.Points > popularity);
			Assert.Contains(interview.Mission, Instance.Party.Missions);
		}

		static void PickMission(int id)
		{
			TestGame.Press("UICalendarInterview.OpenMissions");
			// The box index is found by sorting the available missions by Data.Type, the order
			// these tests expect the boxes to follow. A mission that is not available gives
			// FindIndex -1 and so a "[-1]" path.
			TestGame.Press("MissionBox(Clone)[" + _Mission.GetAvailable().OrderBy(x => x.Data.Type).ToList().FindIndex(x => x.ID == id) + "]:UIMissionBox.Select");
		}

		[Fact]
		public void AnInterviewTargetsTheLastPickedParty()
		{
			// C5
			_Interview interview = InterviewDue();
			PickMission(2);
			TestGame.Press("UICalendarInterview.OpenParties");
			TestGame.Press("PartyBox(Clone)[0]:UIPartyBox.Select");
			TestGame.Press("UICalendarInterview.OpenParties");
			// The second pick replaces the first, so the mission settings hold only
			// Competitors[1].
			TestGame.Press("PartyBox(Clone)[1]:UIPartyBox.Select");
			TestGame.Press("UIGame.Turn");
			Assert.True(interview.Checked);
			Assert.Equal(new float[] { Instance.Party.Competitors[1].ID }, interview.Mission.Settings.Data);
		}

		[Fact]
		public void AnIdeologyStatementWaitsForTheLastPickedIdeology()
		{
			// C5
			_Interview interview = InterviewDue();
			PickMission(19);
			// Mission 19 still lacks its ideology, so this Turn leaves the interview unchecked.
			TestGame.Press("UIGame.Turn");
			Assert.False(interview.Checked);
			TestGame.Press("UICalendarInterview.OpenIdeologies");
			TestGame.Press("IdeologyBox(Clone)[0]:UIIdeologyBox.Select");
			TestGame.Press("UICalendarInterview.OpenIdeologies");
			TestGame.Press("IdeologyBox(Clone)[1]:UIIdeologyBox.Select");
			TestGame.Press("UIGame.Turn");
			Assert.True(interview.Checked);
			Assert.Equal(new float[] { Instance.Country.Ideologies[1].ID }, interview.Mission.Settings.Data);
		}

		[Fact]
		public void ABudgetPromiseStepsUpFromTheBudget()
		{
			// C5
			_Interview interview = InterviewDue();
			// The budget stands 105 above what events give it: the promise goes up from there in steps of 20.
			Instance.Country.Budget = Instance.Country.BudgetEvents + 105;
			PickMission(3);
			// Steps of 20 from 105 run 105, 125, 145, 165, and a slider value of 155 is expected
			// to settle on 145, the highest step not above it.
			TestGame.Press("UICalendarInterview.SliderSettings = 155");
			TestGame.Press("UIGame.Turn");
			Assert.True(interview.Checked);
			Assert.Equal(145, interview.Mission.Settings.Value);
		}

		[Fact]
		public void OrganiseAPartyEvent()
		{
			// C6
			TestGame.NewStandardGame();
			_Week week = OpenFreeWeek(2);
			TestGame.Press("UICalendarMenu.EventButton");
			TestGame.Press("UICalendarEvent.OpenEvents");
			TestGame.Press("UIEventBox.Select");
			// The duration slider sets the event's Turns, and the charge on Turn is 8 times the
			// event's CostMoney.
			TestGame.Press("UICalendarEvent.DurationSlider = 8");
			int money = Instance.Party.Money;
			TestGame.Press("UIGame.Turn");
			var e = Assert.IsType<_Event>(week.Element);
			Assert.Equal(8, e.Turns);
			Assert.Equal(money - 8 * e.Data.CostMoney, Instance.Party.Money);
			TestGame.Turns(2);
			Assert.Contains(e, Instance.Country.Events);
		}

		[Fact]
		public void PayToInfluenceAVote()
		{
			// C7
			StartWithLawmakers(1);
			_Person target = Rival.AddLawmaker();
			target.Loyalty.Value = 0;
			Instance.Country.Parliament.Plenary.Refresh();
			Instance.Party.Black = 200;
			float corruption = Instance.Country.Corruption;
			Due(new _VoteLaw(_Law._Mode.Write, new _Law(Lib.Laws[12]), Instance.Party.Lawmakers[0]));
			// The vote price is read before the purchase, so black money is expected to fall by
			// exactly that amount from 200, with corruption rising by 1.
			int cost = target.CostVote;
			TestGame.Press(ChairOf(target));
			TestGame.Press("UIPerson.ButtonBuyVote");
			Assert.Equal(Instance.Party.ID, target.nextVotePartyID);
			Assert.Equal(200 - cost, Instance.Party.Black);
			Assert.Equal(corruption + 1, Instance.Country.Corruption);
		}

		[Fact]
		public void PayToWithdrawARivalProposal()
		{
			// C7
			TestGame.NewStandardGame();
			_Person proposer = Rival.AddLawmaker();
			// The proposer is set busy for 2, and the withdrawal is expected to clear that.
			proposer.Busy = 2;
			Instance.Party.Black = 100;
			Instance.Country.Calendar.Add(new _VoteLaw(_Law._Mode.Write, new _Law(Lib.Laws[12]), proposer), 3);
			_Week week = OpenWeek(3);
			TestGame.Press("UICalendarLaw.ButtonWithdraw");
			Assert.Null(week.Element);
			// The expected withdrawal cost is written as 60 - 2 * 8 = 44, which leaves 56 of the
			// 100. PricesFallTheEarlierTheyAreBooked expects the same 44 for a proposal in week 3.
			Assert.Equal(100 - (60 - 2 * 8), Instance.Party.Black);
			Assert.Equal(0, proposer.Busy);
		}

		[Fact]
		public void VoteOnALaw()
		{
			// V1
			StartWithLawmakers(3);
			Loyal(Instance.Party);
			var vote = Due(new _VoteLaw(_Law._Mode.Write, new _Law(Lib.Laws[12]), Instance.Party.Lawmakers[1]));
			// "Votes[1]" is the second option, and its Data entry is expected to hold all 3 loyal
			// lawmakers.
			TestGame.Press("Votes[1]:UIVote.Button");
			Assert.True(vote.Checked);
			Assert.Equal(3, vote.Data[1].Lawmakers.Count);
			Assert.Contains(Instance.Country.Laws, x => x.ID == 12);
			// Passing the vote also adds a cooldown entry for law 12 with the value 18.
			Assert.Contains(Instance.Country.VotesCooldown, x => x[0] == 12 && x[1] == 18);
		}

		[Fact]
		public void VetoALawAsPresident()
		{
			// V2
			StartWithLawmakers(2);
			Instance.Country.Parliament.Government.AddPresident(Instance.Party.Leader);
			Rival.AddLawmaker();
			Instance.Country.Parliament.Plenary.Refresh();
			int budget = Instance.Country.Budget;
			var vote = Due(new _VoteLaw(_Law._Mode.Write, new _Law(Lib.Laws[12]), Rival.Lawmakers[0]));
			// The president's chair sits in the government directory and not in the plenary, so
			// ChairOf is not used here.
			TestGame.Press("GovernmentDirectory/Seat(Clone):UIChair.Open");
			TestGame.Press("UIPerson.ButtonVeto");
			Assert.True(vote.Checked);
			// The veto ends the vote with no option data, takes CostVeto from the budget, and
			// keeps law 12 out of force.
			Assert.Empty(vote.Data);
			Assert.Equal(budget - vote.CostVeto, Instance.Country.Budget);
			Assert.DoesNotContain(Instance.Country.Laws, x => x.ID == 12);
		}

		[Fact]
		public void BuyVotesBeforeAnElection()
		{
			// V3
			TestGame.NewStandardGame();
			Instance.Party.Black = 100;
			float corruption = Instance.Country.Corruption;
			// Week 8 holds the election planned at the start, as
			// TheCalendarIsPlannedByLegislatureTermAndMode shows.
			_Week week = OpenWeek(8);
			TestGame.Press("UICalendarElection.BuyButton");
			var election = Assert.IsType<_Election>(week.Element);
			Assert.True(election.votersPaid);
			// Buying the voters takes 70 of the 100 in black money and adds 4 to corruption, and
			// the button is then disabled.
			Assert.Equal(30, Instance.Party.Black);
			Assert.Equal(corruption + 4, Instance.Country.Corruption);
			Assert.Contains("UICalendarElection.BuyButton (disabled)", Player.Screen());
		}

		[Fact]
		public void ElectThePresident()
		{
			// V4
			StartWithLawmakers(4);
			Loyal(Instance.Party);
			Rival.AddLawmaker(); Rival.AddLawmaker();
			Instance.Country.Parliament.Plenary.Refresh();
			var vote = Due(new _VotePerson());
			// The button pressed sits under the leader's entry, whose index is the leader's
			// position in Candidates.
			TestGame.Press("PersonElement(Clone)[" + vote.Candidates.IndexOf(Instance.Party.Leader) + "]/Vote:UIVote.Button");
			Assert.True(vote.Checked);
			Assert.Equal(Instance.Party.Leader, Instance.Country.Parliament.Government.President);
			Assert.Equal(_Person._Degree.President, Instance.Party.Leader.Degree);
		}

		[Fact]
		public void VoteTheNextResearch()
		{
			// V5
			StartWithLawmakers(3);
			Loyal(Instance.Party);
			var vote = Due(new _VoteResearch());
			TestGame.Press("Votes[1]:UIVote.Button");
			Assert.True(vote.Checked);
			Assert.Equal(vote.Researches[1], Instance.Country.ResearchCurrent);
		}

		[Fact]
		public void LaunderMoneyIntoAFundraiser()
		{
			// V6
			TestGame.NewStandardGame();
			Instance.Party.Black = 60;
			float corruption = Instance.Country.Corruption;
			float voters = Instance.Party.Voters;
			var fundraise = new _Fundraise();
			Instance.Country.Calendar.Add(fundraise, 5);
			OpenWeek(5);
			TestGame.Press("UICalendarFundraise.WashButton");
			Assert.True(fundraise.washPaid);
			// Laundering into the fundraiser takes 50 of the 60 in black money, adds 2 to
			// corruption, and costs between 0.04 and 0.31 in voters.
			Assert.Equal(10, Instance.Party.Black);
			Assert.Equal(corruption + 2, Instance.Country.Corruption);
			Assert.InRange(Instance.Party.Voters, voters - 0.31f, voters - 0.04f);
		}

		[Fact]
		public void DonateToADisasterInOpposition()
		{
			// V7
			TestGame.NewStandardGame();
			var flood = Due(new _Event(Lib.Events[1], 0));
			int money = Instance.Party.Money;
			float voters = Instance.Party.Voters;
			TestGame.Press("UICalendarEvent.Donate");
			Assert.True(flood.donated);
			Assert.Contains(flood, Instance.Country.Events);
			// The donation costs 5 for each turn the flood lasts.
			Assert.Equal(money - 5 * flood.Turns, Instance.Party.Money);
			Assert.True(Instance.Party.Voters > voters);
		}

		[Fact]
		public void ViewThePastResults()
		{
			// V8
			StartWithLawmakers(2);
			Loyal(Instance.Party);
			Due(new _VoteLaw(_Law._Mode.Write, new _Law(Lib.Laws[12]), Instance.Party.Lawmakers[1]));
			TestGame.Press("Votes[0]:UIVote.Button");
			TestGame.Press("UIGame.Turn");
			OpenWeek(1);
			var page = Assert.IsType<UICalendarLaw>(Instance.Game.Calendar.currentWindow.currentPage);
			// Reopening week 1 after the vote shows the law page with ID 4 and its past counts: 2
			// votes on the first option and none on the other two.
			Assert.Equal(4, page.ID);
			Assert.Equal(new[] { "2", "0", "0" }, page.Votes.Select(x => x.Count.text));
		}

		/// <summary>
		/// Runs the law-vote result on counts the test chooses, with no parliament and no presses.
		/// </summary>
		class Tally : _VoteLaw
		{
			internal Tally(int law) : base(_Law._Mode.Write, new _Law(Lib.Laws[law]), Instance.Party.Leader) { }

			internal bool Passes(int yes, int no)
			{
				// Builds four option buckets. Bucket 0 holds no, bucket 1 holds yes, and bucket 2
				// always holds 9 more. The entries are placeholder zeros, because only the counts
				// matter.
				Data = Enumerable.Range(0, 4).Select(x => new _Data(x)).ToList();
				Data[0].Lawmakers.AddRange(Enumerable.Repeat(0, no));
				Data[1].Lawmakers.AddRange(Enumerable.Repeat(0, yes));
				Data[2].Lawmakers.AddRange(Enumerable.Repeat(0, 9));
				// An empty Present list is set before vote_results runs.
				Present = new System.Collections.Generic.List<_Person>();
				vote_results();
				// The tests treat Mark.Position 2 as a passed vote.
				return Mark.Position == 2;
			}
		}

		[Fact]
		public void LawsPassByMajorityAndConstitutionalLawsByTheQualifiedMajority()
		{
			TestGame.NewStandardGame();
			Assert.True(new Tally(12).Passes(6, 5));
			Assert.False(new Tally(12).Passes(5, 5));
			// Amendments 10 to 13 of law 61 raise what law 66 needs. Amendment 10 passes it with a
			// plain 6 to 5. Amendment 11 needs 7, amendment 12 needs 8 and amendment 13 needs 9,
			// out of 11 yes and no votes. Law 12 keeps the plain majority.
			Amend(61, 10);
			Assert.True(new Tally(66).Passes(6, 5));
			Assert.False(new Tally(66).Passes(5, 5));
			Amend(61, 11);
			Assert.False(new Tally(66).Passes(6, 5));
			Assert.True(new Tally(66).Passes(7, 4));
			Amend(61, 12);
			Assert.False(new Tally(66).Passes(7, 4));
			Assert.True(new Tally(66).Passes(8, 3));
			Amend(61, 13);
			Assert.False(new Tally(66).Passes(8, 3));
			Assert.True(new Tally(66).Passes(9, 2));
		}

		[Fact]
		public void SeatsGoByLargestRemainderAboveTheThreshold()
		{
			// V3
			TestGame.NewStandardGame();
			_Party[] parties = Instance.Country.PartiesActive.OrderBy(x => x.ID).ToArray();
			float[] voters = { 9, 40, 30, 21 };
			for (int i = 0; i < 4; i++) parties[i].Voters = voters[i];
			Amend(77, 21);
			var election = Due(new _Election());
			// There are 28 seats in all. The shares 9/40/30/21% give quotas of 2.52, 11.2, 8.4 and
			// 5.88, whose whole parts are 2, 11, 8 and 5, or 26 seats. The two seats left go to
			// the largest remainders, .88 and .52, which gives 3, 11, 8 and 6.
			Assert.Equal(new[] { 3, 11, 8, 6 }, parties.Select(x => x.Lawmakers.Count));
			Assert.Contains(election.Data[0].Percent.ToString("F2") + "%", Player.Screen());
			// Holding an election plans the next election for week 26 and the presidential vote
			// for week 28.
			Assert.IsType<_Election>(Instance.Country.Calendar.GetWeek(26).Element);
			Assert.IsType<_VotePerson>(Instance.Country.Calendar.GetWeek(28).Element);
			TestGame.Press("UICalendarWindow.Close");
			Amend(77, 27);
			Due(new _Election());
			// Amendment 27 drops the 9% party, so the remaining shares are out of 91. That gives
			// quotas of 12.31, 9.23 and 6.46, whole parts of 12, 9 and 6, and the one seat left
			// goes to the .46 remainder.
			Assert.Equal(new[] { 0, 12, 9, 7 }, parties.Select(x => x.Lawmakers.Count));
		}

		[Fact]
		public void TheCalendarIsPlannedByLegislatureTermAndMode()
		{
			TestGame.NewStandardGame();
			_Calendar calendar = Instance.Country.Calendar;
			// Returns the weeks of the first election, the first presidential vote and the first
			// research vote in year one.
			Func<int[]> planned = () => new[] { typeof(_Election), typeof(_VotePerson), typeof(_VoteResearch) }.Select(t => calendar.Years[0].Weeks.First(w => w.Element?.GetType() == t).ID).ToArray();
			Assert.Equal(new[] { 8, 10, 18 }, planned());
			Assert.Contains(calendar.Years[0].Weeks, w => w.Element is _Fundraise && w.ID >= 2 && w.ID <= 25);
			// Amendment 6 of law 3 moves all three planned weeks 2 later, and amendment 9 moves
			// them 4 later.
			Amend(3, 6);
			calendar.RemoveAll();
			calendar.PlanStart();
			Assert.Equal(new[] { 10, 12, 20 }, planned());
			Amend(3, 9);
			calendar.RemoveAll();
			calendar.PlanStart();
			Assert.Equal(new[] { 12, 14, 22 }, planned());
			var shifted = new _Fundraise();
			// Week 12 already holds the presidential vote, so Shift mode places the new element in
			// week 13.
			calendar.Add(shifted, 12, _Calendar.Mode.Shift);
			Assert.Equal(13, shifted.Turn);
			// Amendment 9 is still in force here. Tutorial mode then plans the weeks as 6, 12, 20
			// and Benchmark mode as 10, 12, 20, both through Plan and not PlanStart.
			Instance.Data.Mode = Instance._Mode.Tutorial;
			calendar.RemoveAll();
			calendar.Plan();
			Assert.Equal(new[] { 6, 12, 20 }, planned());
			Instance.Data.Mode = Instance._Mode.Benchmark;
			calendar.RemoveAll();
			calendar.Plan();
			Assert.Equal(new[] { 10, 12, 20 }, planned());
		}

		[Fact]
		public void PricesFallTheEarlierTheyAreBooked()
		{
			TestGame.NewStandardGame();
			_Person person = Instance.Party.Leader;
			person.Experience.Value = 0;
			var law = new _Law(Lib.Laws[12]);
			int[] turns = { 1, 2, 3, 4, 6, 9 };
			// A law's price falls the earlier it is booked: 16 at turn 1 down to 10 at turn 9 with
			// no experience, and 5 at turn 9 with experience 3.
			Assert.Equal(new[] { 16, 13, 13, 12, 11, 10 }, turns.Select(t => _VoteLaw.Price(law, person, t)));
			person.Experience.Value = 3;
			Assert.Equal(5, _VoteLaw.Price(law, person, 9));
			Assert.Equal(new[] { 25, 24, 23, 22, 20, 18 }, turns.Select(t => _Poll.Price(Lib.Polls[0], t)));
			Assert.Equal(new[] { 34, 33, 32, 31, 29, 27 }, turns.Select(t => _Poll.Price(Lib.Polls[3], t)));
			var proposal = new _VoteLaw(_Law._Mode.Write, law, person);
			Instance.Country.Calendar.Add(proposal, 3);
			// Placing the same proposal in week 3 gives a withdrawal cost of 44, and placing it in
			// week 9 gives 15.
			Assert.Equal(44, proposal.CostWithdraw);
			Instance.Country.Calendar.Add(proposal, 9);
			Assert.Equal(15, proposal.CostWithdraw);
		}

		[Fact]
		public void AVotedLawWaitsForItsCooldown()
		{
			StartWithLawmakers(1);
			// A young lawmaker who is never absent: the week leaves him free to propose again.
			Instance.Party.Lawmakers[0].BehaviourID = 7;
			Instance.Party.Lawmakers[0].Age = 40;
			// A cooldown entry of [12, 1] blocks law 12 for one week.
			Instance.Country.VotesCooldown.Add(new System.Collections.Generic.List<int> { 12, 1 });
			// The path is built before any window opens, from the write-law list sorted by name.
			// That lets the same box be pressed again after the week passes.
			string box = "LawBox(Clone)[" + Instance.Country.AvailableLawsWriteUI.OrderBy(x => x.Data.Name).ToList().FindIndex(x => x.ID == 12) + "]:UILawBox.Select";
			OpenFreeWeek(3);
			TestGame.Press("UICalendarMenu.WriteButton");
			TestGame.Press("UICalendarLaw.OpenPersons");
			TestGame.Press("UIPersonElement.Select");
			TestGame.Press("UICalendarLaw.OpenLaws");
			TestGame.Press(box);
			Assert.DoesNotContain("UILaw.Confirm", Player.Buttons());
			TestGame.Press("UICalendarWindow.Close");
			TestGame.Press("UIGame.Turn");
			// One Turn runs the cooldown out, so the list empties and Confirm shows again.
			Assert.Empty(Instance.Country.VotesCooldown);
			OpenFreeWeek(3);
			TestGame.Press("UICalendarMenu.WriteButton");
			TestGame.Press("UICalendarLaw.OpenPersons");
			TestGame.Press("UIPersonElement.Select");
			TestGame.Press("UICalendarLaw.OpenLaws");
			TestGame.Press(box);
			Assert.Contains("UILaw.Confirm", Player.Buttons());
		}

		[Fact]
		public void TheVetoNeedsALawVoteAndTheBudget()
		{
			StartWithLawmakers(1);
			Instance.Country.Parliament.Government.AddPresident(Instance.Party.Leader);
			TestGame.Press("GovernmentDirectory/Seat(Clone):UIChair.Open");
			Assert.Contains("UIPerson.ButtonVeto (disabled)", Player.Screen());
			TestGame.Press("UIPerson.Close");
			// With a due law vote but a budget of only 9, the veto stays disabled.
			Instance.Country.Budget = 9;
			Due(new _VoteLaw(_Law._Mode.Write, new _Law(Lib.Laws[12]), Instance.Party.Lawmakers[0]));
			TestGame.Press("GovernmentDirectory/Seat(Clone):UIChair.Open");
			Assert.Contains("UIPerson.ButtonVeto (disabled)", Player.Screen());
		}

		[Fact]
		public void ABoughtPartyVotesWithTheBuyer()
		{
			StartWithLawmakers(1);
			for (int i = 0; i < 3; i++) Rival.AddLawmaker().Loyalty.Value = 0;
			Instance.Country.Parliament.Plenary.Refresh();
			Instance.Party.Black = 1000;
			var vote = Due(new _VoteLaw(_Law._Mode.Write, new _Law(Lib.Laws[12]), Instance.Party.Lawmakers[0]));
			// One payment to the rival's leader is expected to set the next vote of each rival
			// lawmaker to the player's party.
			int cost = Rival.Leader.CostPartyVote;
			TestGame.Press(ChairOf(Rival.Leader));
			TestGame.Press("UIPerson.ButtonBuyPartyVote");
			Assert.Equal(1000 - cost, Instance.Party.Black);
			Assert.All(Rival.Lawmakers, x => Assert.Equal(Instance.Party.ID, x.nextVotePartyID));
			// Even after the rival lawmakers are set fully loyal, their bought votes still go to
			// the buyer, so the yes option is expected to count 4.
			Loyal(Rival);
			TestGame.Press("UIPerson.Close");
			TestGame.Press("Votes[1]:UIVote.Button");
			Assert.Equal(4, vote.Data[1].Lawmakers.Count);
		}

		[Fact]
		public void FixOrStealADisasterAsPresident()
		{
			StartWithLawmakers(1);
			Instance.Country.Parliament.Government.AddPresident(Instance.Party.Leader);
			var flood = Due(new _Event(Lib.Events[1], 0));
			int budget = Instance.Country.Budget, turns = flood.Turns;
			Assert.Contains("\"Steal\"", Player.Screen());
			TestGame.Press("UICalendarEvent.Fix");
			Assert.Equal(budget - 5 * turns, Instance.Country.Budget);
			// Fixing costs 5 per turn from the budget and leaves 70% of the turns, rounded up, so
			// 5 turns leave 4. Stealing is then disabled.
			Assert.Equal(_Math.RoundUp(turns * 0.7f), flood.TurnsLeft);
			Assert.Contains("UICalendarEvent.Steal (disabled)", Player.Screen());
			TestGame.Press("UIGame.Turn");
			flood = Due(new _Event(Lib.Events[1], 0));
			budget = Instance.Country.Budget;
			int black = Instance.Party.Black;
			TestGame.Press("UICalendarEvent.Steal");
			Assert.Equal(budget - 5 * flood.Turns, Instance.Country.Budget);
			// Stealing takes the same amount from the budget and gives black money of 2.5 per
			// turn, rounded up, so 3 turns give 8.
			Assert.Equal(black + _Math.RoundUp(2.5f * flood.Turns), Instance.Party.Black);
		}

		[Fact]
		public void ProposalsNeedOwnLawmakers()
		{
			TestGame.NewStandardGame();
			OpenFreeWeek(3);
			UICalendarMenu menu = Instance.Game.Calendar.currentWindow.Menu;
			// With no own lawmakers, none of the three law buttons opens. Three lawmakers open
			// write and remove, and a fourth opens the constitution button.
			Assert.False(menu.WriteButton.interactable || menu.RemoveButton.interactable || menu.ConstitutionButton.interactable);
			TestGame.Press("UICalendarWindow.Close");
			for (int i = 0; i < 3; i++) Instance.Party.AddLawmaker();
			OpenFreeWeek(3);
			menu = Instance.Game.Calendar.currentWindow.Menu;
			Assert.True(menu.WriteButton.interactable && menu.RemoveButton.interactable);
			Assert.False(menu.ConstitutionButton.interactable);
			TestGame.Press("UICalendarWindow.Close");
			Instance.Party.AddLawmaker();
			OpenFreeWeek(3);
			Assert.True(Instance.Game.Calendar.currentWindow.Menu.ConstitutionButton.interactable);
		}

		[Fact]
		public void PassedVotesRemoveAndAmendLaws()
		{
			StartWithLawmakers(2);
			Loyal(Instance.Party);
			Due(new _VoteLaw(_Law._Mode.Remove, Instance.Country.Laws.First(x => x.ID == 4), Instance.Party.Lawmakers[1]));
			TestGame.Press("Votes[1]:UIVote.Button");
			Assert.DoesNotContain(Instance.Country.Laws, x => x.ID == 4);
			TestGame.Press("UICalendarWindow.Close");
			var law = new _Law(Lib.Laws[61]);
			law.Amendments[0] = new _Amendment(Lib.Amendments[12]);
			Due(new _VoteLaw(_Law._Mode.Change, law, Instance.Party.Lawmakers[1]));
			TestGame.Press("Votes[1]:UIVote.Button");
			TestGame.Press("UIGame.Turn");
			// Lib.Amendments[12] is expected to become amendment 13 of law 61 once the change
			// passes and the turn ends.
			Assert.Equal(13, Instance.Country.CheckAmendment(61));
		}

		[Fact]
		public void CitizensElectThePresidentInADirectElection()
		{
			StartWithLawmakers(2);
			Rival.AddLawmaker();
			Instance.Country.Parliament.Plenary.Refresh();
			// Amendment 16 of law 65 makes the presidential vote resolve on its own when it comes
			// due, with 2 candidates. A tie for first place leaves no president.
			Amend(65, 16);
			var vote = Due(new _VotePerson());
			Assert.True(vote.Checked);
			Assert.Equal(2, vote.Candidates.Count);
			var top = vote.Data.OrderByDescending(x => x.Votes).ToList();
			Assert.Equal(top[0].Votes == top[1].Votes ? null : top[0].Candidate, Instance.Country.Parliament.Government.President);
		}
	}
}
