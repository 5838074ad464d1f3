// Stand-in of the Unity engine (not Unity itself): the services the game's scripts call, written
// from their calls. PlayerPrefs keeps a file outside the repo; WWW is a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>The file Save writes and a new start reads (host side).</summary>
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.txt");

		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs { get { return prefs ?? (prefs = Read()); } }

		static Dictionary<string, object> Read()
		{
			Dictionary<string, object> read = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
				{
					string value = Uri.UnescapeDataString(f[2]);
					read[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
						: f[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
				}
			return read;
		}

		/// <summary>Forgets what is in memory, so the next call reads the file as a new start does (host side).</summary>
		public static void Reload() { prefs = null; }

		/// <summary>
		/// Values reach the file only when Save is called; Unity also writes them when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, Prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteKey(string key) { Prefs.Remove(key); }

		public static void DeleteAll() { Prefs.Clear(); }

		static T Get<T>(string key, T defaultValue) { return Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		public static void SetInt(string key, int value) { Prefs[key] = value; }

		public static void SetFloat(string key, float value) { Prefs[key] = value; }

		public static void SetString(string key, string value) { Prefs[key] = value; }
	}

	public static class Resources
	{
		/// <summary>A text file of the Resources folder copied beside the game, by its path without extension.</summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file));
		}
	}

	public class Logger
	{
		public bool logEnabled = true;
	}

	public static class Debug
	{
		public static Logger logger = new Logger();

		public static void Log(object message)
		{
			if (logger.logEnabled)
				Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Engine.errors.Add(Convert.ToString(message));
			if (logger.logEnabled)
				Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		public static int loadedLevel = -1;
		public static string loadedLevelName = string.Empty;

		/// <summary>The links the device was asked to open (host side).</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		/// <summary>
		/// Nothing is opened here; Unity hands the link to the device.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			openedURLs.Add(url);
		}
	}

	/// <summary>A real HTTP GET, started at once; the proxy is HttpClient's default one.</summary>
	public class WWW
	{
		byte[] bytes;
		volatile bool done;

		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					using (HttpClient client = new HttpClient())
					using (HttpResponseMessage response = await client.GetAsync(url))
					{
						bytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode)
							error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e) { error = e.Message; }
				done = true;
			});
		}

		public bool isDone { get { return done; } }

		public string error { get; private set; }

		public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); } }

		/// <summary>A texture when the bytes are a PNG, with the size its header gives; else null.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
				// Only PNG data gives a texture here; Unity's WWW also decodes JPG.
				if (bytes == null || bytes.Length < 24 || !bytes.Take(8).SequenceEqual(png))
					return null;
				return new Texture2D(BigEndian(16), BigEndian(20));
			}
		}

		int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
	}

	public static class Time
	{
		/// <summary>
		/// These are public fields that any code may write, whereas in Unity they are read-only
		/// properties set by the engine each frame.
		/// </summary>
		public static float deltaTime;
		public static float time;
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public class AsyncOperation
	{
		public bool allowSceneActivation;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

		public string name { get; }
		public int buildIndex { get; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static Action<Scene, LoadSceneMode> sceneLoaded;
	}
}
