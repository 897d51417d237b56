// Stand-in for the Unity 4 player on Android: objects, components and the scene's hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// Any Object that is neither a GameObject nor a Component, such as a Material or a
			// Mesh, comes back as the same instance; Unity's Instantiate returns a new copy of it.
			if (go == null) return original is Component ? Copy(((Component)original).gameObject).GetComponent(original.GetType()) : original;
			return Copy(go);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		// Copies the object with its children and its components' fields; references that point into the
		// original point into the copy.
		static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.ToList())
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Copies every instance field, private ones included, of each class from the
				// component's own type down to, but not including, Component. Unity's Instantiate
				// carries only serialized fields, so private fields without SerializeField start
				// at their defaults in a Unity copy.
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.Name != "<gameObject>k__BackingField") f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			}
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>()) b.awoken = b.started = false;
			Scene.Add(copy, true);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name, false);
			go.tag = original.tag;
			go.activeSelf = original.activeSelf;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in original.transform.children.ToList())
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object && map.ContainsKey((Object)v)) return map[(Object)v];
			if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
			{
				var a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			// Arrays of non-Object elements, and values that do not implement ICloneable such as a
			// List, are shared with the original, where Unity gives the copy its own serialized
			// array or list.
			if (v is ICloneable && !(v is string) && !(v is Array)) return ((ICloneable)v).Clone();
			return v;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t <= 0) Scene.destroyQueue.Add(obj);
			else Scene.timers.Add(new Scene.Timer { due = Time.time + t, action = () => Scene.destroyQueue.Add(obj) });
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).Cast<Object>().FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Scene.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)).Cast<Object>().ToList();
			if (type == typeof(GameObject)) found = Scene.Live().Where(g => g.activeInHierarchy).Cast<Object>().ToList();
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (inScene) Scene.Add(this, false);
		}
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			// Only behaviours not yet awoken get Awake and OnEnable here. Deactivating calls no
			// OnDisable and reactivating calls no second OnEnable, while Unity calls both on every
			// such change.
			if (!was && activeInHierarchy && Scene.Contains(this))
				foreach (GameObject g in Tree()) g.Wake();
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform c in transform.children.ToList())
				foreach (GameObject g in c.gameObject.Tree()) yield return g;
		}

		internal void Wake()
		{
			if (!activeInHierarchy || Scene.building) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken) { b.awoken = true; Scene.Call(b, "Awake"); if (b.enabled) Scene.Call(b, "OnEnable"); }
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (Scene.Contains(this)) Wake();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type)
		{
			return Tree().Where(g => g.activeInHierarchy || g == this).SelectMany(g => g.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Scene.Send(new[] { this }, method, value, options); }
		public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value) { BroadcastMessage(method, value, SendMessageOptions.RequireReceiver); }
		// Unity's compiler takes only the integer literal 0 as an enum value: a float zero, as in
		// BroadcastMessage("Speed", 0.0f), stays the message's value.
		public void BroadcastMessage(string method, float value) { BroadcastMessage(method, (object)value); }
		public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			Scene.Send(Tree().Where(g => g.activeInHierarchy).ToList(), method, value, options);
		}
		public void SendMessageUpwards(string method, object value, SendMessageOptions options)
		{
			var up = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) up.Add(t.gameObject);
			Scene.Send(up, method, value, options);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				GameObject root = Scene.Live().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
				if (root == null) return null;
				Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Scene.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// There is no tag list, so an undefined tag is matched like any other string and gives
		/// null unless some object carries it, while Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Scene.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
		public void BroadcastMessage(string method) { gameObject.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { gameObject.BroadcastMessage(method, value); }
		public void BroadcastMessage(string method, float value) { gameObject.BroadcastMessage(method, value); }
		public void BroadcastMessage(string method, SendMessageOptions options) { gameObject.BroadcastMessage(method, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { gameObject.BroadcastMessage(method, value, options); }
		public void SendMessageUpwards(string method) { gameObject.SendMessageUpwards(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, object value) { gameObject.SendMessageUpwards(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { gameObject.SendMessageUpwards(method, value, options); }

		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public Light light { get { return gameObject.light; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				// OnEnable and OnDisable run whenever an awoken behaviour is toggled, even on an
				// object inactive in the hierarchy; Unity calls them only while the object is
				// active.
				if (this is MonoBehaviour && ((MonoBehaviour)this).awoken) Scene.Call((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { internal bool done; }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string method, float time) { InvokeRepeating(method, time, -1f); }
		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			var timer = new Scene.Timer { due = Time.time + time, owner = this, method = method, repeat = repeatRate };
			timer.action = () => Scene.Call(this, method);
			Scene.timers.Add(timer);
		}
		public void CancelInvoke(string method) { Scene.timers.RemoveAll(t => t.owner == (object)this && t.method == method); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine();
			Scene.routines.Add(new Scene.Routine { owner = this, handle = c, stack = new Stack<IEnumerator>(new[] { routine }) });
			Scene.Step(Scene.routines[Scene.routines.Count - 1]);
			return c;
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
