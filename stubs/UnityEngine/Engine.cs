// Stand-in for the Unity engine: Application, Time, Input, PlayerPrefs, Resources, Debug, Screen and
// the other static services the scripts call. Settings: env GAME_DATA_PATH, GAME_SERVER_URL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public enum KeyCode { None, Escape, Return, Space, Backspace }

	public static class Application {
		public static int targetFrameRate = -1;
		public static bool isEditor { get { return false; } }
		public static string bundleIdentifier = "com.example.wordpuzzle";
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wordpuzzle");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		// the folder holding Resources/
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static void LoadLevel(int index) { Player.RequestLevel(index); }
		public static void LoadLevel(string name) { Player.RequestLevel(Player.SceneIndex(name)); }
		public static void Quit() {
			Debug.Log("Application.Quit");
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) Player.Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			Player.quit = true;
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// the renderer's stand-in: a blank PNG of the screen's size
		public static void CaptureScreenshot(string filename) {
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			// A blank texture of the screen size is written in place of the rendered frame that
			// Unity would capture.
			Texture2D shot = new Texture2D(Screen.width, Screen.height);
			File.WriteAllBytes(path, shot.EncodeToPNG());
			Debug.Log("CaptureScreenshot: " + path);
		}
	}

	public static class Time {
		public const float frame = 1f / 60f;
		public static float time { get; private set; }
		/// <summary>
		/// Fixed at one sixtieth of a second per frame, unlike Unity, which measures each frame's
		/// real duration.
		/// </summary>
		public static float deltaTime { get { return frame; } }
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; time = frameCount * frame; }
		internal static void Reset() { frameCount = 0; time = 0; Random.Reset(); }
	}

	// fed for one frame by the host
	public static class Input {
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouseDown;
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void Touch(Vector3 position) { mousePosition = position; mouseDown = true; }
		internal static void Clear() { keys.Clear(); mouseDown = false; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(string name) {
			KeyCode k;
			return Enum.TryParse(name, true, out k) && keys.Contains(k);
		}
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		/// <summary>
		/// Returns the same as GetMouseButtonDown, whereas in Unity GetMouseButton stays true on
		/// every frame the button is held and GetMouseButtonDown is true only on the first.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
	}

	// kept in a file under persistentDataPath, saved by Save() and at quit
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
						}
					}
				}
				return values;
			}
		}
		internal static void Reset() { values = null; }

		public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value.Replace("\n", "\\n"))); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Values.ContainsKey(key) && int.TryParse(Values[key], out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return Values.ContainsKey(key) && float.TryParse(Values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.ContainsKey(key) ? Values[key] : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
	}

	public static class Resources {
		// a TextAsset from Resources/<path>.txt or .bytes, a prefab from the registry, a blank placeholder for art
		public static Object Load(string path) {
			string file = Path.Combine(Application.dataPath, "Resources", path);
			foreach (string ext in new[] { ".txt", ".bytes" }) {
				if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) };
			}
			if (Player.HasPrefab(path)) return Player.Prefab(path);
			return null;
		}
		/// <summary>
		/// Art types come back as a new blank object named after the path, never null, whereas
		/// Unity returns null when no asset is at that path.
		/// </summary>
		public static Object Load(string path, Type type) {
			if (type == typeof(TextAsset) || type == typeof(GameObject) || type == typeof(Object)) return Load(path);
			Object art = (Object)Activator.CreateInstance(type);
			art.name = Path.GetFileName(path);
			return art;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed and writable here, unlike Unity's read-only Screen.width and Screen.height, which
		/// report the real display.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class SystemInfo {
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class TextAsset : Object {
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}
}
