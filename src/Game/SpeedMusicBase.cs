/*
 * Sets the music pitch from player1's forward speed. Below boost the pitch is speed / 600 (200
 * gives 0.33) at volume 0.5; between boost and gold it is 0.8; at gold or above it is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedMusicBase : MonoBehaviour
{
	public CharacterController player1;
	public int boost;
	public int gold;
	
	public SpeedMusicBase() : base()
	{
		boost = 400;
		gold = 600;
	}
	
	public virtual void Update()
	{
		if (player1.velocity.z < boost)
		{
			audio.pitch = player1.velocity.z / 600;
			audio.volume = 0.5f;
		}
		if (player1.velocity.z >= boost)
		{
			if (player1.velocity.z >= gold)
			{
				audio.pitch = 1;
			}
			if (player1.velocity.z < gold)
			{
				audio.pitch = 0.8f;
			}
		}
	}
}
