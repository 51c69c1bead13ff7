/*
 * Fades a second music track by player1's forward speed. Below boost its pitch follows speed / 600
 * and the volume eases toward 1. Between boost and gold the pitch is 1 and the volume eases toward
 * 0, and at gold or above the volume eases back to 1. Each step covers 1% of the gap per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedMusicGold : MonoBehaviour
{
	public CharacterController player1;
	public int boost;
	public int gold;
	
	public SpeedMusicGold() : base()
	{
		boost = 400;
		gold = 600;
	}
	
	public virtual void Update()
	{
		if (player1.velocity.z < boost)
		{
			audio.pitch = player1.velocity.z / 600;
			audio.volume = Mathf.Lerp(audio.volume, 1, 0.01f);
		}
		if (player1.velocity.z >= boost)
		{
			audio.pitch = 1;
			if (player1.velocity.z >= gold)
			{
				audio.volume = Mathf.Lerp(audio.volume, 1, 0.01f);
			}
			if (player1.velocity.z < gold)
			{
				audio.volume = Mathf.Lerp(audio.volume, 0, 0.01f);
			}
		}
	}
}
