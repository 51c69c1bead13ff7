/*
 * Copies this scene's starting screen, SelectCurrent, into the static screen id that the other
 * menu scripts read.
 */
using System;
using UnityEngine;

[Serializable]
public class CurrentMenu : MonoBehaviour
{
	public int SelectCurrent;

	[NonSerialized]
	public static int screen = 1;

	public CurrentMenu()
	{
		SelectCurrent = 1;
	}

	public virtual void Start()
	{
		screen = SelectCurrent;
	}

	public virtual void Main()
	{
	}
}
