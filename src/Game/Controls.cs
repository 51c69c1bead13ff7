/*
 * Copies the inspector Normal flag into static NormalAtomic and survives scene loads.
 */
using UnityEngine;

public class Controls : MonoBehaviour {

	public static bool NormalAtomic = true;
	
	public bool Normal = true;
	
	public void Awake () {
	
		NormalAtomic = Normal;
		
		DontDestroyOnLoad (transform.gameObject);
	
	}
}
