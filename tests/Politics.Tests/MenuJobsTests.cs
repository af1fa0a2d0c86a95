/*
 * Drives the game through its menus by pressing named buttons and asserts on screen state,
 * persisted settings and data files. TestGame starts or restarts the game and presses buttons by
 * name, Lib.UI exposes each screen, and Player reports the visible screen, buttons and quit flag.
 * Start() begins a fresh run, while Start(false) is the restart the tests expect to keep what was
 * saved, which lets them check persistence. Any link the game opens is captured from console
 * output by Opened, and Write plants serialized data files before a restart.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Politics.Tests
{
	public class MenuJobsTests
	{
		/// <summary>
		/// Swaps Console.Out for a StringWriter, runs the action and returns all text written
		/// meanwhile; the tests read the "[open ...]" lines in it to see which links a button
		/// opened.
		/// </summary>
		static string Opened(Action action)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			// The finally restores the real console even when the action throws, so one failing
			// assertion cannot leave later tests writing into a discarded writer.
			try { action(); }
			finally { Console.SetOut(console); }
			return output.ToString();
		}

		/// <summary>
		/// File.Create truncates any existing file, so this replaces a data file with the
		/// serialized object in the same format Engine.Formatter reads back on load.
		/// </summary>
		static void Write(string path, object data)
		{
			using (FileStream file = File.Create(path)) Engine.Formatter.Serialize(file, data);
		}

		// M1
		[Fact]
		public void LaunchShowsTheMainMenu()
		{
			TestGame.Start();
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
			Assert.Equal("1.7", Lib.UI.Main.VersionValue.text);
			Assert.Equal("NEW GAME", Lib.UI.Main.NewgameName.text);
			// On a fresh start the load button is listed with a "(disabled)" suffix, since no
			// saved game exists yet.
			Assert.Contains("UIMain.ButtonLoad (disabled)", Player.Screen());
			Assert.True(File.Exists(Path.Combine(TestGame.Data, "version.locv")));
			Assert.True(File.Exists(Path.Combine(TestGame.Data, "settings.locsettings")));
			Assert.True(File.Exists(Path.Combine(TestGame.Data, "parties.locparty")));
		}

		// M2
		[Fact]
		public void PickTheLanguage()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Settings");
			TestGame.Press("UISettings.ButtonLanguage");
			// The "[1]" suffix picks the second cloned language row, which these asserts expect to
			// be Spanish.
			TestGame.Press("Language(Clone)[1]:UILanguagesElement.Select");
			Assert.True(Lib.UI.Settings.gameObject.activeSelf);
			Assert.Equal("Español", Language.Current.Name);
			Assert.Equal("ATRÁS", Lib.UI.Settings.BackName.text);
			TestGame.Press("UISettings.Back");
			Assert.Equal("NUEVA PARTIDA", Lib.UI.Main.NewgameName.text);
			// Restarting with Start(false) checks that the chosen language was written out and is
			// read back.
			TestGame.Start(false);
			Assert.Equal("Español", Language.Current.Name);
		}

		// M3
		[Fact]
		public void ChangeTheSettings()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Settings");
			// The "Hint" button drives Settings.Data.Help; the array asserted below follows the
			// press order: Help, Quality, Battery, Sound, Vibration.
			TestGame.Press("UISettings.Hint off");
			TestGame.Press("UISettings.HighQuality off");
			TestGame.Press("UISettings.Battery on");
			TestGame.Press("UISettings.Sound off");
			TestGame.Press("UISettings.Vibration off");
			// Checked before leaving the screen, so turning quality off must apply anti-aliasing
			// at once, not only on save.
			Assert.Equal(0, UnityEngine.QualitySettings.antiAliasing);
			TestGame.Press("UISettings.Back");
			TestGame.Start(false);
			Assert.Equal(new[] { false, false, true, false, false }, new[] { Settings.Data.Help, Settings.Data.Quality, Settings.Data.Battery, Settings.Data.Sound, Settings.Data.Vibration });
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
		}

		// M4
		[Fact]
		public void ViewTheStatistics()
		{
			TestGame.NewStandardGame();
			TestGame.Turns(1);
			TestGame.Press("UIGame.Pause");
			TestGame.Press("UIPause.Exit");
			TestGame.Press("UIMain.ButtonStatistics");
			Assert.True(Lib.UI.Statistics.gameObject.activeSelf);
			// One finished standard game of one turn gives both counters the value 1.
			Assert.Equal("1", Lib.UI.Statistics.GamesPlayedValue.text);
			Assert.Equal("1", Lib.UI.Statistics.TotalTurnsNumber.text);
			TestGame.Press("UIStatistics.Back");
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
		}

		// M5
		[Fact]
		public void ReadWhatsNew()
		{
			TestGame.Start();
			TestGame.Press("UIMain.ButtonNews");
			Assert.Contains("\"1.7\"", Player.Screen());
			Assert.Contains("Spanish language", Player.Screen());
			// Refreshing must leave the news text in place.
			TestGame.Press("UINews.SearchRefresh");
			Assert.Contains("Spanish language", Player.Screen());
			Assert.Contains("[open http://www.mobileblog.example/games/sample-game]", Opened(() => TestGame.Press("UINews.OpenBlog")));
			Assert.Contains("[open https://chat.example/invite]", Opened(() => TestGame.Press("UINews.OpenDiscord")));
			// The link element and the invite button are expected to open the same address.
			Assert.Contains("[open https://chat.example/invite]", Opened(() => TestGame.Press("UINewsLink.Open")));
			TestGame.Press("UINews.Back");
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
		}

		// M6
		[Fact]
		public void OpenTheCredits()
		{
			TestGame.Start();
			TestGame.Press("UIMain.About");
			Assert.Equal("1.7.70", Lib.UI.About.Version.text);
			// All five buttons are pressed inside one capture, so the output holds their links in
			// press order.
			string opened = Opened(() =>
			{
				foreach (string button in new[] { "Home", "Mail", "Facebook", "Twitter", "Rate" }) TestGame.Press("UIAbout." + button);
			});
			Assert.Equal(new[] { "http://www.selrevia.example", "mailto:support@selrevia.example?subject=Feedback", "https://www.facebook.com/SelreVia", "https://twitter.com/SelreVia", "market://details?id=com.ObnerixZalterel.LawsofCivilization" },
				opened.Split('\n', StringSplitOptions.RemoveEmptyEntries).Where(x => x.StartsWith("[open ")).Select(x => x.Trim().Substring(6).TrimEnd(']')));
			TestGame.Press("UIAbout.Contributors");
			TestGame.Press("UIContributors.Back");
			Assert.True(Lib.UI.About.gameObject.activeSelf);
			TestGame.Press("UIAbout.Back");
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
		}

		// M7
		[Fact]
		public void SendFeedback()
		{
			TestGame.Start();
			TestGame.Press("UIMain.About");
			TestGame.Press("UIAbout.Feedback");
			Lib.UI.Feedback.InputText.text = "More countries";
			string opened = Opened(() => TestGame.Press("UIFeedback.ButtonSend"));
			// The body is percent-encoded, so spaces become %20, and the typed feedback text ends
			// the link.
			Assert.Contains("[open mailto:support@studio.example?subject=Feedback&body=Laws%20of%20Civilization%201.7", opened);
			Assert.Contains("More%20countries]", opened);
			TestGame.Press("UIFeedback.Back");
			Assert.True(Lib.UI.About.gameObject.activeSelf);
		}

		// M8
		[Fact]
		public void ResetAllData()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Settings");
			TestGame.Press("UISettings.Sound off");
			TestGame.Press("UISettings.Back");
			Directory.CreateDirectory(Instance.Path);
			// An empty file with the save extension stands for an existing save that the reset
			// must delete.
			File.WriteAllText(Instance.Path + "old" + Main.gameExtension, "");
			TestGame.Press("UIMain.About");
			TestGame.Press("UIAbout.ResetStart");
			// Sound was turned off above, so reading true here shows the reset restored default
			// settings.
			Assert.True(Settings.Data.Sound);
			Assert.False(File.Exists(Instance.Path + "old" + Main.gameExtension));
			Assert.True(Lib.UI.Languages.gameObject.activeSelf);
		}

		// M9
		[Fact]
		public void Quit()
		{
			TestGame.Start();
			TestGame.Press("UIMain.Exit");
			Assert.True(Player.Quit);
		}

		// M10
		[Fact]
		public void LoadASavedGame()
		{
			TestGame.NewStandardGame();
			TestGame.Turns(1);
			// Turn, country ID, party ID and party money are captured before the restart so the
			// loaded game can be compared field by field.
			int[] saved = { Instance.Turn, Instance.Country.ID, Instance.Party.ID, Instance.Party.Money };
			TestGame.Start(false);
			TestGame.Press("UIMain.ButtonLoad");
			TestGame.Press("UISavegame.Load");
			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			Assert.Equal(saved, new[] { Instance.Turn, Instance.Country.ID, Instance.Party.ID, Instance.Party.Money });
		}

		// M11
		[Fact]
		public void DeleteASavedGame()
		{
			TestGame.NewStandardGame();
			TestGame.Turns(1);
			// The path held in Instance.Data.Directory is checked as the save file to be removed.
			string file = Instance.Data.Directory;
			TestGame.Start(false);
			TestGame.Press("UIMain.ButtonLoad");
			TestGame.Press("UISavegame.Remove");
			Assert.False(File.Exists(file));
			Assert.Empty(Instance.Saves);
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
		}

		// M12
		[Fact]
		public void UnlockIsHiddenInTheFullEdition()
		{
			TestGame.Start();
			Assert.DoesNotContain("UIMain.ButtonUnlock", Player.Buttons());
			Assert.False(Lib.UI.Main.Lite.activeSelf);
			Assert.Contains("UIMain.ButtonStatistics", Player.Buttons());
		}

		// M13
		[Fact]
		public void BlacklistedVersionShowsTheUpdateScreen()
		{
			TestGame.Start();
			// The Genuine list starts empty, so the first New game press reaches the normal setup
			// screen.
			Assert.Empty(Settings.Data.Genuine);
			TestGame.Press("UIMain.Newgame");
			Assert.True(Lib.UI.Newgame.gameObject.activeSelf);
			TestGame.Press("UINewgame.Back");
			// Adding the running version to Genuine makes the same press route to the update
			// screen.
			Settings.Data.Genuine.Add(Main.Version);
			TestGame.Press("UIMain.Newgame");
			Assert.True(Lib.UI.Genuine.gameObject.activeSelf);
			Assert.Contains("[open market://details?id=com.ObnerixZalterel.LawsofCivilization]", Opened(() => TestGame.Press("UIGenuine.ButtonUnlock")));
			TestGame.Press("UIGenuine.ButtonBack");
			Assert.True(Lib.UI.Main.gameObject.activeSelf);
		}

		// M14
		[Fact]
		public void RateTheGame()
		{
			TestGame.NewStandardGame();
			// With Rate set to 1, the next turn is expected to show the rating dialog.
			Settings.Data.Rate = 1;
			TestGame.Press("UIGame.Turn");
			Assert.True(Lib.UI.Rate.gameObject.activeSelf);
			Assert.Contains("[open market://details?id=com.ObnerixZalterel.LawsofCivilization]", Opened(() => TestGame.Press("UIRate.ButtonRate")));
			Assert.True(Lib.UI.Game.gameObject.activeSelf);
			TestGame.Turns(1);
			// After rating, a further turn leaves Rate at 0 and the dialog closed.
			Assert.Equal(0, Settings.Data.Rate);
			Assert.False(Lib.UI.Rate.gameObject.activeSelf);
		}

		// M15
		[Fact]
		public void DebugConsole()
		{
			TestGame.NewStandardGame();
			TestGame.Press("UIGame.Pause");
			TestGame.Press("UIPause.DebugStart");
			TestGame.Press("UIPause.Resume");
			Assert.Contains("Game: Standard", Lib.UI.Debug.Text.text);
			int black = Instance.Party.Black;
			// Sets the console input text; the test expects confirming it to add 500 to the
			// party's Black value.
			TestGame.Press("UIDebug.InputConsole = 26");
			TestGame.Press("UIDebug.ConsoleInput");
			TestGame.Press("UIDebug.ConsoleConfirm");
			Assert.Equal(black + 500, Instance.Party.Black);
			TestGame.Press("UIDebug.ConsoleClear");
			Assert.Equal("", Lib.UI.Debug.InputConsole.text);
		}

		// Version.Check
		[Fact]
		public void VersionBelow20OrUnreadableWipesAllData()
		{
			// Each pass plants a version file and restarts: 19 and the unreadable "?" must wipe
			// settings and saves, while 20 keeps both. For 19, Sound is expected true again and
			// the save gone.
			foreach (int id in new[] { 19, 20, -1 })
			{
				TestGame.Start();
				TestGame.Press("UIMain.Settings");
				TestGame.Press("UISettings.Sound off");
				Directory.CreateDirectory(Instance.Path);
				File.WriteAllText(Instance.Path + "old" + Main.gameExtension, "");
				if (id < 0) File.WriteAllText(Version.Path, "?");
				else Write(Version.Path, new Version._Data { ID = id });
				TestGame.Start(false);
				Assert.Equal(id != 20, Settings.Data.Sound);
				Assert.Equal(id == 20, File.Exists(Instance.Path + "old" + Main.gameExtension));
				// Whatever was planted, the version file afterwards holds ID 20.
				using (FileStream file = File.OpenRead(Version.Path)) Assert.Equal(20, ((Version._Data)Engine.Formatter.Deserialize(file)).ID);
			}
		}

		// Settings.Load, Statistics.Load, Parties.Load
		[Fact]
		public void OldOrUnreadableDataFilesReset()
		{
			foreach (string kind in new[] { "old", "current", "unreadable" })
			{
				TestGame.Start();
				Settings.Data.Sound = false;
				// "old" writes a version one below the current one, so the loader treats the file
				// as outdated.
				Settings.Data.Version = kind == "old" ? Main.settingsVersion - 1 : Main.settingsVersion;
				Statistics.Data.Turns = 9;
				Statistics.Data.Version = kind == "old" ? Main.statisticsVersion - 1 : Main.statisticsVersion;
				// Moving one party into Custom and removing another marks the data so a kept file
				// can be told from a reset one.
				Parties.Data.Custom.Add(Parties.Data.Parties[0]);
				Parties.Data.Parties.RemoveAt(1);
				Parties.Data.Version = kind == "old" ? Main.partiesVersion - 1 : Main.partiesVersion;
				foreach ((string path, object data) in new (string, object)[] { (Settings.Path, Settings.Data), (Statistics.Path, Statistics.Data), (Parties.Path, Parties.Data) })
					if (kind == "unreadable") File.WriteAllText(path, "?");
					else Write(path, data);
				TestGame.Start(false);
				bool kept = kind == "current";
				Assert.Equal(!kept, Settings.Data.Sound);
				Assert.Equal(kept ? 9 : 0, Statistics.Data.Turns);
				Assert.Equal(kept ? 1 : 0, Parties.Data.Custom.Count);
				// In every case the party list ends with Lib.Parties.Length entries, so even a
				// kept file does not lose the removed party.
				Assert.Equal(Lib.Parties.Length, Parties.Data.Parties.Count);
			}
		}
	}
}
