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
		public Array(int capacity) { for (int i = 0; i < capacity; i++) InnerList.Add(null); }
		public Array(IEnumerable items) { foreach (object o in items) InnerList.Add(o); }
		public Array(params object[] items) { foreach (object o in items) InnerList.Add(o); }

		public object this[int index] { get { return InnerList[index]; } set { InnerList[index] = value; } }
		public int length
		{
			get { return InnerList.Count; }
			set { while (InnerList.Count > value) InnerList.RemoveAt(InnerList.Count - 1); while (InnerList.Count < value) InnerList.Add(null); }
		}
		public int Push(object value) { InnerList.Add(value); return InnerList.Count; }
		public int Add(object value) { return Push(value); }
		public object Pop() { object o = InnerList[InnerList.Count - 1]; InnerList.RemoveAt(InnerList.Count - 1); return o; }
		public object Shift() { object o = InnerList[0]; InnerList.RemoveAt(0); return o; }
		public int Unshift(params object[] values) { InnerList.InsertRange(0, values); return InnerList.Count; }
		public void Remove(object value) { InnerList.Remove(value); }
		public void Sort() { InnerList.Sort(); }
		public void Reverse() { InnerList.Reverse(); }
		public string Join(string separator)
		{
			string[] parts = new string[InnerList.Count];
			for (int i = 0; i < parts.Length; i++) parts[i] = InnerList[i] == null ? "" : InnerList[i].ToString();
			return string.Join(separator, parts);
		}
		public System.Array ToBuiltin(Type type)
		{
			System.Array a = System.Array.CreateInstance(type, InnerList.Count);
			InnerList.CopyTo(a);
			return a;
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
		public static int parseInt(float value) { return (int)value; }
		public static int parseInt(double value) { return (int)value; }
		public static int parseInt(int value) { return value; }
		public static float parseFloat(string value)
		{
			float r;
			return float.TryParse((value ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out r) ? r : 0f;
		}
		public static float parseFloat(float value) { return value; }
		public static float parseFloat(double value) { return (float)value; }
		public static float parseFloat(int value) { return value; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// `+` at run time: text joins when either side is text, numbers add.
		public static object op_Addition(object lhs, object rhs)
		{
			if (lhs is string || rhs is string) return Convert.ToString(lhs, CultureInfo.InvariantCulture) + Convert.ToString(rhs, CultureInfo.InvariantCulture);
			if (IsInteger(lhs) && IsInteger(rhs))
			{
				long sum = Convert.ToInt64(lhs) + Convert.ToInt64(rhs);
				return sum >= int.MinValue && sum <= int.MaxValue ? (object)(int)sum : sum;
			}
			return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) + Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
		}
		public static string op_Addition(string lhs, object rhs) { return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture); }
		public static string op_Addition(object lhs, string rhs) { return Convert.ToString(lhs, CultureInfo.InvariantCulture) + rhs; }
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

		static bool IsInteger(object o) { return o is int || o is long || o is short || o is byte || o is sbyte || o is ushort || o is uint; }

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
		public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }
		public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value, CultureInfo.InvariantCulture); }
	}
}
