/*
 * Draws a red sphere of radius 30 at this object in the editor's scene view.
 */
using System;
using UnityEngine;

[Serializable]
public class gizmo : MonoBehaviour
{
	public gizmo()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 30);
	}

	public virtual void Main()
	{
	}
}
