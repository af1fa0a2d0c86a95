/*
 * Keeps a single version number in a file under the persistent data path and uses it to decide
 * whether saved data must be erased. Check reads the file with Engine.Formatter, and a stored
 * number below 20 or any failure while reading triggers Wipe. Check then calls Save, which
 * overwrites the file with a fresh record holding 20. Data stays null until Check runs, so reading
 * ID before that throws.
 */
using System;
using System.IO;
using UnityEngine;

using Object = UnityEngine.Object;

#pragma warning disable IDE0060 // Remove unused parameter
namespace Politics
{
         public class Version
        {
                internal static Version._Data Data;

                [Serializable]
                public class _Data
                {
                        public int ID;
                }

                public Version ()
                { }
                internal int ID => Data.ID;

                internal static void Check ()
                {
                        if (File.Exists (Path))
                        {
                                FileStream __stream = null;
                                try
                                {
                                        __stream = File.Open (Path, FileMode.Open);
                                        Data = (_Data)Engine.Formatter.Deserialize (__stream);

                                        // For example, a stored ID of 15 wipes, while 20 or higher
                                        // keeps existing data.
                                        if (20 > Data.ID)
                                        {
                                                Log.WARNING ("COMPLETE TRIGGERED WIPE");
                                                Wipe ();
                                        }
                                }
                                catch (Exception exception)
                                {
                                        // An unreadable or incompatible file is treated like an
                                        // old one, so data is wiped and the error does not
                                        // propagate.
                                        Log.WARNING ("COMPLETE EXCEPTION RESET | " + exception);
                                        Wipe ();
                                }
                                finally
                                {
                                        __stream?.Close ();
                                }
                        }
                        // This runs whether or not the file existed, so a missing file produces a
                        // new one without wiping.
                        Save ();

                }
                private static void Save ()
                {
                        // This replaces whatever Check loaded, so afterwards Data.ID is 20 in
                        // memory as well as on disk.
                        Data = new _Data();

                        Data.ID = 20;

                        FileStream __stream;
                        if (File.Exists (Path))
                                __stream = File.Create (Path);
                        else
                                __stream = File.Create(Path);
                                
                        try
                        {
                                Engine.Formatter.Serialize (__stream, Data);
                        }
                        finally
                        {
                                __stream.Dispose ();
                                __stream.Close ();
                        }
                }

                /// <summary>
                /// Deletes settings, statistics and parties, and calls DeleteAll on Instance.
                /// </summary>
                public static void Wipe ()
                {
                        Settings.Delete ();
                        Statistics.Delete ();
                        Parties.Delete ();
                        Instance.DeleteAll ();
                }


        internal static string Path => Application.persistentDataPath + "/version.locv";

    }
}
