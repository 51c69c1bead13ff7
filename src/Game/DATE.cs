using System;
using UnityEngine;

[Serializable]
public class DATE : MonoBehaviour
{

	public virtual void Start()
	{
		// hh is a 12-hour clock with no AM/PM marker, so 14:05 logs as 02:05.
		string time = DateTime.Now.ToString("hh:mm:ss");
		string date = DateTime.Now.ToString("MM/dd/yyyy");

		Debug.Log(time + " - " + date);// Press play and click on the console to see the output.
		// (This is a .net string format, you can read more about them here http://blogs.msdn.com/csharpfaq/archive/2004/03/09/how-do-i-use-string-format.aspx)
	}

	public virtual void Main()
	{
	}
}
