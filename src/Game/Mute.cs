/*
 * Toggles the stored Volume preference between 0 and 1 on the Mute button, except while time is
 * stopped.
 */
using UnityEngine;

public class Mute : MonoBehaviour
{
	// Update is called once per frame
	public void Update () 
	{
		if (Input.GetButtonDown ("Mute") && Time.timeScale != 0) 
		{
			// Any value other than exactly 1 becomes 1.
			if (PlayerPrefs.GetFloat ("Volume") == 1)
				PlayerPrefs.SetFloat ("Volume", 0);
			else 
				PlayerPrefs.SetFloat ("Volume", 1);
		}
	}
	public void Main()
	{
	}
}
