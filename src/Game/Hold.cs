/*
 * Drives a press-and-hold control on the start screen (screen 1) that moves this object up and
 * down. Holding Action eases the object toward position2, and held is set once it drops below
 * position3. After release, an object with held unset eases toward position4. An object with held
 * set eases toward position1 and moves the menu on to screen 2. On every other screen the object
 * eases back to position1.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Hold : MonoBehaviour
{
	public float position1;

	public float position2;

	public float position3;

	public float position4;

	public float velocita;

	public bool held;

	public Hold()
	{
		position1 = 10f;
		position2 = 10f;
		position3 = 10f;
		position4 = 10f;
		velocita = 0.1f;
	}

	public virtual void FixedUpdate()
	{
		if (CurrentMenu.screen == 1)
		{
			if (Input.GetButton("Action"))
			{
				float newY = Mathf.Lerp(transform.position.y, position2, velocita);
				Vector3 position = transform.position;
				position.y = newY;
				transform.position = position;
				if (!(transform.position.y >= this.position3))
				{
					held = true;
				}
			}
			// While Action is down, skip the release handling below.
			if (Input.GetButton("Action"))
			{
				return;
			}
			if (!held)
			{
				float releasedY = Mathf.Lerp(transform.position.y, position4, velocita);
				Vector3 releasedPosition = transform.position;
				releasedPosition.y = releasedY;
				transform.position = releasedPosition;
			}
			if (!held)
			{
				return;
			}
			float heldY = Mathf.Lerp(transform.position.y, position1, velocita);
			Vector3 heldPosition = transform.position;
			heldPosition.y = heldY;
			transform.position = heldPosition;
			// A new coroutine starts on every physics step after the release, and each one sets
			// screen 2 one second later.
			StartCoroutine_Auto(nextmenu());
		}
		else
		{
			float restY = Mathf.Lerp(transform.position.y, position1, velocita);
			Vector3 restPosition = transform.position;
			restPosition.y = restY;
			transform.position = restPosition;
		}
	}

	public virtual IEnumerator nextmenu()
	{
		yield return new WaitForSeconds(1f);
		CurrentMenu.screen = 2;
	}

	public virtual void Main()
	{
	}
}
