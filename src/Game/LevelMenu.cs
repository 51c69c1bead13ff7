/*
 * Runs the level-choice screen (id 4): while it is active, a highlight cycles through three
 * entries, one second each, and the nero transform eases toward the highlighted entry's height
 * while Action is held. Releasing Action picks the entry. Update starts the switching coroutine
 * every frame, and switchingnow lets only one cycle run at a time. The chosen entry reaches other
 * scripts through the static CurrentSelection, SelectedLevel.Level and CurrentMenu.screen.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelMenu : MonoBehaviour
{
	public Transform nero;

	public float position1;

	public float position2;

	public float position3;

	public int durata;

	private float newposition;

	public int thismenu;

	/// <summary>
	/// Static, so all instances share it; 0 means no entry is highlighted yet.
	/// </summary>
	[NonSerialized]
	public static int CurrentSelection;

	public bool switchingnow;

	public LevelMenu()
	{
		position1 = 10f;
		position2 = -10f;
		position3 = -10f;
		durata = 1;
		// Matches position1, so nero heads toward entry 1's height before any selection exists.
		newposition = 10f;
		thismenu = 4;
	}

	public virtual void Start()
	{
		CurrentSelection = 0;
	}

	public virtual void FixedUpdate()
	{
		if (thismenu == CurrentMenu.screen && Input.GetButton("Action"))
		{
			// Moves 10% of the remaining gap per physics step; for example, from 0 toward -10 it
			// goes to -1.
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
			StartCoroutine_Auto(switching());
			// A value of 0 leaves newposition unchanged.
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
		}
	}

	public virtual IEnumerator switching()
	{
		// Entries 1 and 2 store the level and open the difficulty screen; 3 loads scene 0.
		if (Input.GetButtonUp("Action") && CurrentSelection == 1)
		{
			SelectedLevel.Level = 1;
			CurrentMenu.screen = 5;
			// Reset so the difficulty screen does not act on a stale choice.
			CurrentSelection = 0;
		}
		if (Input.GetButtonUp("Action") && CurrentSelection == 2)
		{
			SelectedLevel.Level = 2;
			CurrentMenu.screen = 5;
			CurrentSelection = 0;
		}
		if (Input.GetButtonUp("Action") && CurrentSelection == 3)
		{
			Application.LoadLevel(0);
		}
		if (!switchingnow)
		{
			switchingnow = true;
			// Cycles selection 1 to 3, one second each, guarded by switchingnow.
			yield return StartCoroutine("button1");
			yield return StartCoroutine("button2");
			yield return StartCoroutine("button3");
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

	public virtual void Main()
	{
	}
}
