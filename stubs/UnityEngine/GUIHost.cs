// Stand-in for the part of Unity that runs the GUI passes: GUIHost, the face the frame loop calls.
// It sets up each pass, records what a Repaint draws (the screen) and holds the GUI state kept
// across frames (the focused control's name).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUIHost
	{
		// What the last completed Repaint drew, one line per control, and each control's rect in screen
		// coordinates (same index).
		public static List<string> Lines { get; private set; } = new List<string>();
		public static List<Rect> Rects { get; private set; } = new List<Rect>();

		static List<string> drawing = new List<string>();
		static List<Rect> drawingRects = new List<Rect>();
		static EventType passType = EventType.Layout;
		static Vector2 passMouse;
		static GUISkin defaultSkin;

		internal static string nextName, focusedName;
		internal static Vector2 origin;

		internal static GUISkin DefaultSkin
		{
			get { if (defaultSkin == null) defaultSkin = new GUISkin { name = "GameSkin" }; return defaultSkin; }
		}

		public static void BeginPass(EventType type, Vector2 mouseGuiPosition)
		{
			passType = type;
			passMouse = mouseGuiPosition;
			Event.current = new Event { type = type, mousePosition = mouseGuiPosition };
			GUILayoutUtility.BeginPass();
			if (type == EventType.Repaint) { drawing = new List<string>(); drawingRects = new List<Rect>(); }
		}

		public static void BeginBehaviour()
		{
			GUI.skin = null;
			GUI.color = Color.white;
			nextName = null;
			SetOrigin(Vector2.zero);
			GUILayoutUtility.BeginBehaviour();
		}

		public static void EndPass()
		{
			if (passType == EventType.Repaint) { Lines = drawing; Rects = drawingRects; }
		}

		public static void Reset()
		{
			Lines = new List<string>(); Rects = new List<Rect>();
			drawing = new List<string>(); drawingRects = new List<Rect>();
			passType = EventType.Layout;
			passMouse = Vector2.zero;
			defaultSkin = null;
			nextName = focusedName = null;
			origin = Vector2.zero;
			Event.current = new Event();
			GUI.skin = null;
			GUILayoutUtility.Forget();
		}

		// Areas, groups and scroll views move the origin; the mouse is given relative to it, as in Unity.
		internal static void SetOrigin(Vector2 o)
		{
			origin = o;
			Event.current.mousePosition = passMouse - o;
		}

		internal static string TakeName() { string n = nextName; nextName = null; return n; }

		// A click (down, then up) inside the rect; the control takes the event, so nothing drawn later
		// reacts to it. True on the mouse-up.
		internal static bool Clicked(Rect position)
		{
			Event e = Event.current;
			if ((e.type != EventType.MouseDown && e.type != EventType.MouseUp) || !position.Contains(e.mousePosition)) return false;
			bool up = e.type == EventType.MouseUp;
			e.Use();
			return up;
		}

		// `<kind> "<text>" [<style name>]`, then ` image "<texture>"` when the content has both,
		// then extra, then ` alpha=<a>` under a translucent GUI.color, then ` *focus*` on the focused named control. Textures: `texture "<name>"`.
		internal static void Record(string kind, GUIContent content, GUIStyle style, Rect position, string controlName, string extra = null)
		{
			if (passType != EventType.Repaint) return;
			string text = style != null ? style.Visible(content.text) : content.text ?? "";
			string line = kind + " \"" + Escape(text.Length == 0 && content.image != null ? content.image.name : text) + "\"";
			if (style != null) line += " [" + style.name + "]";
			if (text.Length > 0 && content.image != null) line += " image \"" + Escape(content.image.name) + "\"";
			if (extra != null) line += extra;
			if (GUI.color.a < 1f) line += " alpha=" + GUI.color.a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
			if (controlName != null && controlName == focusedName) line += " *focus*";
			drawing.Add(line);
			drawingRects.Add(new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height));
		}

		static string Escape(string s) { return s.Replace("\r", "").Replace("\n", "\\n"); }

		internal static string TypeName(EventType t) { return t == EventType.Repaint ? "Repaint" : t.ToString(); }
	}
}
