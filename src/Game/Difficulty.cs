/*
 * Holds a static difficulty defaulting to 2; its object survives scene loads.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {

	public static int difficulty = 2;
	
	public void Awake () {
		DontDestroyOnLoad (transform.gameObject);
		
	}

}
