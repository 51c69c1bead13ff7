/*
 * A component whose Update and Main are empty, so it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Menu : MonoBehaviour
{
	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
