/*
 * Keeps this object 417 units ahead of Player1 along z, leaving x and y alone, and stops following
 * once the player reaches z 34000.
 */
using System;
using UnityEngine;

[Serializable]
public class makeblind : MonoBehaviour
{
	public Transform Player1;

	public makeblind()
	{
	}

	public virtual void Update()
	{
		if (!(Player1.position.z >= 34000)) {
			Vector3 position = transform.position;
			position.z = Player1.position.z + 417;
			transform.position = position;
		}
	}

	public virtual void Main()
	{
	}
}
