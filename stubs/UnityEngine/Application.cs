// Stand-in for Unity's Application and PlayerPrefs: prefs kept in a file under persistentDataPath, so a second run
// of the player sees the first run's values; OpenURL is printed; CaptureScreenshot writes a blank placeholder image.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Polish = 27,
		Spanish = 34,
		Unknown = 42,
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "Juggler");

		// A 1x1 white PNG: the renderer is not there, so every screenshot is this blank placeholder.
		private static readonly byte[] blankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			Engine.openedUrls.Add(url);
		}

		public static void CaptureScreenshot(string filename, int superSize = 1)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), blankPng);
		}
	}

	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store store;

		private static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Store prefs
		{
			get
			{
				if (store == null)
				{
					store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
				}
				return store;
			}
		}

		internal static void unload() { store = null; }

		public static int GetInt(string key, int defaultValue = 0) { return prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return prefs.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { clear(key); prefs.ints[key] = value; }
		public static void SetFloat(string key, float value) { clear(key); prefs.floats[key] = value; }
		public static void SetString(string key, string value) { clear(key); prefs.strings[key] = value; }

		public static bool HasKey(string key)
		{
			return prefs.ints.ContainsKey(key) || prefs.floats.ContainsKey(key) || prefs.strings.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			store = new Store();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		private static void clear(string key)
		{
			prefs.ints.Remove(key);
			prefs.floats.Remove(key);
			prefs.strings.Remove(key);
		}
	}
}
