// Stand-in for the Unity 4 player on Android: the player loop (life cycle, messages, Invoke, coroutines,
// scene loads) and Host, the side that the program playing the Unity player's part drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal class Timer { public float due, repeat; public object owner; public string method; public Action action; }
		internal class Routine
		{
			public MonoBehaviour owner; public Coroutine handle; public Stack<IEnumerator> stack;
			public float until; public WWW www; public Coroutine inner; public int frame = -1;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<GameObject> members = new HashSet<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static bool building;
		internal static object pendingLoad;
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }
		internal static bool Contains(GameObject g) { return members.Contains(g); }

		internal static void Add(GameObject g, bool wake)
		{
			foreach (GameObject o in g.Tree()) if (members.Add(o)) objects.Add(o);
			if (wake) foreach (GameObject o in g.Tree().ToList()) o.Wake();
		}

		internal static void Remove(GameObject g)
		{
			foreach (GameObject o in g.Tree().ToList()) { members.Remove(o); objects.Remove(o); }
		}

		internal static void Clear()
		{
			objects.Clear(); members.Clear(); destroyQueue.Clear(); timers.Clear(); routines.Clear();
			Physics.Reset();
		}

		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				var list = new List<MethodInfo>();
				for (Type s = t; s != null && s != typeof(MonoBehaviour); s = s.BaseType)
					list.AddRange(s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		// Calls a method by name, private too: one taking the value where it fits, else one without a parameter.
		internal static bool Call(MonoBehaviour b, string name, object value = null)
		{
			MethodInfo[] ms = Methods(b.GetType(), name);
			MethodInfo m = value != null ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value)) : null;
			object[] args = m != null ? new[] { value } : null;
			if (m == null) m = ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			return true;
		}

		internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets.ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					if (!b.destroyed && Call(b, method, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed && b.enabled).ToList();
		}

		internal static void Broadcast(string method, object value)
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, method, value);
		}

		internal static void Step(Routine r)
		{
			r.frame = Time.frameCount;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.ToString()); more = false; r.stack.Clear(); }
				if (!more) { if (r.stack.Count > 0) r.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is WaitForSeconds) { r.until = Time.time + ((WaitForSeconds)cur).seconds; return; }
				if (cur is WWW) { r.www = (WWW)cur; return; }
				if (cur is Coroutine) { r.inner = (Coroutine)cur; return; }
				if (cur is IEnumerator) { r.stack.Push((IEnumerator)cur); continue; }
				return;
			}
			r.handle.done = true;
			routines.Remove(r);
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && !b.gameObject.destroyed; }

		internal static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started) { b.started = true; Call(b, "Start"); }
			// Physics runs once per frame with that frame's delta time, and FixedUpdate and
			// LateUpdate are never called. Unity steps physics on a fixed timestep alongside
			// FixedUpdate and calls LateUpdate after Update.
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Alive(b)) Call(b, "Update");
			foreach (Timer t in timers.OrderBy(t => t.due).ToList())
			{
				if (t.due > Time.time || !timers.Contains(t)) continue;
				var owner = t.owner as MonoBehaviour;
				if (owner != null && !Alive(owner)) { timers.Remove(t); continue; }
				if (t.repeat > 0) t.due += Math.Max(t.repeat, Time.fixedStep); else timers.Remove(t);
				t.action();
			}
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r) || r.frame == Time.frameCount) continue;
				if (!Alive(r.owner) || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (r.until > Time.time || (r.www != null && !r.www.isDone) || (r.inner != null && !r.inner.done)) continue;
				r.www = null; r.inner = null;
				Step(r);
			}
			// OnGUI runs for the input event, then for the repaint, whose drawing is what the screen shows.
			for (int pass = 0; pass < 2; pass++)
			{
				GUI.Begin();
				foreach (MonoBehaviour b in Behaviours())
					if (Alive(b)) { GUI.depth = 0; Call(b, "OnGUI"); }
				Host.click = null; Host.clickAt = null;
			}
			GUI.End();
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLoad != null) { object l = pendingLoad; pendingLoad = null; Load(l); }
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var g = o as GameObject;
			if (g != null)
			{
				foreach (GameObject x in g.Tree().ToList())
				{
					foreach (Component c in x.components.ToList()) DestroyNow(c);
					x.destroyed = true;
				}
				Remove(g);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				return;
			}
			var b = o as MonoBehaviour;
			if (b != null && b.awoken) { if (b.enabled) Call(b, "OnDisable"); Call(b, "OnDestroy"); }
			o.destroyed = true;
			timers.RemoveAll(t => t.owner == (object)o);
			routines.RemoveAll(r => r.owner == o);
			var comp = o as Component;
			if (comp != null && !(o is Transform)) comp.gameObject.components.Remove(comp);
		}

		internal static void Load(object level)
		{
			int index = level is int ? (int)level : Array.IndexOf(Host.scenes, (string)level);
			string name = level is string ? (string)level : index >= 0 && index < Host.scenes.Length ? Host.scenes[index] : null;
			if (index < 0 || name == null) { Debug.LogError("Level '" + level + "' couldn't be loaded"); return; }
			// Every root object is destroyed, with no exception for objects passed to
			// DontDestroyOnLoad, which Unity keeps across loads.
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
			Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Host.Print("scene: " + name);
			building = true;
			try { Host.build(name); }
			finally { building = false; }
			foreach (GameObject g in objects.ToList()) g.Wake();
		}
	}

	// The host's side of the stand-in: the program that plays the Unity player's part builds scenes, runs
	// frames, reads what the screen shows and gives input through this class.
	public static class Host
	{
		public static string[] scenes = new string[0];
		public static Action<string> build = name => { };
		public static Action<string> output = Console.WriteLine;
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static readonly List<string> urls = new List<string>();
		public static readonly List<string> sounds = new List<string>();
		public static bool quit;
		// Paces frames to the wall clock, as a device does.
		public static bool realtime;
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		static double offset;
		internal static string click;
		internal static Vector2? clickAt;

		public static void Print(string line) { log.Add(line); output(line); }

		// Starts the player: a fresh world, then scene 0 (or the scene named).
		public static void Start(string scene = null)
		{
			Reset();
			Scene.Load(scene ?? (object)0);
		}

		public static void Reset()
		{
			Scene.Clear();
			Time.Reset();
			GUI.Reset();
			Input.touches = new Touch[0];
			Input.keys.Clear();
			log.Clear(); errors.Clear(); urls.Clear(); sounds.Clear();
			quit = false; click = null; clickAt = null;
			Scene.pendingLoad = null;
			PlayerPrefs.Reload();
		}

		// Detaches an object built in a scene from that scene, so that it is an asset (a prefab).
		public static T Prefab<T>(T o) where T : Object
		{
			GameObject g = o as GameObject ?? ((Component)(object)o).gameObject;
			Scene.Remove(g);
			return o;
		}

		public static void Frame()
		{
			if (realtime)
			{
				double ahead = Time.realtimeSinceStartup - offset - clock.Elapsed.TotalSeconds;
				if (ahead > 0) System.Threading.Thread.Sleep((int)(ahead * 1000));
				else if (ahead < -0.1 || ahead > 1) offset = Time.realtimeSinceStartup - clock.Elapsed.TotalSeconds;
			}
			Scene.Frame(); click = null; clickAt = null;
		}
		public static void Run(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end - 1e-4f && !quit) Frame();
		}

		// Input for the next frame: a GUI control clicked by its text or texture name, or at a GUI point (top left).
		public static void Click(string text) { click = text; Frame(); }
		public static void ClickAt(float x, float y) { clickAt = new Vector2(x, y); Frame(); }
		public static void Touch(Touch[] touches) { Input.touches = touches; Frame(); Input.touches = new Touch[0]; }
		public static void Key(KeyCode key) { Input.keys.Add(key); Frame(); Input.keys.Remove(key); }
		public static void Pause(bool paused) { Scene.Broadcast("OnApplicationPause", paused); }
		public static IEnumerable<string> Screen { get { return GUI.drawn; } }
		public static GameObject[] Objects { get { return Scene.Live().ToArray(); } }

		internal static void Quit()
		{
			if (quit) return;
			Scene.Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
			quit = true;
			Print("quit");
		}
	}
}
