/*
 * Drives the new-game flow as a player would. Each test passes text commands to TestGame.Press,
 * which also asserts that Player.Errors is empty, and then checks the Lib.UI screens, the running
 * game in Instance, and the saved Settings and Parties data. Every test begins with
 * TestGame.Start, directly or through a helper, so it gets a fresh data folder. A later
 * TestGame.Start(false) reloads over the same folder, so the asserts after it see only what was
 * persisted.
 */
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	// Setting up a new game: the new-game menu, the standard and advanced screens, country, party, custom parties,
	// victory condition, and the random, tutorial and benchmark games.
	public class NewGameJobsTests
	{
		/// <summary>
		/// Starts fresh and walks from the main menu through the chosen mode screen to the party
		/// list. The mode text is pasted into both "UINewgame.&lt;mode&gt;Game" and
		/// "UI&lt;mode&gt;.ButtonParties", so it must name a screen that has both, as "Standard" or
		/// "Advanced" do here; for example, "Advanced" presses UINewgame.AdvancedGame and then
		/// UIAdvanced.ButtonParties.
		/// </summary>
		static void OpenParties(string mode)
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame." + mode + "Game");
			TestGame.Press("UI" + mode + ".ButtonParties");
		}

		/// <summary>
		/// Builds the prefix for one row of the party list, and the caller appends the action. For
		/// example, PartyElement(2) + "Button" gives "Party(Clone)[2]:UIPartiesElement.Button". The
		/// country's parties fill the first rows, so index Lib.UI.Parties.Parties.Count addresses
		/// the first custom row.
		/// </summary>
		static string PartyElement(int index) => "Party(Clone)[" + index + "]:UIPartiesElement.";

		// N1
		[Fact]
		public void NewGameMenuRemembersTheModeAndGoesBack()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.AdvancedGame");
			Assert.True(Lib.UI.Advanced.gameObject.activeSelf);
			// Newgame.Mode holds the mode screen last opened, and Back on that screen returns to
			// the new-game menu.
			Assert.Same(Lib.UI.Advanced, Lib.UI.Newgame.Mode);
			TestGame.Press("UIAdvanced.Back");
			TestGame.Press("UINewgame.StandardGame");
			Assert.Same(Lib.UI.Standard, Lib.UI.Newgame.Mode);
			TestGame.Press("UIStandard.Back");
			TestGame.Press("UINewgame.Back");
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
		}

		// N2
		[Fact]
		public void StandardGameStartsWithTheChosenYearAndDifficulty()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.StandardGame");
			// The asserts below expect difficulty 6 to come out as _Main.M7.
			TestGame.Press("UIStandard.SetDifficulty 6");
			TestGame.Press("UIStandard.TimeSlider = 1990");
			// The slider is set directly and then refreshed before Start; the test relies on 1990
			// reaching both the game and the saved Standard settings.
			TestGame.Press("UIStandard.RefreshSlider");
			TestGame.Press("UIStandard.ButtonStart");

			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			Assert.Equal(Instance._Mode.Standard, Instance.Data.Mode);
			Assert.Equal(_Difficulty._Main.M7, Instance.Difficulty.Main);
			Assert.Equal(1990, Instance.Data.startYear);
			// Reloading without a new folder proves that the year and difficulty were written to
			// Settings, not only held in memory.
			TestGame.Start(false);
			Assert.Equal(1990, Settings.Data.Standard.startYear);
			Assert.Equal(_Difficulty._Main.M7, Settings.Data.Standard.Difficulty.Main);
		}

		[Fact]
		public void StandardStartYearIsKeptInsideTheRange()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.StandardGame");
			TestGame.Press("UIStandard.TimeInput = 1975");
			TestGame.Press("UIStandard.OnValueChanged");
			Assert.Equal(1975, Lib.UI.Standard.TimeSlider.value);
			// An out-of-range value typed while editing leaves the slider where it was (1975);
			// only OnEditEnd corrects the text.
			TestGame.Press("UIStandard.TimeInput = 3000");
			TestGame.Press("UIStandard.OnValueChanged");
			Assert.Equal(1975, Lib.UI.Standard.TimeSlider.value);
			// On edit end, 3000 is pulled down to maxYear in both the text and the slider, and
			// 1000 is pulled up to minYear.
			TestGame.Press("UIStandard.OnEditEnd");
			Assert.Equal(Instance.maxYear.ToString(), Lib.UI.Standard.TimeInput.text);
			Assert.Equal(Instance.maxYear, Lib.UI.Standard.TimeSlider.value);
			TestGame.Press("UIStandard.TimeInput = 1000");
			TestGame.Press("UIStandard.OnEditEnd");
			Assert.Equal(Instance.minYear.ToString(), Lib.UI.Standard.TimeInput.text);
			// Empty input is treated like a too-low year and becomes minYear.
			TestGame.Press("UIStandard.TimeInput =");
			TestGame.Press("UIStandard.OnEditEnd");
			Assert.Equal(Instance.minYear.ToString(), Lib.UI.Standard.TimeInput.text);
			Assert.Equal(Instance.minYear, Lib.UI.Standard.TimeSlider.value);
		}

		[Fact]
		public void CitizensStartWithTheIdeologiesOfTheCountrysParties()
		{
			TestGame.NewStandardGame();
			// Freeland's parties lean to ideologies 1-4 with positive weights 4, 5, 3 and 2 of 14: its 120 citizens are
			// shared by them, and the two left over take any ideology.
			int[] share = { 34, 42, 25, 17 };
			// Each ideology must get at least its rounded-down share and at most two more, since
			// the two leftover citizens may go to any ideology. For example, 120 × 5 / 14 = 42.86
			// rounds down to 42, so ideology 2 may have 42 to 44 citizens.
			for (int id = 1; id <= 4; id++)
				Assert.InRange(Instance.Country.Citizens.Count(x => x.ideologyID == id), share[id - 1], share[id - 1] + 2);
		}

		// N3
		[Fact]
		public void AdvancedGameStartsWithItsOptions()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.AdvancedGame");
			// Each option is pressed once. From the defaults, the asserts expect difficulty M5,
			// speed 1 and a start percentage of 6. Sandbox is expected to give 2000 money and 2000
			// black, and Research every entry of Lib.Researches.
			foreach (string press in new[] { "AddDifficulty", "AddSpeed", "AddVoters", "Sandbox on", "Research on", "Events off" })
				TestGame.Press("UIAdvanced." + press);
			TestGame.Press("UIAdvanced.TimeInput = 2001");
			TestGame.Press("UIAdvanced.OnEditEnd");
			TestGame.Press("UIAdvanced.ButtonStart");

			Assert.Equal(Instance._Mode.Advanced, Instance.Data.Mode);
			Assert.Equal(_Difficulty._Main.M5, Instance.Difficulty.Main);
			Assert.Equal(1, Instance.Data.Speed);
			Assert.Equal(2001, Instance.Data.startYear);
			Assert.True(Instance.Data.disableEvents);
			Assert.Equal(6, Instance.Data.startPercentageValue);
			Assert.Equal(2000, Instance.Party.Money);
			Assert.Equal(2000, Instance.Party.Black);
			Assert.Equal(Lib.Researches.Count, Instance.Country.Researches.Count);
		}

		[Fact]
		public void AdvancedOptionsStayInTheirRanges()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.AdvancedGame");
			// Eight rounds press past the top of difficulty and speed and below the bottom of the
			// voter percentage, so the values must stop at M7, 2 and 0.
			for (int i = 0; i < 8; i++)
				foreach (string press in new[] { "AddDifficulty", "AddSpeed", "RemoveVoters" })
					TestGame.Press("UIAdvanced." + press);
			Assert.Equal(_Difficulty._Main.M7, Settings.Data.Advanced.Difficulty.Main);
			Assert.Equal(2, Settings.Data.Advanced.Speed);
			Assert.Equal(0, Settings.Data.Advanced.startPercentageValue);
			// Twenty-five rounds push each option to its other end: M1, speed 0 (shown as the Slow
			// text) and a percentage of 20.
			for (int i = 0; i < 25; i++)
				foreach (string press in new[] { "RemoveDifficulty", "RemoveSpeed", "AddVoters" })
					TestGame.Press("UIAdvanced." + press);
			Assert.Equal(_Difficulty._Main.M1, Settings.Data.Advanced.Difficulty.Main);
			Assert.Equal(0, Settings.Data.Advanced.Speed);
			Assert.Equal(20, Settings.Data.Advanced.startPercentageValue);
			Assert.Equal(Language.System.Slow, Lib.UI.Advanced.SpeedValue.text);
			TestGame.Press("UIAdvanced.TimeInput = 1990");
			TestGame.Press("UIAdvanced.OnEditEnd");
			// A year too large for an int still ends the edit without an error. Unlike the
			// standard screen, the advanced screen is expected to keep the previous 1990 in both
			// the text and the settings.
			TestGame.Press("UIAdvanced.TimeInput = 99999999999");
			TestGame.Press("UIAdvanced.OnEditEnd");
			Assert.Equal("1990", Lib.UI.Advanced.TimeInput.text);
			Assert.Equal(1990, Settings.Data.Advanced.startYear);
		}

		[Fact]
		public void SandboxMoneyAndBudgetNeverChange()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.AdvancedGame");
			TestGame.Press("UIAdvanced.Sandbox on");
			TestGame.Press("UIAdvanced.ButtonStart");
			// The budget is read after start, because the sandbox check compares against whatever
			// the new game begins with.
			int budget = Instance.Country.Budget;

			// In a sandbox game, removing and adding money, black and budget must all leave the
			// values unchanged.
			Instance.Party.RemoveMoney(500);
			Instance.Party.RemoveBlack(500);
			Instance.Party.AddMoney(50);
			Instance.Country.RemoveBudget(100);
			Assert.Equal(2000, Instance.Party.Money);
			Assert.Equal(2000, Instance.Party.Black);
			Assert.Equal(budget, Instance.Country.Budget);
		}

		// N4
		[Fact]
		public void ChoosingACountryPicksItsFirstParty()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.StandardGame");
			TestGame.Press("UIStandard.ButtonCountries");
			// Row 1 of the country list is expected to be the second country by Name, so the list
			// must be sorted the same way.
			_CountryData country = Lib.Countries.Values.OrderBy(x => x.Name).ElementAt(1);
			// Info shows the country's name, and Back must return to the list for the choice that
			// follows.
			TestGame.Press("Country(Clone)[1]:UICountriesElement.Info");
			Assert.Equal(Language.Countries[country.ID], Lib.UI.CountryInfo.Name.text);
			TestGame.Press("UICountryInfo.Back");
			TestGame.Press("Country(Clone)[1]:UICountriesElement.Button");

			// The expected party is the first one of that country in Lib.Parties order.
			int party = Lib.Parties.First(x => x.Country == country).ID;
			Assert.True(Lib.UI.Standard.gameObject.activeSelf);
			Assert.Equal(Language.Countries[country.ID], Lib.UI.Standard.NationName.text);
			// A country choice writes to both the Standard and the Advanced settings, and so does
			// the party choice.
			Assert.Equal(new[] { country.ID, country.ID }, new[] { Settings.Data.Standard.CountryID, Settings.Data.Advanced.CountryID });
			Assert.Equal(new[] { party, party }, new[] { Settings.Data.Standard.PartyID, Settings.Data.Advanced.PartyID });
		}

		[Fact]
		public void ChoosingACountryKeepsTheCustomParty()
		{
			OpenParties("Standard");
			TestGame.Press("UIParties.Add");
			// Selects the newly added custom party, which sits right after the country's parties.
			TestGame.Press(PartyElement(Lib.UI.Parties.Parties.Count) + "Button");
			TestGame.Press("UIStandard.ButtonCountries");
			// Picking a country after that must not replace the custom party with the country's
			// first party.
			TestGame.Press("Country(Clone)[1]:UICountriesElement.Button");

			Assert.Equal(Parties.Data.Custom[0].ID, Settings.Data.Standard.PartyID);
			Assert.Equal(Parties.Data.Custom[0].ID, Settings.Data.Advanced.PartyID);
		}

		// N5
		[Fact]
		public void ChoosingAPartySavesIt()
		{
			OpenParties("Advanced");
			// The party is captured before any press, so the later asserts compare against that
			// row's object.
			_Party party = Lib.UI.Parties.Parties[2];
			// The include switch is turned off first, to check below that the flag survives a
			// reload together with the choice.
			TestGame.Press(PartyElement(2) + "IncludeSwitch off");
			TestGame.Press(PartyElement(2) + "Button");

			Assert.True(Lib.UI.Advanced.gameObject.activeSelf);
			Assert.Equal(party.Fullname, Lib.UI.Advanced.PartyName.text);
			Assert.Equal(new[] { party.ID, party.ID }, new[] { Settings.Data.Standard.PartyID, Settings.Data.Advanced.PartyID });
			TestGame.Start(false);
			Assert.Equal(party.ID, Settings.Data.Advanced.PartyID);
			Assert.False(Parties.Data.Parties.First(x => x.ID == party.ID).Include);
		}

		[Fact]
		public void PartyListShowsTheCountrysPartiesBySizeThenTheCustomOnes()
		{
			OpenParties("Standard");
			TestGame.Press("UIParties.Add");

			// The sizes are taken in list order, so comparing them with their descending sort
			// proves the listing order.
			int[] sizes = Lib.UI.Parties.Parties.Select(x => x.Data.Size).ToArray();
			Assert.All(Lib.UI.Parties.Parties, x => Assert.Equal(Settings.Data.Standard.CountryID, x.Data.Country.ID));
			Assert.Equal(sizes.OrderByDescending(x => x), sizes);
			// The element texts must be the real parties' full names followed by the default
			// custom row "Custom Party (CP)".
			Assert.Equal(Lib.UI.Parties.Parties.Select(x => x.Fullname).Append("Custom Party (CP)"), Lib.UI.Parties.Elements.Select(x => x.Text.text));
		}

		// N6
		[Fact]
		public void CustomPartyIsCreatedEditedAndSaved()
		{
			OpenParties("Standard");
			TestGame.Press("UIParties.Add");
			TestGame.Press(PartyElement(Lib.UI.Parties.Parties.Count) + "Edit");
			TestGame.Press("UICustomParty.InputName = Green Wave");
			TestGame.Press("UICustomParty.NameCorrection");
			TestGame.Press("UICustomParty.InputAcronym = GW");
			TestGame.Press("UICustomParty.AcronymCorrection");
			// Colour index 2 is chosen, ideology row 1 is raised and row 3 is lowered, giving {0,
			// 1, 0, -1} below with all other rows left at 0.
			TestGame.Press("Colors[2]:UIColor.SelectColor Data");
			TestGame.Press("Ideology(Clone)[1]:UIIdeology.Plus");
			TestGame.Press("Ideology(Clone)[3]:UIIdeology.Minus");
			TestGame.Press("UICustomParty.Ok");

			Assert.True(Lib.UI.Parties.gameObject.activeSelf);
			Assert.Contains("Green Wave (GW)", Lib.UI.Parties.Elements.Select(x => x.Text.text));
			TestGame.Start(false);
			_Party party = Assert.Single(Parties.Data.Custom);
			// The only custom party is expected to take Parties.offsetID, the first ID set apart
			// for custom parties.
			Assert.Equal(Parties.offsetID, party.ID);
			Assert.Equal("Green Wave (GW)", party.Fullname);
			Assert.Equal(Lib.Colors[2].ID, party.ColorID);
			Assert.Equal(new[] { 0, 1, 0, -1 }, party.Ideologies.Select(x => x.Number));
		}

		[Fact]
		public void CustomPartyRevertsAndRemovesAndKeepsItsIDsApart()
		{
			OpenParties("Standard");
			// The count of real parties is also the row index of the first custom party.
			int real = Lib.UI.Parties.Parties.Count;
			TestGame.Press("UIParties.Add");
			TestGame.Press("UIParties.Add");
			TestGame.Press(PartyElement(real) + "Edit");
			TestGame.Press("UICustomParty.InputName = Gone");
			TestGame.Press("UICustomParty.NameCorrection");
			TestGame.Press("Ideology(Clone)[0]:UIIdeology.Plus");
			// Revert must drop the unsaved name and ideology changes, back to "Custom Party" with
			// every ideology at 0.
			TestGame.Press("UICustomParty.Revert");
			Assert.Equal("Custom Party", Lib.UI.CustomParty.Party.Name);
			Assert.All(Lib.UI.CustomParty.Party.Ideologies, x => Assert.Equal(0, x.Number));
			TestGame.Press("UICustomParty.Ok");
			// The custom party is selected before it is removed, to test what the selection falls
			// back to.
			TestGame.Press(PartyElement(real) + "Button");
			TestGame.Press("UIStandard.ButtonParties");
			TestGame.Press(PartyElement(real) + "Remove");

			// Removing the selected custom party moves the selection to the first listed party.
			Assert.Equal(Lib.UI.Parties.Parties[0].ID, Settings.Data.Standard.PartyID);
			// After one removal and one new add there are two custom parties, and their IDs must
			// still differ.
			TestGame.Press("UIParties.Add");
			Assert.Equal(2, Parties.Data.Custom.Select(x => x.ID).Distinct().Count());
		}

		[Fact]
		public void RealPartyIsRenamedAndReverted()
		{
			OpenParties("Standard");
			// A real party can also be edited; its old name is kept to check that Revert restores
			// it after a reload.
			_Party party = Lib.UI.Parties.Parties[0];
			string name = party.Name;
			TestGame.Press(PartyElement(0) + "Edit");
			TestGame.Press("UICustomParty.InputName = Renamed");
			TestGame.Press("UICustomParty.NameCorrection");
			TestGame.Press("UICustomParty.Ok");
			TestGame.Start(false);
			Assert.Equal("Renamed", Parties.Data.Parties.First(x => x.ID == party.ID).Name);

			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.StandardGame");
			TestGame.Press("UIStandard.ButtonParties");
			TestGame.Press(PartyElement(0) + "Edit");
			TestGame.Press("UICustomParty.Revert");
			Assert.Equal(name, Lib.UI.CustomParty.Party.Name);
		}

		// N7
		[Fact]
		public void VictoryConditionIsChosenOnTheAdvancedScreen()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.AdvancedGame");
			TestGame.Press("UIAdvanced.ButtonMissions");
			// Row 6 of the mission list is expected to match the seventh victory mission by Order.
			TestGame.Press("Mission(Clone)[6]:UIMissionsElement.Select");

			_MissionData mission = Lib.Missions.Values.Where(x => x.Type == _Mission._Type.Victory).OrderBy(x => x.Order).ElementAt(6);
			Assert.True(Lib.UI.Advanced.gameObject.activeSelf);
			Assert.Equal(mission.ID, Settings.Data.Advanced.Missions[0]);
			// The chosen victory condition's text must appear on the advanced screen, here through
			// the word "parliament".
			Assert.Contains("parliament", Player.Screen());
			TestGame.Press("UIAdvanced.ButtonStart");
			Assert.Contains(Instance.Party.MissionsActive, x => x.ID == mission.ID);
		}

		// N8
		[Fact]
		public void RandomGameOffersTheTutorialTheFirstTime()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			// A random game starts at once, with a party that belongs to the game's country.
			TestGame.Press("UINewgame.RandomGame");

			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			Assert.Equal(Instance._Mode.Random, Instance.Data.Mode);
			Assert.Equal(Instance.Country.ID, Instance.Party.Data.Country.ID);
			Assert.True(Lib.UI.Tutorial.Selection.activeSelf);
			TestGame.Press("UITutorial.SkipTutorial");
			Assert.False(Lib.UI.Tutorial.gameObject.activeSelf);
			// Skipping the tutorial must release navigation, which the tutorial holds locked.
			Assert.False(UI.Navigation.Locked);
			TestGame.Press("UIGame.Pause");
			TestGame.Press("UIPause.Exit");
			// The second random game must not offer the tutorial again.
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.RandomGame");
			Assert.False(Lib.UI.Tutorial.gameObject.activeSelf);
		}

		[Fact]
		public void RandomGameChoiceStartsTheTutorial()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.RandomGame");
			// Choosing the tutorial from a random game switches the mode to Tutorial and opens
			// tutorial 2.
			TestGame.Press("UITutorial.StartTutorial");

			Assert.Equal(Instance._Mode.Tutorial, Instance.Data.Mode);
			Assert.Equal(2, Lib.UI.Tutorial.Tutorial.Data.ID);
			Assert.False(Lib.UI.Tutorial.Selection.activeSelf);
		}

		// N9
		[Fact]
		public void TutorialGuidesThroughAnInterviewToItsEnd()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.TutorialGame");
			Assert.Equal(2, Lib.UI.Tutorial.Tutorial.Data.ID);
			// Continue is pressed until the tutorial ends, with a limit of 30 presses so a
			// tutorial that never ends fails the asserts instead of looping.
			for (int i = 0; i < 30 && Lib.UI.Tutorial.Tutorial != null; i++)
				TestGame.Press("UITutorial.Continue");

			Assert.False(Lib.UI.Tutorial.gameObject.activeSelf);
			// By its end the tutorial has played to turn 3, left a non-victory mission and turned
			// the game into a Random one.
			Assert.Equal(3, Instance.Turn);
			Assert.Contains(Instance.Party.Missions, x => x.Data.Type != _Mission._Type.Victory);
			Assert.Equal(Instance._Mode.Random, Instance.Data.Mode);
			TestGame.Start(false);
			// The reload shows that the tutorial flag and message 7 were saved.
			Assert.True(Settings.Data.Tutorial);
			Assert.Contains(7, Settings.Data.Messages);
		}

		[Fact]
		public void TutorialPausesAndResumes()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.TutorialGame");
			// Pausing inside the tutorial unlocks navigation, and Resume must lock it again on the
			// same tutorial.
			TestGame.Press("UITutorial.Pause");
			Assert.True(Lib.UI.Pause.gameObject.activeSelf);
			Assert.False(UI.Navigation.Locked);
			TestGame.Press("UIPause.Resume");

			Assert.True(Lib.UI.Tutorial.gameObject.activeSelf);
			Assert.Equal(2, Lib.UI.Tutorial.Tutorial.Data.ID);
			Assert.True(UI.Navigation.Locked);
		}

		// N10
		[Fact]
		public void BenchmarkPlaysAYearAndShowsTheScore()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			// The benchmark is expected to be finished once this press returns: turn 52, the
			// running screen hidden and the score shown.
			TestGame.Press("UINewgame.BenchmarkGame");

			Assert.True(Lib.UI.Benchmark.gameObject.activeSelf);
			Assert.False(Lib.UI.Benchmarking.gameObject.activeSelf);
			Assert.Equal(52, Instance.Turn);
			Assert.NotEmpty(Engine.Benchmark);
			Assert.Equal(Engine.BenchmarkScore.ToString(), Lib.UI.Benchmark.Score.text);
			Assert.False(UI.Navigation.Locked);
			TestGame.Press("UIBenchmark.Exit");
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
			// Leaving the benchmark clears the game data.
			Assert.Null(Instance.Data);
		}

		[Fact]
		public void BenchmarkAbortReturnsToTheMenu()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			// BenchmarkGame is called directly, so no error check follows this step. The test
			// plays 200 frames and expects the running screen to still be up, so Exit interrupts
			// the run partway.
			Lib.UI.Newgame.BenchmarkGame();
			Player.Frames(200);
			Assert.True(Lib.UI.Benchmarking.gameObject.activeSelf);
			TestGame.Press("UIBenchmarking.Exit");

			Assert.True(Lib.UI.Main.gameObject.activeSelf);
			Assert.Null(Instance.Data);
			Assert.False(UI.Navigation.Locked);
		}
	}
}
