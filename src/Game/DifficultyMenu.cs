/*
 * Runs the difficulty menu (screen 5). The highlighted option cycles 1 to 4, one second each, and
 * releasing Action picks it. Options 1 to 3 set Difficulty.difficulty and load
 * SelectedLevel.Level. Option 4 loads the scene at build index 0. Update turns the current
 * selection into a target height, and FixedUpdate eases the nero marker toward that height while
 * Action is held.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DifficultyMenu : MonoBehaviour
{
	public Transform nero;

	public float position1;

	public float position2;

	public float position3;

	public float position4;

	public int durata;

	private float newposition;

	public int thismenu;

	[NonSerialized]
	public static int CurrentSelection;

	public bool switchingnow;

	public DifficultyMenu()
	{
		position1 = 10f;
		position2 = -10f;
		position3 = -10f;
		position4 = -10f;
		durata = 1;
		newposition = 10f;
		thismenu = 5;
	}

	public virtual void Start()
	{
		// While the value is 0, no option matches, so a release before the first cycle step picks
		// nothing.
		CurrentSelection = 0;
	}

	public virtual void FixedUpdate()
	{
		// The marker moves only while Action is held, covering 10% of the remaining distance each
		// physics step.
		if (thismenu == CurrentMenu.screen && Input.GetButton("Action"))
		{
			float newY = Mathf.Lerp(nero.position.y, newposition, 0.1f);
			Vector3 position = nero.position;
			position.y = newY;
			nero.position = position;
		}
	}

	public virtual void Update()
	{
		if (thismenu == CurrentMenu.screen)
		{
			// A new coroutine starts every frame on this screen. The release checks run each time,
			// but the switchingnow guard lets only one selection cycle run at once.
			StartCoroutine_Auto(switching());
			if (CurrentSelection == 1)
			{
				newposition = position1;
			}
			if (CurrentSelection == 2)
			{
				newposition = position2;
			}
			if (CurrentSelection == 3)
			{
				newposition = position3;
			}
			if (CurrentSelection == 4)
			{
				newposition = position4;
			}
		}
	}

	public virtual IEnumerator switching()
	{
		if (Input.GetButtonUp("Action") && CurrentSelection == 1)
		{
			Difficulty.difficulty = 1;
			Application.LoadLevel(SelectedLevel.Level);
		}
		if (Input.GetButtonUp("Action") && CurrentSelection == 2)
		{
			Difficulty.difficulty = 2;
			Application.LoadLevel(SelectedLevel.Level);
		}
		if (Input.GetButtonUp("Action") && CurrentSelection == 3)
		{
			Difficulty.difficulty = 3;
			Application.LoadLevel(SelectedLevel.Level);
		}
		if (Input.GetButtonUp("Action") && CurrentSelection == 4)
		{
			Application.LoadLevel(0);
		}
		if (!switchingnow)
		{
			switchingnow = true;
			// Each button coroutine sets the selection and then waits one second. The highlight
			// therefore steps 1, 2, 3, 4 and restarts from 1 after four seconds.
			yield return StartCoroutine("button1");
			yield return StartCoroutine("button2");
			yield return StartCoroutine("button3");
			yield return StartCoroutine("button4");
			switchingnow = false;
		}
	}

	public virtual IEnumerator button1()
	{
		CurrentSelection = 1;
		yield return new WaitForSeconds(1f);
	}

	public virtual IEnumerator button2()
	{
		CurrentSelection = 2;
		yield return new WaitForSeconds(1f);
	}

	public virtual IEnumerator button3()
	{
		CurrentSelection = 3;
		yield return new WaitForSeconds(1f);
	}

	public virtual IEnumerator button4()
	{
		CurrentSelection = 4;
		yield return new WaitForSeconds(1f);
	}

	public virtual void Main()
	{
	}
}
