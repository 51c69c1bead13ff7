/*
 * Tutorial marker that tints the object named TUTORIAL red (hold) or blue (release) when a
 * collider enters, and draws a box of the matching colour in the editor.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialHoldRelease : MonoBehaviour
{
	public bool hold;
	private GameObject circle;
	private GameObject testo;

	public TutorialHoldRelease() => hold = true;

	public virtual void Start()
	{
		circle = GameObject.Find("TUTORIAL");
		testo = GameObject.Find("txtHOLD/RELEASE");
	}

	public virtual void OnDrawGizmos()
	{
		if (hold) Gizmos.color = Color.red;
		if (!hold) Gizmos.color = Color.blue;
		// Box depth follows the object's z scale, so the gizmo tracks a stretched trigger.
		Gizmos.DrawCube(transform.position, new Vector3(10, 60, 10 * transform.localScale.z));
	}

	public virtual void OnTriggerEnter()
	{
		if (hold) circle.renderer.material.SetColor("_Emission", Color.red);
		if (!hold) circle.renderer.material.SetColor("_Emission", Color.blue);
	}

	public virtual void Main()
	{
	}
}
