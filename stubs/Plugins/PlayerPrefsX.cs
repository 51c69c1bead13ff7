// Stand-in for the PlayerPrefsX plug-in: int and bool arrays kept in PlayerPrefs (as comma-separated strings).
using System.Globalization;
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		string[] parts = new string[intArray.Length];
		for (int i = 0; i < intArray.Length; i++)
			parts[i] = intArray[i].ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	public static int[] GetIntArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		if (stored == string.Empty)
			return new int[0];
		string[] parts = stored.Split(',');
		int[] intArray = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			intArray[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
		return intArray;
	}

	public static void SetBoolArray(string key, bool[] boolArray)
	{
		int[] intArray = new int[boolArray.Length];
		for (int i = 0; i < boolArray.Length; i++)
			intArray[i] = boolArray[i] ? 1 : 0;
		SetIntArray(key, intArray);
	}

	public static bool[] GetBoolArray(string key)
	{
		int[] intArray = GetIntArray(key);
		bool[] boolArray = new bool[intArray.Length];
		for (int i = 0; i < intArray.Length; i++)
			boolArray[i] = intArray[i] != 0;
		return boolArray;
	}
}
