// Stand-in for UnityEngine's automatic GUI layout: GUILayout, GUILayoutOption, GUILayoutUtility.
// A plain layout: controls stack in the current group (vertical top-down, horizontal left-right)
// as they come; stretching entries share the room that the group's fixed entries left last pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal enum Kind { Width, Height, MinWidth, MaxWidth, MinHeight, MaxHeight, ExpandWidth, ExpandHeight }
		internal Kind kind;
		internal float value;
		internal GUILayoutOption(Kind kind, float value) { this.kind = kind; this.value = value; }
	}

	public class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(GUILayoutOption.Kind.Width, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(GUILayoutOption.Kind.Height, height); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(GUILayoutOption.Kind.MaxWidth, maxWidth); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(GUILayoutOption.Kind.MaxHeight, maxHeight); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(GUILayoutOption.Kind.ExpandWidth, expand ? 1 : 0); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(GUILayoutOption.Kind.ExpandHeight, expand ? 1 : 0); }

		public static void Label(string text, params GUILayoutOption[] options) { Label(new GUIContent(text), GUI.skin.label, options); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Label(new GUIContent(text), style, options); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { Label(new GUIContent(image), style, options); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Label(GUILayoutUtility.DoGetRect(content, style, options), content, style);
		}

		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { Box(new GUIContent(text), style, options); }
		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Box(GUILayoutUtility.DoGetRect(content, style, options), content, style);
		}

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(new GUIContent(text), GUI.skin.button, options); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(new GUIContent(text), style, options); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Button(GUILayoutUtility.DoGetRect(content, style, options), content, style);
		}

		public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options)
		{
			GUIContent[] contents = new GUIContent[texts.Length];
			for (int i = 0; i < texts.Length; i++) contents[i] = new GUIContent(texts[i]);
			return Toolbar(selected, contents, style, options);
		}
		public static int Toolbar(int selected, GUIContent[] contents, GUIStyle style, params GUILayoutOption[] options)
		{
			// As wide as its widest cell times the cell count.
			float w = 0, h = 0;
			foreach (GUIContent c in contents) { Vector2 s = style.CalcSize(c); w = Math.Max(w, s.x); h = Math.Max(h, s.y); }
			Rect r = GUILayoutUtility.DoGetRect(new Vector2(w * contents.Length, h), null, style, options);
			return GUI.DoToolbar(r, selected, contents, style);
		}

		public static void Space(float pixels) { GUILayoutUtility.Space(pixels); }
		public static void FlexibleSpace() { GUILayoutUtility.FlexibleSpace(); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(false, options); }
		public static void EndHorizontal() { GUILayoutUtility.EndGroup(); }
		public static void BeginVertical(params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(true, options); }
		public static void EndVertical() { GUILayoutUtility.EndGroup(); }

		public static void BeginArea(Rect screenRect) { GUILayoutUtility.BeginArea(screenRect); }
		public static void EndArea() { GUILayoutUtility.EndArea(); }

		// The view takes the room left in its group; what is inside is laid out from the scroll
		// position on. The position comes back as given (nothing drags it here).
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			GUILayoutOption[] all = new GUILayoutOption[options.Length + 2];
			all[0] = ExpandWidth(true); all[1] = ExpandHeight(true);
			options.CopyTo(all, 2);
			GUILayoutUtility.BeginScrollView(GUILayoutUtility.DoGetRect(Vector2.zero, null, GUIStyle.none, all), scrollPosition);
			return scrollPosition;
		}
		public static void EndScrollView() { GUILayoutUtility.EndScrollView(); }
	}

	public class GUILayoutUtility
	{
		internal sealed class Group
		{
			public bool vertical, first = true;
			public float x, y, width, height, cursor, extent, lastMargin;
			public float fixedWidth = -1, fixedHeight = -1;
			public Vector2 savedOrigin;
			public Rect scrollRect;
			// Along the group's direction: what the stretching entries took this pass and their caps;
			// and, from the same group's previous pass, the length each stretching entry gets.
			public float stretchUsed, share = -1;
			public List<float> caps = new List<float>();
		}

		static readonly List<Group> stack = new List<Group>();
		static Dictionary<int, Group> previous = new Dictionary<int, Group>(), current = new Dictionary<int, Group>();
		static int behaviourIndex, groupCount;
		static Rect lastRect = new Rect(0, 0, 1, 1);

		public static Rect GetLastRect() { return lastRect; }

		static Group Top { get { return stack[stack.Count - 1]; } }

		internal static void BeginPass()
		{
			previous = current;
			current = new Dictionary<int, Group>();
			behaviourIndex = 0;
		}

		internal static void Forget() { previous.Clear(); current.Clear(); }

		// Called per behaviour: one vertical group over the whole screen, as Unity starts OnGUI.
		internal static void BeginBehaviour()
		{
			behaviourIndex++;
			groupCount = 0;
			stack.Clear();
			Push(new Group { vertical = true, width = Screen.width, height = Screen.height });
			lastRect = new Rect(0, 0, 1, 1);
		}

		// Groups are known by their order in the behaviour's OnGUI. The room left over by the
		// fixed-size entries the last time the group was laid out is shared by its stretching
		// entries (FlexibleSpace, stretching styles, Expand options), none taking more than its cap.
		static void Push(Group g)
		{
			int key = behaviourIndex * 100000 + groupCount++;
			Group last;
			if (previous.TryGetValue(key, out last) && last.vertical == g.vertical && last.caps.Count > 0)
			{
				float pool = (g.vertical ? g.height : g.width) - (last.cursor - last.stretchUsed);
				List<float> caps = new List<float>(last.caps);
				caps.Sort();
				int n = caps.Count, i = 0;
				while (i < n && caps[i] < pool / (n - i)) pool -= caps[i++];
				g.share = Math.Max(0, i < n ? pool / (n - i) : float.MaxValue);
			}
			current[key] = g;
			stack.Add(g);
		}

		static float Clamp(float v, float min, float max) { return Math.Max(min, Math.Min(max, v)); }

		internal static Rect DoGetRect(GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			return DoGetRect(style.CalcSize(content), content, style, options);
		}

		// Across the group: a fixed size (option or style), else the group's width for a stretching
		// entry of a vertical group, else the content's size (word-wrapped at the width). Along it: the
		// same, except that a stretching entry gets its share of the room left (see Push); the first
		// time, when the share is not known, the room left if capped by a Max option, else its content.
		internal static Rect DoGetRect(Vector2 size, GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			Group g = Top;
			float fw = style.fixedWidth, fh = style.fixedHeight;
			float minW = 0, maxW = float.MaxValue, minH = 0, maxH = float.MaxValue;
			int expandW = -1, expandH = -1;
			foreach (GUILayoutOption o in options)
			{
				switch (o.kind)
				{
					case GUILayoutOption.Kind.Width: fw = o.value; break;
					case GUILayoutOption.Kind.Height: fh = o.value; break;
					case GUILayoutOption.Kind.MinWidth: minW = o.value; break;
					case GUILayoutOption.Kind.MaxWidth: maxW = o.value; break;
					case GUILayoutOption.Kind.MinHeight: minH = o.value; break;
					case GUILayoutOption.Kind.MaxHeight: maxH = o.value; break;
					case GUILayoutOption.Kind.ExpandWidth: expandW = (int)o.value; break;
					case GUILayoutOption.Kind.ExpandHeight: expandH = (int)o.value; break;
				}
			}
			bool stretchW = fw <= 0 && (expandW == 1 || (expandW == -1 && style.stretchWidth));
			bool stretchH = fh <= 0 && (expandH == 1 || (expandH == -1 && style.stretchHeight));
			RectOffset m = style.margin;
			float along = g.cursor + (g.first ? 0 : Math.Max(g.lastMargin, g.vertical ? m.top : m.left));
			float w, h;
			if (g.vertical)
			{
				w = fw > 0 ? fw : Clamp(stretchW ? g.width : size.x, minW, maxW);
				h = fh > 0 ? fh : !stretchH ? Clamp(content != null && style.wordWrap ? style.CalcHeight(content, w) : size.y, minH, maxH)
					: Stretch(g, maxH < float.MaxValue || expandH == 1 ? Clamp(g.height - along, minH, maxH) : Clamp(size.y, minH, maxH), minH, maxH);
			}
			else
			{
				w = fw > 0 ? fw : !stretchW ? Clamp(size.x, minW, maxW)
					: Stretch(g, maxW < float.MaxValue || expandW == 1 ? Clamp(g.width - along, minW, maxW) : Clamp(size.x, minW, maxW), minW, maxW);
				h = fh > 0 ? fh : Clamp(expandH == 1 ? g.height : content != null && style.wordWrap ? style.CalcHeight(content, w) : size.y, minH, maxH);
			}
			Rect r;
			if (g.vertical) { r = new Rect(g.x, g.y + along, w, h); g.cursor = along + h; g.extent = Math.Max(g.extent, w); g.lastMargin = m.bottom; }
			else { r = new Rect(g.x + along, g.y, w, h); g.cursor = along + w; g.extent = Math.Max(g.extent, h); g.lastMargin = m.right; }
			g.first = false;
			lastRect = r;
			return r;
		}

		// A stretching entry's length along the group: its share when known, else the fallback.
		static float Stretch(Group g, float fallback, float min, float max)
		{
			float len = g.share >= 0 ? Clamp(g.share, min, max) : Math.Max(0, fallback);
			g.stretchUsed += len;
			g.caps.Add(max);
			return len;
		}

		internal static void Space(float pixels)
		{
			Group g = Top;
			g.cursor += pixels;
			g.lastMargin = 0;
			g.first = false;
		}

		internal static void FlexibleSpace()
		{
			Group g = Top;
			g.cursor += Stretch(g, 0, 0, float.MaxValue);
			g.lastMargin = 0;
			g.first = false;
		}

		internal static void BeginGroup(bool vertical, GUILayoutOption[] options)
		{
			Group p = Top;
			float along = p.cursor + (p.first ? 0 : p.lastMargin);
			Group g = new Group { vertical = vertical };
			if (p.vertical) { g.x = p.x; g.y = p.y + along; g.width = p.width; g.height = Math.Max(0, p.height - along); }
			else { g.x = p.x + along; g.y = p.y; g.width = Math.Max(0, p.width - along); g.height = p.height; }
			foreach (GUILayoutOption o in options)
			{
				if (o.kind == GUILayoutOption.Kind.Width) g.width = g.fixedWidth = o.value;
				else if (o.kind == GUILayoutOption.Kind.Height) g.height = g.fixedHeight = o.value;
				else if (o.kind == GUILayoutOption.Kind.MaxWidth) g.width = Math.Min(g.width, o.value);
				else if (o.kind == GUILayoutOption.Kind.MaxHeight) g.height = Math.Min(g.height, o.value);
			}
			Push(g);
		}

		// The group's rect is what its children took (or its fixed size); the parent moves past it.
		internal static void EndGroup()
		{
			Group g = Top;
			stack.RemoveAt(stack.Count - 1);
			Group p = Top;
			float w = g.fixedWidth >= 0 ? g.fixedWidth : g.vertical ? g.extent : g.cursor;
			float h = g.fixedHeight >= 0 ? g.fixedHeight : g.vertical ? g.cursor : g.extent;
			if (p.vertical) { p.cursor = g.y - p.y + h; p.extent = Math.Max(p.extent, w); }
			else { p.cursor = g.x - p.x + w; p.extent = Math.Max(p.extent, h); }
			p.first = false;
			p.lastMargin = 0;
			lastRect = new Rect(g.x, g.y, w, h);
		}

		// An area starts a fresh vertical group whose coordinates start at the area's corner.
		internal static void BeginArea(Rect rect)
		{
			Push(new Group { vertical = true, width = rect.width, height = rect.height, savedOrigin = GUIHost.origin });
			GUIHost.SetOrigin(GUIHost.origin + rect.position);
		}

		internal static void EndArea()
		{
			Group g = Top;
			stack.RemoveAt(stack.Count - 1);
			GUIHost.SetOrigin(g.savedOrigin);
		}

		internal static void BeginScrollView(Rect rect, Vector2 scroll)
		{
			Push(new Group { vertical = true, width = rect.width, height = rect.height, savedOrigin = GUIHost.origin, scrollRect = rect });
			GUIHost.SetOrigin(GUIHost.origin + rect.position - scroll);
		}

		internal static void EndScrollView()
		{
			Group g = Top;
			stack.RemoveAt(stack.Count - 1);
			GUIHost.SetOrigin(g.savedOrigin);
			lastRect = g.scrollRect;
		}
	}
}
