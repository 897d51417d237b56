// Stand-in for the Unity 4 player on Android: time, input, screen, application, saved preferences,
// logging, resources, networking and the Java bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		internal const float fixedStep = 1f / 60f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Each call is one frame of a fixed 1/60 s, and realtimeSinceStartup grows by that step
		/// whatever timeScale is, where Unity's follows the wall clock.
		/// </summary>
		internal static void Advance()
		{
			frameCount++;
			deltaTime = fixedStep * timeScale;
			time += deltaTime;
			realtimeSinceStartup += fixedStep;
		}
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 and writable, while Unity's Screen.width and height are read-only
		/// and report the device.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public enum RuntimePlatform { Android }
	public enum SystemLanguage { English }

	public static class Application
	{
		/// <summary>
		/// Always Android, never the editor and always English here, where Unity reports the
		/// running device.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		// A setting points this at a folder of this machine: the PERSISTENT_DATA_PATH environment variable.
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "unity-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void LoadLevel(int index) { Scene.pendingLoad = index; }
		public static void LoadLevel(string name) { Scene.pendingLoad = name; }
		public static void OpenURL(string url) { Host.urls.Add(url); Host.Print("url: " + url); }
		public static void Quit() { Host.Quit(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("log: " + message); }
		public static void LogError(object message) { Host.errors.Add("" + message); Host.Print("error: " + message); }
	}

	// Kept by type as Unity keeps them, saved to a file under Application.persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split(new[] { '\t' }, 3);
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString(p[2]), k = Uri.UnescapeDataString(p[1]);
						values[k] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}
		internal static void Reload() { values = null; }

		static T Get<T>(string key, T def) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt(string key, int def = 0) { return Get(key, def); }
		public static float GetFloat(string key, float def = 0f) { return Get(key, def); }
		public static string GetString(string key, string def = "") { return Get(key, def); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
				Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
	}

	public static class Resources
	{
		// A blank placeholder object of that name.
		public static Object Load(string path)
		{
			// Unity gives null for a path with no asset under Resources; this stub never does and
			// makes an empty object named after the last path segment.
			var g = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			return Host.Prefab(g);
		}
	}

	public static class Network
	{
		/// <summary>
		/// The group is ignored and no other peer gets the object, unlike Unity's
		/// Network.Instantiate.
		/// </summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			return Object.Instantiate(prefab, position, rotation);
		}
	}

	// Real HTTP through HttpClient, which honours the http_proxy setting.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> task;

		public WWW(string url)
		{
			task = Task.Run(async () =>
			{
				HttpResponseMessage r = await client.GetAsync(url);
				string body = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) throw new HttpRequestException((int)r.StatusCode + " " + r.ReasonPhrase);
				return body;
			});
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error
		{
			get
			{
				if (!task.IsCompleted) return null;
				return task.IsFaulted ? task.Exception.GetBaseException().Message : null;
			}
		}
		public string text { get { return task.IsCompleted && !task.IsFaulted ? task.Result : ""; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	// Calls the static method of the stand-in class whose full name is the Java class's name.
	public class AndroidJavaClass
	{
		readonly Type type;
		public AndroidJavaClass(string className)
		{
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}
		public void CallStatic(string method, params object[] args)
		{
			MethodInfo m = type.GetMethod(method, BindingFlags.Public | BindingFlags.Static);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + method);
			m.Invoke(null, args);
		}
	}
}
