// Stand-in for the Unity engine (not Unity's code): time, input, saved prefs, the application,
// resources, JSON and the small value types, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains (key);
		}
	}

	/// <summary>
	/// Kept in a file under the user's local application data folder, written by Save.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, JsonElement> data;
		static string file = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "QuizGame", "PlayerPrefs.json");

		static Dictionary<string, JsonElement> Data {
			get {
				if (data == null) {
					data = File.Exists (file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (file)) : new Dictionary<string, JsonElement> ();
				}
				return data;
			}
		}

		public static bool HasKey (string key) {
			return Data.ContainsKey (key);
		}

		public static int GetInt (string key) {
			return HasKey (key) ? Data [key].GetInt32 () : 0;
		}

		public static string GetString (string key) {
			return HasKey (key) ? Data [key].GetString () : "";
		}

		public static void SetInt (string key, int value) {
			Data [key] = JsonSerializer.SerializeToElement (value);
		}

		public static void SetString (string key, string value) {
			Data [key] = JsonSerializer.SerializeToElement (value);
		}

		public static void DeleteAll () {
			Data.Clear ();
		}

		public static void Save () {
			Directory.CreateDirectory (Path.GetDirectoryName (file));
			File.WriteAllText (file, JsonSerializer.Serialize (Data));
		}
	}

	public static class Application {
		public static void Quit () {
			Engine.Broadcast ("OnApplicationQuit");
			PlayerPrefs.Save ();
			Engine.quit = true;
		}

		public static void OpenURL (string url) {
			// Only writes the URL to standard output; Unity opens it in the device's browser.
			Console.WriteLine ("Opening " + url);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Mathf {
		public static float Round (float f) {
			return (float)Math.Round (f);
		}
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero { get { return new Vector2 (); } }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	/// <summary>
	/// Blank placeholder: a name and no picture.
	/// </summary>
	public class Sprite : Object {
	}

	/// <summary>
	/// Blank placeholder: a name and no sound.
	/// </summary>
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play () {
			// Only logs the clip's name; Unity plays the sound.
			Debug.Log ("Sound: " + clip.name);
		}

		public void PlayOneShot (AudioClip oneShot) {
			Debug.Log ("Sound: " + oneShot.name);
		}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// <summary>
		/// Loads a text asset from the Resources folder beside the program; null when there is none.
		/// </summary>
		public static T Load<T> (string path) where T : Object {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			// Any type but TextAsset gives null here, and only .txt files are read; Unity loads
			// any asset type found under Resources.
			if (typeof (T) != typeof (TextAsset) || !File.Exists (file)) {
				return null;
			}
			TextAsset asset = new TextAsset ();
			asset.name = Path.GetFileName (path);
			asset.text = File.ReadAllText (file);
			return asset as T;
		}
	}

	public static class JsonUtility {
		/// <summary>
		/// Public properties are written and read too, which Unity's JsonUtility leaves out, as it
		/// handles serializable fields only.
		/// </summary>
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj) {
			return JsonSerializer.Serialize (obj, obj.GetType (), options);
		}

		public static T FromJson<T> (string json) {
			return JsonSerializer.Deserialize<T> (json, options);
		}
	}
}
