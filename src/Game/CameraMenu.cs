/*
 * Slides the menu camera up and down between fixed heights, one for each menu screen, following
 * the shared CurrentMenu.screen id. The target heights are public fields set in the constructor,
 * so they can be changed in the inspector. FixedUpdate changes only y and leaves x and z alone.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMenu : MonoBehaviour
{
	public float velocita;

	public float startmenu;

	public float mainmenu;

	public float levelmenu;

	public float controlsmenu;

	public float difficultymenu;

	public float credits;

	public CameraMenu()
	{
		// This is the share of the remaining distance covered in each physics step. For example,
		// moving from y 1 toward -45, one step reaches 1 + (-46 × 0.1) = -3.6.
		velocita = 0.1f;
		startmenu = 1f;
		mainmenu = -45f;
		levelmenu = 1f;
		controlsmenu = -45f;
		difficultymenu = 1f;
		credits = -45f;
	}

	/// <summary>
	/// Eases the camera 10% of the remaining distance per physics step toward the screen chosen by
	/// CurrentMenu.screen; other ids leave it still.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (CurrentMenu.screen == 1)
		{
			float newY = Mathf.Lerp(transform.position.y, startmenu, velocita);
			Vector3 position = transform.position;
			position.y = newY;
			transform.position = position;
		}
		if (CurrentMenu.screen == 2)
		{
			float newY = Mathf.Lerp(transform.position.y, mainmenu, velocita);
			Vector3 position = transform.position;
			position.y = newY;
			transform.position = position;
		}
		// Screen 3 uses the credits height and screen 4 uses the level menu height.
		if (CurrentMenu.screen == 3)
		{
			float newY = Mathf.Lerp(transform.position.y, credits, velocita);
			Vector3 position = transform.position;
			position.y = newY;
			transform.position = position;
		}
		if (CurrentMenu.screen == 4)
		{
			float newY = Mathf.Lerp(transform.position.y, levelmenu, velocita);
			Vector3 position = transform.position;
			position.y = newY;
			transform.position = position;
		}
		if (CurrentMenu.screen == 5)
		{
			float newY = Mathf.Lerp(transform.position.y, difficultymenu, velocita);
			Vector3 position = transform.position;
			position.y = newY;
			transform.position = position;
		}
	}

	public virtual void Main()
	{
	}
}
