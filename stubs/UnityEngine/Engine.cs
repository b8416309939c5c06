// Stand-in for Unity's engine services (not the real engine): time, input fed by the host, the
// screen, scene loading, logging, PlayerPrefs kept in a JSON file, WWW as a real HTTP GET, and the
// inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	/// <summary>Mouse button 0 and keys as the host feeds them for the next frame.</summary>
	public static class Input {
		internal static bool down, held, up;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// <summary>True on the first frame of a key held over consecutive frames.</summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !heldBefore.Contains(key); }
	}

	public static class Screen {
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

	public static class Application {
		public static int targetFrameRate;
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName { get; internal set; }

		/// <summary>The folder that PLAYER_DATA_PATH names, else a folder under the user's data.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PLAYER_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Player") : path;
			}
		}

		/// <summary>The scene is changed at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Kept in one JSON object, key to value, in PlayerPrefs.json under persistentDataPath; read
	/// again whenever that folder changes.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> data;
		static string loadedFrom;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Data {
			get {
				if (loadedFrom == file) return data;
				loadedFrom = file;
				data = new Dictionary<string, object>();
				if (File.Exists(file)) {
					foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject()) {
						JsonElement v = p.Value;
						data[p.Name] = v.ValueKind == JsonValueKind.String ? v.GetString()
							: v.TryGetInt32(out int i) ? i : (object)v.GetSingle();
					}
				}
				return data;
			}
		}

		public static int GetInt(string key) { return Data.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static float GetFloat(string key) { return Data.TryGetValue(key, out object v) && !(v is string) ? Convert.ToSingle(v) : 0; }
		public static void SetFloat(string key, float value) { Data[key] = value; }
		public static string GetString(string key) { return Data.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { Data[key] = value ?? ""; }

		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
	}

	/// <summary>A real HTTP GET, finished when it is made; text is empty when it fails.</summary>
	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public readonly string text = "";

		public WWW(string url) {
			try {
				HttpResponseMessage response = client.GetAsync(url).Result;
				if (response.IsSuccessStatusCode) text = response.Content.ReadAsStringAsync().Result;
			} catch (Exception e) when (e is AggregateException || e is InvalidOperationException || e is UriFormatException) {
				Console.Error.WriteLine("WWW: " + url + ": " + e.GetBaseException().Message);
			}
		}
	}

	public sealed class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute(float height) { }
	}

	public class HideInInspector : Attribute { }
}
