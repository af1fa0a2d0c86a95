using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Politics.Tests
{
	// Starts the game as a player does: a fresh data folder, the scene loaded by the player, English picked on the first run.
	internal static class TestGame
	{
		internal static string Data => Environment.GetEnvironmentVariable("LOC_DATA_PATH");

		/// <summary>
		/// With fresh false, LOC_DATA_PATH stays as it is, so the game reloads over earlier data.
		/// </summary>
		internal static void Start(bool fresh = true)
		{
			if (fresh)
			{
				// A new GUID folder each call, so fresh starts never share a data path.
				string folder = Path.Combine(Path.GetTempPath(), "loc-tests", Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(folder);
				Environment.SetEnvironmentVariable("LOC_DATA_PATH", folder);
			}
			Player.Load();
			if (Lib.UI.Languages.gameObject.activeSelf)
				Press("Language(Clone)[0]:UILanguagesElement.Select");
		}

		internal static void Press(string line)
		{
			Player.Press(line);
			// Checked after every press, so a test fails at the first erroring step.
			Assert.Empty(Player.Errors);
		}

		// Main menu → New game → Standard → Start, with the default country and party.
		internal static void NewStandardGame()
		{
			Start();
			Press("UIMain.Newgame");
			Press("UINewgame.StandardGame");
			Press("UIStandard.ButtonStart");
		}

		internal static void Turns(int count)
		{
			for (int i = 0; i < count; i++)
				Press("UIGame.Turn");
		}
	}
}
