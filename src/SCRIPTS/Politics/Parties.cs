/*
 * Persists the party list to a binary file in the app's persistent data folder. Load reads the
 * file, rebuilds it when the file is missing, unreadable or built with an older parties version,
 * and otherwise appends any library parties not yet stored. It always ends by saving. All joins
 * custom parties ahead of built-in ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Politics
{
	public static class Parties
	{
		[Serializable]
		public class _Data
		{
			public int Version;

			public int Build;

			internal List<_Party> Custom;

			internal List<_Party> Parties;
		}

		internal static Parties._Data Data;

		internal const string DefaultName = "Custom Party";

		internal const string DefaultAcronym = "CP";

		internal const int maxAllowed = 7;

		internal const int offsetID = 100000;

		internal const int maxCustom = 3;

		/// <summary>
		/// A new combined list on each access, custom parties first.
		/// </summary>
		internal static List<_Party> All => Data.Custom.Concat(Data.Parties).ToList();

		internal static void Save()
		{
			// The path is read on the calling thread. The file write itself is handed to
			// _Thread.Run.
			string filename = Path;
			_Thread.Run(delegate
			{
				FileStream fileStream = File.Create(filename);
				try
				{
					Engine.Formatter.Serialize(fileStream, Data);
				}
				finally
				{
					fileStream.Dispose();
					fileStream.Close();
				}
			});
		}

		internal static void Load()
		{
			if (File.Exists(Path))
			{
				FileStream fileStream = null;
				try
				{
					fileStream = File.Open(Path, FileMode.Open);
					Data = (Parties._Data)Engine.Formatter.Deserialize(fileStream);
					// A stored version older than Main.partiesVersion discards the whole file,
					// custom parties included.
					if (Main.partiesVersion > Data.Version)
					{
						Log.WARNING("PARTIES TRIGGER RESET");
						Create();
					}
					else
					{
						foreach (_PartyData partyData in Lib.Parties)
						{
							// Library parties are matched by ID, so stored parties keep their
							// saved state and only new IDs are added.
							if (!Data.Parties.Any((_Party x) => x.ID == partyData.ID))
							{
								Data.Parties.Add(new _Party(partyData));
							}
						}
					}
				}
				catch (Exception ex)
				{
					Log.WARNING("PARTIES RESET | " + ex);
					Create();
				}
				finally
				{
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
			}
			else
			{
				Create();
			}
			// Runs on every path, so the file always reflects the data after loading.
			Save();
		}

		/// <summary>
		/// A fresh list holds no custom parties and one entry per library party.
		/// </summary>
		internal static void Create()
		{
			Data = new Parties._Data();
			Data.Version = Main.partiesVersion;
			Data.Build = Main.Build;
			Data.Custom = new List<_Party>();
			Data.Parties = new List<_Party>();
			foreach (_PartyData partyData in Lib.Parties)
			{
				Data.Parties.Add(new _Party(partyData));
			}
		}

		public static void Delete()
		{
			if (File.Exists(Path))
			{
				File.Delete(Path);
			}
		}

		internal static string Path => Application.persistentDataPath + "/parties.locparty";
	}
}
