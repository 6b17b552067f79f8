// Stand-in for Unity's static services (Time, Input, Screen, Application, Debug, Resources,
// PlayerPrefs): only the members that the game and the host call. Input is what World queued.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>A queued tap is a touch that begins and its mouse click, for one frame.</summary>
	public static class Input
	{
		public static int touchCount { get { return World.s_tap ? 1 : 0; } }
		public static Touch GetTouch(int index) { return new Touch { phase = TouchPhase.Began }; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && World.s_tap; }
		public static bool GetKeyDown(KeyCode key) { return World.s_keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>The language of the machine's culture.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while(!c.IsNeutralCulture && c.Parent != c) c = c.Parent;
				return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game")).FullName; }
		}

		/// <summary>Scene loads take effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { World.QueueLoad(name, false); }
		public static void LoadLevelAdditive(string name) { World.QueueLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return World.QueueLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return World.QueueLoad(name, true); }

		public static void Quit()
		{
			Console.WriteLine("Application: quit");
			World.quit = true;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A TextAsset from a file under Resources/ in the output folder, whatever its extension; null where there is none.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	/// <summary>Kept in a file under persistentDataPath, one key=value a line.</summary>
	public static class PlayerPrefs
	{
		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Read()
		{
			return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Read().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void Save() { }
	}
}
