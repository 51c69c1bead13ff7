/*
 * Keeps its GameObject alive across scene loads; the static score and partitone values are shared
 * by all instances.
 */
using System;
using UnityEngine;

[Serializable]
public class TotalScore : MonoBehaviour
{
	public static int score;
	public static int partitone;
	
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
	}
}
