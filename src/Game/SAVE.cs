/*
 * Defines no behaviour: Main is empty and no Unity callbacks are present.
 */
using System;
using UnityEngine;

[Serializable]
public class SAVE : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
