using System.IO;
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	// The program's start, new game, and the saved games: written, listed, loaded and deleted.
	public class InstanceEngineTests
	{
		// Presses Turn until the given week; a week holding an event is opened by one press and passed by the next.
		static void TurnTo(int turn)
		{
			for (int i = 0; i < 10 && Instance.Turn < turn; i++)
				TestGame.Press("UIGame.Turn");
		}

		static string[] SaveFiles => Directory.Exists(Path.Combine(TestGame.Data, "Saves")) ? Directory.GetFiles(Path.Combine(TestGame.Data, "Saves"), "*.locgame") : new string[0];

		[Fact]
		public void StartWritesTheDataFilesAndShowsTheMainMenu()
		{
			TestGame.Start();

			foreach (string file in new[] { "version.locv", "settings.locsettings", "parties.locparty" })
				Assert.True(File.Exists(Path.Combine(TestGame.Data, file)), file);
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
			Assert.False(Lib.UI.Main.Loadgame.interactable);
		}

		[Fact]
		public void StandardGameStartsOnTheChosenCountryAndParty()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.StandardGame");
			TestGame.Press("UIStandard.ButtonCountries");
			TestGame.Press("Country(Clone)[1]:UICountriesElement.Button");
			TestGame.Press("UIStandard.ButtonParties");
			_Party party = Parties.Data.Parties.Last(x => x.Data.Country.ID == 2);
			TestGame.Press("Party(Clone)[" + Parties.Data.Parties.Where(x => x.Data.Country.ID == 2).ToList().IndexOf(party) + "]:UIPartiesElement.Button");
			TestGame.Press("UIStandard.ButtonStart");

			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			Assert.Equal(Instance._Mode.Standard, Instance.Data.Mode);
			Assert.Equal(2, Instance.Country.ID);
			Assert.Equal(party.ID, Instance.Party.ID);
			Assert.Contains(Instance.Party, Instance.Country.Parties);
			Assert.Equal(1, Instance.Turn);
			Assert.Equal(1, Statistics.Data.Games);
			Assert.True(File.Exists(Path.Combine(TestGame.Data, "statistics.locstatistics")));
		}

		[Fact]
		public void AdvancedGameStartsWithTheChosenVictoryMission()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.AdvancedGame");
			TestGame.Press("UIAdvanced.ButtonMissions");
			TestGame.Press("Mission(Clone)[1]:UIMissionsElement.Select");
			TestGame.Press("UIAdvanced.ButtonStart");

			int victory = Lib.Missions.Values.Where(x => x.Type == _Mission._Type.Victory).OrderBy(x => x.Order).ElementAt(1).ID;
			Assert.Equal(Instance._Mode.Advanced, Instance.Data.Mode);
			Assert.Contains(Instance.Party.MissionsActive, x => x.ID == victory);
		}

		[Fact]
		public void SavedGameLoadsAtItsWeekWithTheSameStateAndGoesOn()
		{
			TestGame.NewStandardGame();
			TurnTo(4);
			Assert.Equal(4, Instance.Turn);
			int turn = Instance.Turn, country = Instance.Country.ID, party = Instance.Party.ID, money = Instance.Party.Money;
			int[] laws = Instance.Country.Laws.Select(x => x.ID).ToArray();
			TestGame.Press("UIGame.Pause");
			TestGame.Press("UIPause.Exit");

			TestGame.Start(false);
			Assert.Single(Instance.Saves);
			Assert.Equal(turn, Instance.Saves[0].Turn);
			TestGame.Press("UIMain.ButtonLoad");
			TestGame.Press("UISavegame.Load");

			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			Assert.Equal(turn, Instance.Turn);
			Assert.Equal(country, Instance.Country.ID);
			Assert.Equal(party, Instance.Party.ID);
			Assert.Equal(money, Instance.Party.Money);
			Assert.Equal(laws, Instance.Country.Laws.Select(x => x.ID));
			TurnTo(turn + 1);
			Assert.Equal(turn + 1, Instance.Turn);
		}

		[Fact]
		public void DeleteRemovesOneSaveAndDeleteAllTheRest()
		{
			TestGame.NewStandardGame();
			TestGame.Press("UIGame.Pause");
			TestGame.Press("UIPause.Exit");
			TestGame.Press("UIMain.Newgame");
			TestGame.Press("UINewgame.StandardGame");
			TestGame.Press("UIStandard.ButtonStart");
			TestGame.Press("UIGame.Pause");
			TestGame.Press("UIPause.Exit");
			Assert.Equal(2, SaveFiles.Length);

			TestGame.Press("UIMain.ButtonLoad");
			TestGame.Press("Savegame(Clone)[0]:UISavegame.Remove");
			Assert.Single(SaveFiles);
			Assert.Single(Instance.Saves);
			Assert.Equal(Path.GetFileName(SaveFiles[0]), Path.GetFileName(Instance.Saves[0].Directory));

			Instance.DeleteAll();
			Assert.Empty(SaveFiles);
			TestGame.Start(false);
			Assert.Empty(Instance.Saves);
		}
	}
}
