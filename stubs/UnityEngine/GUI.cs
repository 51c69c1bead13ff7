// Stand-in for UnityEngine's immediate-mode GUI: GUI (fixed-rect controls), Event, EventType.
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6,
		Repaint = 7, Layout = 8, Used = 12,
		repaint = 7
	}

	public class Event
	{
		/// <summary>
		/// In this stub Event.current is never null and starts as a Layout event, unlike Unity,
		/// where it is null outside GUI code.
		/// </summary>
		public static Event current = new Event();
		public EventType type = EventType.Layout;
		// In GUI coordinates of the current area or group (origin top-left), as Unity gives it.
		public Vector2 mousePosition;
		public void Use() { type = EventType.Used; }
	}

	public class GUI
	{
		static GUISkin currentSkin;

		// Unset (or set to null) means the default skin.
		public static GUISkin skin { get { return currentSkin != null ? currentSkin : GUIHost.DefaultSkin; } set { currentSkin = value; } }

		// The tint of what is drawn; its alpha shows on the printed screen.
		public static Color color = Color.white;

		public static void SetNextControlName(string name) { GUIHost.nextName = name; }
		public static void FocusControl(string name) { GUIHost.focusedName = name; }

		public static void Label(Rect position, string text, GUIStyle style) { Label(position, new GUIContent(text), style); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Label(position, new GUIContent(image), style); }
		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			if (string.IsNullOrEmpty(content.text) && content.image == null) return;
			GUIHost.Record("label", content, style, position, null);
		}

		public static void Box(Rect position, string text) { Box(position, new GUIContent(text), skin.box); }
		public static void Box(Rect position, Texture image) { Box(position, new GUIContent(image), skin.box); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Box(position, new GUIContent(image), style); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { GUIHost.Record("box", content, style, position, null); }

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, new GUIContent(image), style); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			GUIHost.Record("button", content, style, position, GUIHost.TakeName());
			// In this stub any mouse-up inside the rect counts as a click, wherever the press
			// began, unlike Unity, which needs the press to start on this control.
			return GUIHost.Clicked(position);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null) GUIHost.Record("texture", new GUIContent(image), null, position, null);
		}

		// The clicked cell of a row of cells of equal width, or the selection unchanged.
		internal static int DoToolbar(Rect position, int selected, GUIContent[] contents, GUIStyle style)
		{
			string[] texts = new string[contents.Length];
			for (int i = 0; i < texts.Length; i++) texts[i] = style.Visible(contents[i].text);
			GUIHost.Record("toolbar", new GUIContent(string.Join("|", texts)), style, position, GUIHost.TakeName(), " selected=" + selected);
			if (contents.Length > 0 && GUIHost.Clicked(position))
				selected = System.Math.Min(contents.Length - 1, (int)((Event.current.mousePosition.x - position.x) / (position.width / contents.Length)));
			return selected;
		}
	}
}
