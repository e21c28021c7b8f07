// Stand-in for the game engine, not the engine: time, device, app, saved settings, resources,
// render settings, lights and sound, done plainly. Nothing is drawn and nothing is heard: what would
// be is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	/// <summary>The start sets the device's tilt and touches from typed commands.</summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static int touchCount;
	}

	public static class Screen
	{
		public static bool fullScreen = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>A folder beside the running program.</summary>
		public static string persistentDataPath {
			get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
		}

		public static SystemLanguage systemLanguage {
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		/// <summary>The renderer is not rebuilt: the capture is a blank 1x1 PNG.</summary>
		public static void CaptureScreenshot(string filename) {
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename),
				Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
		}

		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Assert(bool condition) { if(!condition) Log("Assertion failed"); }
	}

	/// <summary>Kept in one file in persistentDataPath, read and written at each call.</summary>
	public static class PlayerPrefs
	{
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> load() {
			if(!File.Exists(file)) return new Dictionary<string, string>();
			return File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(kv => kv[0], kv => kv[1]);
		}

		static double get(string key, double defaultValue) {
			string value;
			return load().TryGetValue(key, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		static void set(string key, double value) {
			var prefs = load();
			prefs[key] = value.ToString("R", CultureInfo.InvariantCulture);
			File.WriteAllLines(file, prefs.Select(kv => kv.Key + "\t" + kv.Value));
		}

		public static int GetInt(string key, int defaultValue) { return (int)get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return (float)get(key, defaultValue); }
		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static void DeleteAll() { File.Delete(file); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>The file at that path, any extension, under the Resources folder beside the program.</summary>
		public static T Load<T>(string path) where T : TextAsset, new() {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new T { name = path, text = File.ReadAllText(file) };
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogStartDistance, fogEndDistance;
		public static Rendering.AmbientMode ambientMode;
		public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float spotAngle = 30f;
	}

	public class Projector : Behaviour {}

	/// <summary>A blank placeholder with a name: no art is drawn.</summary>
	public class Sprite : Object {}

	/// <summary>A blank placeholder with a name: no sound is heard.</summary>
	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("Sound: " + clip.name + " (volume " + volumeScale + ")"); }
	}
}

namespace UnityEngine.Rendering
{
	public enum AmbientMode { Skybox, Trilight }
}
