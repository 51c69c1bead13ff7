// Stand-in for Unity's script runtimes as the game's decompiled scripts call them: UnityScript.Lang.Array
// (the JavaScript array), UnityScript.Lang.UnityBuiltins (parseInt, parseFloat) and
// Boo.Lang.Runtime.RuntimeServices (dynamic +, ==, unboxing).
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }
		public Array(IEnumerable items) { foreach (object o in items) InnerList.Add(o); }

		public object this[int index] { get { return InnerList[index]; } set { InnerList[index] = value; } }
		public int length
		{
			get { return InnerList.Count; }
			set { while (InnerList.Count > value) InnerList.RemoveAt(InnerList.Count - 1); while (InnerList.Count < value) InnerList.Add(null); }
		}
		public int Push(object value) { InnerList.Add(value); return InnerList.Count; }
		public int Add(object value) { return Push(value); }
		public void Remove(object value) { InnerList.Remove(value); }
		public void Sort() { InnerList.Sort(); }
		public string Join(string separator)
		{
			string[] parts = new string[InnerList.Count];
			for (int i = 0; i < parts.Length; i++) parts[i] = InnerList[i] == null ? "" : InnerList[i].ToString();
			return string.Join(separator, parts);
		}
		public override string ToString() { return Join(","); }
	}

	public static class UnityBuiltins
	{
		// JavaScript-like: the leading number of the text, 0 when there is none.
		public static int parseInt(string value)
		{
			string s = (value ?? "").Trim();
			int end = 0;
			if (end < s.Length && (s[end] == '-' || s[end] == '+')) end++;
			while (end < s.Length && char.IsDigit(s[end])) end++;
			int r;
			return int.TryParse(s.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? r : 0;
		}
		public static float parseFloat(int value) { return value; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// `+` at run time with text on the left: the two join as text.
		public static string op_Addition(string lhs, object rhs) { return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture); }
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

		// `==` at run time: numbers by value, everything else by Equals (UnityEngine objects by their own ==).
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object) && (lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object);
			if (lhs == null || rhs == null) return lhs == null && rhs == null;
			if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			return lhs.Equals(rhs);
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }
	}
}
