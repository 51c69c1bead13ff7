/*
 * Pushes its rigidbody upward with a constant force of 5 every frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ForceUp : MonoBehaviour
{
	public virtual void Update()
	{
		rigidbody.AddForce(Vector3.up * 5);
	}

	public virtual void Main()
	{
	}
}
