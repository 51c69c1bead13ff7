/*
 * On the credits screen (screen 3), releasing the Action button loads the MAIN_MENU scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Credits : MonoBehaviour
{
	public virtual void Update()
	{
		if (CurrentMenu.screen == 3 && Input.GetButtonUp("Action"))
		{
			Application.LoadLevel("MAIN_MENU");
		}
	}

	public virtual void Main()
	{
	}
}
