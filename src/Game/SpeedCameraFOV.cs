/*
 * Widens the camera FOV with forward speed. Lerp clamps its factor, so with fattore 600 a speed of
 * 300 gives 85, and 600 or more gives 100.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedCameraFOV : MonoBehaviour
{
	public CharacterController giocatore;
	public float fattore;
	
	public virtual void Update()
	{
		camera.fieldOfView = Mathf.Lerp(70, 100, giocatore.velocity.z / fattore);
		if (camera.fieldOfView > 129)
		{
			camera.fieldOfView = 129;
		}
	}
}
