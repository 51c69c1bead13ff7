/*
 * Ends the level ten seconds after Start by running LS.endLevel as a coroutine; LS must be
 * assigned in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialPush : MonoBehaviour
{
	public LoadAndScore_mysql LS;

	public TutorialPush()
	{
	}

	public virtual void Start() => StartCoroutine_Auto(go());

	public virtual System.Collections.IEnumerator go()
	{
		yield return new WaitForSeconds(10);
		StartCoroutine_Auto(LS.endLevel());
	}

	public virtual void Main()
	{
	}
}
