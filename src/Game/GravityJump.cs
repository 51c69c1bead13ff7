/*
 * Each physics step switches CharacterMotor.gravity1 between 150 and 30000 and toggles the
 * particle emitter, based on grounded state and NewCon.action. The Controls preference flips the
 * meaning of action: with 0, holding it while airborne gives the heavy gravity; otherwise
 * releasing it does.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GravityJump : MonoBehaviour
{
	public ParticleEmitter effect;

	public CharacterController check;

	public NewCon NewCon;

	private CharacterMotor characterMotor;

	private int controlType;

	public GravityJump()
	{
	}

	public virtual void Start()
	{
		characterMotor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
		controlType = PlayerPrefs.GetInt("Controls");
	}

	public virtual void FixedUpdate()
	{
		// Being grounded resets to light gravity first, and both heavy cases below also require
		// being airborne.
		if (check.isGrounded)
		{
			characterMotor.gravity1 = 150;
			effect.emit = false;
		}

		if (controlType == 0)
		{
			if (!NewCon.action)
			{
				characterMotor.gravity1 = 150;
				effect.emit = false;
			}
			else
			{
				if (!check.isGrounded)
				{
					characterMotor.gravity1 = 30000;
					effect.emit = true;
				}
			}
		}
		else
		{
			if (NewCon.action)
			{
				characterMotor.gravity1 = 150;
				effect.emit = false;
			}
			else
			{
				if (!check.isGrounded)
				{
					characterMotor.gravity1 = 30000;
					effect.emit = true;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
