/*
 * Shows the changelog as a scrolling list of entries built from marker-prefixed lines of a shared
 * static text. RefreshStart fills that text from the bundled changelog once, and Read clears the
 * list, then creates one element per recognised line. Search starts a download of the online
 * changelog plus a spinning refresh arrow, both on Main.Mono. When the download ends, Stop halts
 * both and calls Read again on Lib.UI.News. While reading, Read also records the first version
 * line's name and build, which updateAvailable compares with Main.Build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UINews : UIWindow
    {
        public UINewsDate Version;
        public UINewsDate Message;
        public UINewsLink Link;
        public UINewsAdded Added;
        public UINewsAdded Changed;
        public UINewsAdded Fixed;
        public UINewsImage Image;
        public RectTransform Directory;
        public RectTransform RefreshArrow;
        public Text BackName;

        /// <summary>
        /// Both coroutines run on Main.Mono rather than this window, and a non-null RSearch marks a
        /// download in progress.
        /// </summary>
        private static IEnumerator RSearch;
        private static IEnumerator RAnimation;

        /// <summary>
        /// Changelog text shared by all instances; empty means not yet loaded, after which it holds
        /// the bundled text or the last non-empty download.
        /// </summary>
        private static string Text = string.Empty;
        internal static string lastVersion;
        internal static int lastBuild;

        /// <summary>
        /// True when the first version line read carried a build number above Main.Build.
        /// </summary>
        internal static bool updateAvailable { get { return lastBuild > Main.Build ? true : false; } }

        internal override void RefreshStart()
        {
            // Only the first start loads the bundled changelog, so a downloaded text is not
            // overwritten on later openings.
            if (Text.Length == 0)
            {
                Text = UI.Engine.Changelog.text;
            }
            Read();
        }

        internal override void RefreshAlways()
        {
            // Scrolls the entry list back to its top.
            Directory.anchoredPosition = Vector3.zero;
        }

        internal override void RefreshLanguage()
        {
            BackName.text = Language.System.Back.ToUpper();

            if (loadedScript != Language.Current.Script.ID)
            {
                BackName.font = Language.Bold;

                loadedScript = Language.Current.Script.ID;
            }
        }

        internal void Read()
        {
            // Clearing lastVersion lets the first version line of this pass set lastVersion and
            // lastBuild.
            lastVersion = string.Empty;

            // Old entries are destroyed so each read rebuilds the list from scratch.
            foreach (Transform child in Directory)
            {
                Destroy(child.gameObject);
            }

            string[] entries = Text.Split('\n');

            for (int i = 0; i < entries.Length; i++)
            {
                // Each line needs at least two characters for its marker; Remove(0, 3) drops the
                // marker plus the character after it.
                if (entries[i].Length > 1)
                {
                    switch (entries[i].Substring(0, 2))
                    {
                        case "$t":
                            {
                                try
                                {
                                    UINewsDate date = Instantiate(Message, Directory, false);
                                    date.Version.text = entries[i].Remove(0, 3);
                                }
                                catch (Exception ex)
                                {
                                    Log.ERROR("Invalid message | " + ex);
                                }
                                break;
                            }
                        case "$l":
                            {
                                try
                                {
                                    UINewsLink link = Instantiate(Link, Directory, false);
                                    // Fields are split on '$': index 0 is ignored, 1 is the shown
                                    // text and 2 the link.
                                    string[] split = entries[i].Remove(0, 3).Split('$');
                                    link.Text.text = split[1];
                                    link.Link = split[2];
                                }
                                catch (Exception ex)
                                {
                                    Log.ERROR("Invalid news link | " + ex);
                                }
                                break;
                            }
                        case "$p":
                            {
                                try
                                {
                                    UINewsImage photo = Instantiate(Image, Directory, false);
                                    // Index 1 is the address with spaces removed, 2 and 3 are the
                                    // width and height parsed later, and an optional index 4 is a
                                    // click link.
                                    string[] split = entries[i].Remove(0, 3).Split('$');
                                    string source = split[1].Replace(" ", string.Empty);
                                    WWW www = new WWW(source);
                                    // The download continues on Main.Mono; a parse error in the
                                    // width or height surfaces in ImageRoutine, outside this try
                                    // block.
                                    Main.Mono.StartCoroutine(ImageRoutine(photo, split, www));
                                }
                                catch (Exception ex)
                                {
                                    Log.ERROR("Invalid image link | " + ex);
                                }
                                break;
                            }
                        case "$v":
                            {
                                UINewsDate version = Instantiate(Version, Directory, false);
                                // Example: '$v1.2$45$x' gives version '1.2', build 45 and date
                                // 'x'; unlike the cases above, a malformed line throws out of
                                // Read.
                                version.Version.text = entries[i].Remove(0, 2).Split('$')[0];
                                version.Date.text = entries[i].Remove(0, 2).Split('$')[2];

                                if (lastVersion == string.Empty)
                                {
                                    lastVersion = version.Version.text;
                                    lastBuild = int.Parse(entries[i].Remove(0, 2).Split('$')[1]);
                                }

                                break;
                            }
                        case "$a":
                            {
                                UINewsAdded added = Instantiate(Added, Directory, false);
                                added.Text.text = entries[i].Remove(0, 3);
                                break;
                            }
                        case "$i":
                            {
                                UINewsAdded changed = Instantiate(Changed, Directory, false);
                                changed.Text.text = entries[i].Remove(0, 3);
                                break;
                            }
                        case "$f":
                            {
                                UINewsAdded fix = Instantiate(Fixed, Directory, false);
                                fix.Text.text = entries[i].Remove(0, 3);
                                break;
                            }
                        // Lines marked $h are skipped, and $s ends reading so later lines are not
                        // shown.
                        case "$h":
                            break;

                        case "$s":
                            return;
                    }
                }
            }
        }

        internal static void Search()
        {
            // The null check keeps a second call from starting a parallel download or spinner.
            if (RSearch == null)
            {
                Main.Mono.StartCoroutine(RSearch = SearchRoutine());
                Main.Mono.StartCoroutine(RAnimation = AnimationRoutine());
            }
        }

        internal static void Stop()
        {
            Main.Mono.StopCoroutine(RSearch);
            Main.Mono.StopCoroutine(RAnimation);
            RSearch = null;
            RAnimation = null;

            // Resets the spinner and rebuilds the list from whatever Text holds now.
            Lib.UI.News.RefreshArrow.rotation = Quaternion.identity;

            Lib.UI.News.Read();
        }

        private static IEnumerator SearchRoutine()
        {
            WWW www = new WWW(Main.changelogUrl);

            yield return www;

            // An empty response keeps the previous text, so a failed download still leaves the
            // list filled.
            if (www.text.Length > 0)
                Text = www.text;

            // Stop is called from inside this routine; it also ends the spinner and triggers Read.
            Stop();
        }

        private static IEnumerator ImageRoutine(UINewsImage photo, string[] split, WWW www)
        {
            yield return www;

            // A destroyed photo compares equal to null after Read rebuilds the list, so a late
            // download for an old entry is dropped.
            if (photo != null && www.bytesDownloaded > 0)
            {
                photo.Image.rectTransform.sizeDelta = new Vector2(int.Parse(split[2]), int.Parse(split[3]));
                // The sprite uses a fixed 400 by 200 region of the texture, pivoted at its centre.
                photo.Image.sprite = Sprite.Create(www.texture, new Rect(0, 0, 400, 200), new Vector2(0.5f, 0.5f), 100f);

                // A fifth field makes the image clickable and stores its link for
                // UINewsImage.Open.
                if (split.Length > 4)
                {
                    photo.Image.raycastTarget = true;
                    photo.Link = split[4];
                }
            }
        }

        private static IEnumerator AnimationRoutine()
        {
            while (true)
            {
                // Multiplying by deltaTime gives a steady 500 degrees per second, about 8.3
                // degrees per frame at 60 fps.
                Lib.UI.News.RefreshArrow.Rotate(new Vector3(0, 0, -Time.deltaTime * 500));
                yield return null;
            }
        }

        public void SearchRefresh()
        {
            // Stopping first also re-reads the current text before the new download starts.
            if (RSearch != null)
            {
                Stop();
            }

            Search();

            RefreshAlways();
        }

        public void OpenBlog()
        {
            // Picks one of two pages by UI.Mode, then records the visit in analytics.
            if (UI.Mode == _Mode.Desktop)
            {
                Application.OpenURL("http://www.desktopblog.example/games/sample-game");
            }
            else
            {
                Application.OpenURL("http://www.mobileblog.example/games/sample-game");
            }

            _Analytics.Add("url_blog");
        }

        public void OpenDiscord()
        {
            Application.OpenURL("https://chat.example/invite");

            _Analytics.Add("url_discord");
        }

        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main);
        }
    }
}
