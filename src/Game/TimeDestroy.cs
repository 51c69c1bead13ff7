using System;
using UnityEngine;

[Serializable]
public class TimeDestroy : MonoBehaviour
{
	public virtual void Start()
	{
		camera.enabled = true;
		Main();
	}
	
	/// <summary>
	/// Main is not a Unity message, so Start calls it.
	/// </summary>
	public virtual void Main()
	{
		UnityEngine.Object.Destroy(gameObject, 8);
	}
}
