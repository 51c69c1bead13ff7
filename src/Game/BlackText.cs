/*
 * Sets this object's renderer material colour to black every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BlackText : MonoBehaviour
{
	public virtual void Update()
	{
		renderer.material.color = Color.black;
	}

	public virtual void Main()
	{
	}
}
