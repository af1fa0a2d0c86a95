// Stands in for the Unity engine: the platform (Application, Screen, QualitySettings, SystemInfo, Handheld, Input,
// LayerMask) and the WWW download.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The folder named by LOC_DATA_PATH, else LawsOfCivilization in the local application data folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("LOC_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "LawsOfCivilization");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The project settings: lines key=value in Resources/ProjectSettings.txt.</summary>
		internal static string Setting(string key)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "ProjectSettings.txt");
			if (!File.Exists(file)) return "";
			foreach (string line in File.ReadAllLines(file))
			{
				int i = line.IndexOf('=');
				if (i > 0 && line.Substring(0, i).Trim() == key) return line.Substring(i + 1).Trim();
			}
			return "";
		}

		public static string version => Setting("version");

		public static string unityVersion => typeof(Application).Assembly.GetName().Version.ToString();

		public static int targetFrameRate { get; set; } = -1;

		public static bool runInBackground { get; set; }

		/// <summary>No tampering check exists here.</summary>
		public static bool genuineCheckAvailable => false;

		public static bool genuine => true;

		public static bool isEditor => false;

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && c.Parent != CultureInfo.InvariantCulture && c.Parent != c) c = c.Parent;
				return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("[open " + url + "]");
		}

		/// <summary>Ends the frame loop.</summary>
		public static void Quit()
		{
			Loop.quit = true;
		}
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		static int width_ = 600, height_ = 800;

		public static int width => width_;

		public static int height => height_;

		public static Rect safeArea => new Rect(0F, 0F, width_, height_);

		/// <summary>The display: the size the window has.</summary>
		public static Resolution currentResolution => new Resolution { width = width_, height = height_ };

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			width_ = width;
			height_ = height;
		}
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
		public static int antiAliasing { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static int particleRaycastBudget { get; set; }
		public static int maxQueuedFrames { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceModel => RuntimeInformation.ProcessArchitecture.ToString();

		public static string operatingSystem => RuntimeInformation.OSDescription;
	}

	public static class Handheld
	{
		/// <summary>There is no device to vibrate: nothing happens.</summary>
		public static void Vibrate() { }
	}

	public static class Input
	{
		/// <summary>There is no mouse: the pointer stays where it is.</summary>
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class LayerMask
	{
		/// <summary>The layer's name: line layer{n} of the project settings, "" when unnamed.</summary>
		public static string LayerToName(int layer)
		{
			return Application.Setting("layer" + layer);
		}
	}

	/// <summary>A download by HTTP GET; on failure it ends with empty text and an error.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;
		readonly string url;

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(async () => await client.GetByteArrayAsync(url));
		}

		public bool isDone => task.IsCompleted;

		byte[] bytes => isDone && task.Status == TaskStatus.RanToCompletion ? task.Result : new byte[0];

		public string text => System.Text.Encoding.UTF8.GetString(bytes);

		public int bytesDownloaded => bytes.Length;

		public Texture2D texture => new Texture2D(url, bytes);
	}
}
