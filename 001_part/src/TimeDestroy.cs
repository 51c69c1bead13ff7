using System;
using UnityEngine;

[Serializable]
public class TimeDestroy : MonoBehaviour
{
	public virtual void Start()
	{
		camera.enabled = true;
	}
	
	/// <summary>
	/// Main is not a Unity message, so it only runs if something calls it directly.
	/// </summary>
	public virtual void Main()
	{
		UnityEngine.Object.Destroy(gameObject, 8);
	}
}
