// Stand-in for the Unity 4 player on Android: immediate-mode GUI. What a frame draws is what the host
// prints; a control answers the input that the host gives for that frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public override string ToString()
		{
			string t = text ?? "";
			return image == null ? t : t.Length == 0 ? "<" + image.name + ">" : t + " <" + image.name + ">";
		}
	}

	public class GUIStyle
	{
		public string name = "";
		public Font font;
		/// <summary>
		/// Unity's default fontSize of 0 means the font's own size; here the default is 16, and
		/// CalcSize multiplies it into every measured width and height.
		/// </summary>
		public int fontSize = 16;
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
		// Measures text plainly: a fixed width a character and a line height a line; an image by its size.
		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? "").Split('\n');
			float w = lines.Max(l => l.Length) * fontSize * 0.6f, h = lines.Length * fontSize * 1.25f;
			if (content.image != null) { w += content.image.width; h = Mathf.Max(h, content.image.height); }
			return new Vector2(w + 8, h + 8);
		}
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle GetStyle(string name)
		{
			GUIStyle s;
			// Any name, known or not, gets a fresh style with default fields, and later calls
			// reuse it; Unity's GetStyle logs a warning for a name the skin does not hold.
			if (!styles.TryGetValue(name, out s)) styles[name] = s = new GUIStyle(name);
			return s;
		}
	}

	public static class GUIUtility
	{
		// Sets the GUI matrix to a turn by the angle about the pivot; drawing itself is not turned.
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float c = Mathf.Cos(angle * Mathf.Deg2Rad), s = Mathf.Sin(angle * Mathf.Deg2Rad);
			// Replaces GUI.matrix outright, while Unity multiplies the turn onto whatever matrix
			// is already set, so a scale set before this call is lost here.
			GUI.matrix = new Matrix4x4 { m00 = c, m01 = -s, m03 = pivot.x - c * pivot.x + s * pivot.y, m10 = s, m11 = c, m13 = pivot.y - s * pivot.x - c * pivot.y, m22 = 1, m33 = 1 };
		}
	}

	public static class GUI
	{
		internal static readonly List<string> drawn = new List<string>();
		static List<string> shown = new List<string>();
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin _skin;
		public static GUISkin skin { get { return _skin ?? defaultSkin; } set { _skin = value; } }
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static void Reset() { drawn.Clear(); shown = new List<string>(); _skin = null; }
		internal static void Begin() { drawn.Clear(); }
		internal static void End()
		{
			if (drawn.SequenceEqual(shown)) return;
			shown = drawn.ToList();
			Host.Print("screen: " + string.Join(" | ", shown));
		}

		static bool Clicked(Rect rect, GUIContent content)
		{
			bool hit = Host.click != null && (Host.click == content.text || content.image != null && Host.click == content.image.name)
				|| Host.clickAt.HasValue && rect.Contains(Host.clickAt.Value);
			if (hit) { Host.click = null; Host.clickAt = null; }
			return hit;
		}

		public static void Label(Rect rect, string text) { Label(rect, new GUIContent(text)); }
		public static void Label(Rect rect, Texture image) { Label(rect, new GUIContent(image)); }
		public static void Label(Rect rect, GUIContent content) { Label(rect, content, skin.GetStyle("label")); }
		public static void Label(Rect rect, string text, GUIStyle style) { Label(rect, new GUIContent(text), style); }
		public static void Label(Rect rect, GUIContent content, GUIStyle style)
		{
			string s = content.ToString();
			if (s.Length > 0) drawn.Add(s);
		}

		public static void Box(Rect rect, string text) { Box(rect, new GUIContent(text), skin.GetStyle("box")); }
		public static void Box(Rect rect, string text, GUIStyle style) { Box(rect, new GUIContent(text), style); }
		public static void Box(Rect rect, GUIContent content, GUIStyle style) { Label(rect, content, style); }

		public static bool Button(Rect rect, string text) { return Button(rect, new GUIContent(text), skin.GetStyle("button")); }
		public static bool Button(Rect rect, GUIContent content) { return Button(rect, content, skin.GetStyle("button")); }
		public static bool Button(Rect rect, GUIContent content, GUIStyle style)
		{
			drawn.Add("[" + content + "]");
			return Clicked(rect, content);
		}

		public static bool Toggle(Rect rect, bool value, GUIContent content)
		{
			drawn.Add((value ? "[x] " : "[ ] ") + content);
			return Clicked(rect, content) ? !value : value;
		}

		public static float HorizontalSlider(Rect rect, float value, float min, float max)
		{
			if (Host.clickAt.HasValue && rect.Contains(Host.clickAt.Value))
			{
				value = Mathf.Clamp(min + (Host.clickAt.Value.x - rect.x) / rect.width * (max - min), min, max);
				Host.clickAt = null;
			}
			drawn.Add(string.Format("slider {0:F2} ({1}-{2})", value, min, max));
			return value;
		}

		/// <summary>
		/// Records nothing for the frame, unlike the overload with a ScaleMode and unlike Unity,
		/// which draws the texture either way.
		/// </summary>
		public static void DrawTexture(Rect rect, Texture image) { }
		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode)
		{
			if (image != null) drawn.Add("<" + image.name + ">");
		}
	}

	public class GUILayoutOption
	{
		internal float width = -1, height = -1;
	}

	public static class GUILayout
	{
		static Vector2 cursor, origin;
		static float rowHeight;
		static readonly Stack<bool> horizontal = new Stack<bool>();

		public static GUILayoutOption Width(float w) { return new GUILayoutOption { width = w }; }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption { height = h }; }
		public static void BeginArea(Rect r) { cursor = origin = new Vector2(r.x, r.y); rowHeight = 0; }
		public static void EndArea() { horizontal.Clear(); }
		public static void BeginVertical() { horizontal.Push(false); }
		public static void EndVertical() { horizontal.Pop(); }
		public static void BeginHorizontal() { horizontal.Push(true); }
		public static void EndHorizontal()
		{
			horizontal.Pop();
			cursor = new Vector2(origin.x, cursor.y + rowHeight);
			rowHeight = 0;
		}

		public static bool Button(Texture image, params GUILayoutOption[] options)
		{
			var content = new GUIContent(image);
			Vector2 size = GUI.skin.GetStyle("button").CalcSize(content);
			float w = options.Select(o => o.width).FirstOrDefault(x => x >= 0), h = options.Select(o => o.height).FirstOrDefault(x => x >= 0);
			var rect = new Rect(cursor.x, cursor.y, w > 0 ? w : size.x, h > 0 ? h : size.y);
			if (horizontal.Count > 0 && horizontal.Peek()) { cursor.x += rect.width; rowHeight = Mathf.Max(rowHeight, rect.height); }
			else cursor.y += rect.height;
			return GUI.Button(rect, content, GUI.skin.GetStyle("button"));
		}
	}
}
