// Stand-in for UnityEngine's GUI styling: GUIStyle, GUIStyleState, RectOffset, GUIContent, GUISkin, TextAnchor.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
		public override string ToString() { return string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", left, right, top, bottom); }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public RectOffset padding = new RectOffset(), margin = new RectOffset();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		// On by default here, so the recorded screen shows the text as drawn, without colour tags.
		public bool richText = true;
		public float fixedWidth, fixedHeight;
		public bool stretchWidth = true, stretchHeight;

		/// <summary>
		/// Each read builds a new empty style in this stub, whereas Unity's GUIStyle.none hands
		/// back one shared instance, so a change made to it here is not seen by later reads.
		/// </summary>
		public static GUIStyle none { get { return new GUIStyle(); } }

		public GUIStyle() { }

		// A style named in a GUI call: looked up in the current skin.
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

		static readonly Regex tags = new Regex("</?(color|b|i|size|material|quad)(=[^>]*)?>");
		internal string Visible(string text) { return text == null ? "" : richText ? tags.Replace(text, "") : text; }

		// Plain metrics: 10 px per character, 20 px per line, plus the padding (and the image beside the text).
		public Vector2 CalcSize(GUIContent content)
		{
			string t = Visible(content.text);
			float w = 0, h = 0;
			if (t.Length > 0)
			{
				string[] lines = t.Split('\n');
				foreach (string l in lines) w = Math.Max(w, l.Length * 10);
				h = lines.Length * 20;
			}
			if (content.image != null) { w += content.image.width; h = Math.Max(h, content.image.height); }
			return new Vector2(w + padding.horizontal, h + padding.vertical);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			if (!wordWrap) return CalcSize(content).y;
			string t = Visible(content.text);
			int perLine = Math.Max(1, (int)((width - padding.horizontal) / 10)), lines = 0;
			if (t.Length > 0) foreach (string l in t.Split('\n')) lines += Math.Max(1, (l.Length + perLine - 1) / perLine);
			float h = lines * 20;
			if (content.image != null) h = Math.Max(h, content.image.height);
			return h + padding.vertical;
		}

		public override string ToString() { return name; }
	}

	public class GUISkin : ScriptableObject
	{
		/// <summary>
		/// This stub's skin has only these six built-in styles plus the custom list. Unity's
		/// GUISkin also carries slider, scroll bar, scroll view and other styles, which FindStyle
		/// here finds only if they are added as custom styles.
		/// </summary>
		public GUIStyle box = Style("box", 4, 6, TextAnchor.UpperCenter);
		public GUIStyle button = Style("button", 4, 4, TextAnchor.MiddleCenter);
		public GUIStyle label = Style("label", 4, 2, TextAnchor.UpperLeft);
		public GUIStyle textField = Style("textfield", 4, 3, TextAnchor.UpperLeft);
		public GUIStyle toggle = Style("toggle", 4, 3, TextAnchor.UpperLeft);
		public GUIStyle window = Style("window", 4, 8, TextAnchor.UpperCenter);
		public GUIStyle[] customStyles = new GUIStyle[0];

		static GUIStyle Style(string name, int margin, int padding, TextAnchor alignment)
		{
			return new GUIStyle { name = name, margin = new RectOffset(margin, margin, margin, margin), padding = new RectOffset(padding, padding, padding, padding), alignment = alignment };
		}

		// Built-in styles first, then the custom ones; names compare without case, as Unity's do.
		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in new[] { box, button, label, textField, toggle, window })
				if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			if (customStyles != null)
				foreach (GUIStyle s in customStyles)
					if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s != null) return s;
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "' " + GUIHost.TypeName(Event.current.type));
			return GUIStyle.none;
		}
	}
}
