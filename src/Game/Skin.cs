/*
 * Chooses which layers the attached camera renders from the Skin pref. A value of 1 clears mask
 * bit 16777216 and sets 262144; any other value does the reverse, and bit 1 is set in both cases.
 */
using System;
using UnityEngine;

[Serializable]
public class Skin : MonoBehaviour
{
	
	public virtual void Start()
	{
		if (PlayerPrefs.GetInt("Skin") == 1)
		{
			camera.cullingMask = camera.cullingMask & ~16777216;
			camera.cullingMask = camera.cullingMask | 1;
			camera.cullingMask = camera.cullingMask | 262144;
		}
		else
		{
			camera.cullingMask = camera.cullingMask | 16777216;
			camera.cullingMask = camera.cullingMask | 1;
			camera.cullingMask = camera.cullingMask & ~262144;
		}
	}
}
