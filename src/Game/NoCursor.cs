/*
 * Hides the mouse cursor once, when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class NoCursor : MonoBehaviour
{
	public virtual void Start()
	{
		Screen.showCursor = false;
	}

	public virtual void Main()
	{
	}
}
