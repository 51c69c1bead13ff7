/*
 * On Awake, sets x scale to y scale divided by the main camera aspect; y 1 at aspect 1.6 gives x
 * 0.625.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GUIratio : MonoBehaviour
{
	public virtual void Awake()
	{
		RefreshAspect();
	}

	public virtual void RefreshAspect()
	{
		var inverseAspect = 1 / Camera.main.aspect;
		var scaleX = transform.localScale.y * inverseAspect;
		var scale = transform.localScale;
		scale.x = scaleX;
		transform.localScale = scale;
	}

	public virtual void Main()
	{
	}
}
