/*
 * Drives the sonic-boom and gold effects for one or more players based on their forward speed.
 * Start fixes the player list and sizes the per-player arrays, so it must run before Update and
 * FixedUpdate. Near a speed of 600, Update plays the boom and starts a warp coroutine. Above 600
 * it counts gold, halves listener volume, enables reverb, mutes the wind and pulses the Cannon
 * blur, then restores the audio once no player is above 600. FixedUpdate eases each player's
 * FotonicaEffect warp in and out according to the state the coroutine sets.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SonicBoom : MonoBehaviour
{
	public CharacterController player1;
	public CharacterController[] players;
	public const int boomSpeed = 600;
	public float blur;
	public float soglia;
	private bool blurring;
	private bool boomPlayed;
	public bool noGlow;
	/// <summary>
	/// This is static, and the end-game HUD reads it; Start resets it to 0.
	/// </summary>
	public static int gold;
	public static bool endgame;
	public AudioSource boomSound;
	public AudioReverbFilter reverb1;
	public AudioSource vento;
	private int playerNum;
	private bool[] isGold;
	private bool isSomeoneGold;
	private FotonicaEffect[] effects;
	/// <summary>
	/// Each player's warp state: 0 is idle, 1 is ramping in, and 2 is ramping out.
	/// </summary>
	private int[] doWarp;
	
	public SonicBoom() : base()
	{
		blur = 0.12f;
		soglia = 0.1f;
		noGlow = true;
		playerNum = 1;
	}
	
	public virtual void Start()
	{
		gold = 0;
		// True when the "Multiplayer" pref is 0; then only player1 is tracked.
		bool singleplayer = PlayerPrefs.GetInt("Multiplayer", 0) == 0;
		// In single player, or when no players are assigned, the list is replaced by player1
		// alone.
		if (singleplayer || RuntimeServices.EqualityOperator(players, null) || players.Length == 0)
		{
			players = new CharacterController[1];
			players[0] = player1;
			playerNum = 1;
		}
		else
		{
			playerNum = players.Length;
		}
		doWarp = new int[playerNum];
		effects = new FotonicaEffect[playerNum];
		for (int i = 0; i < playerNum; i++)
		{
			effects[i] = players[i].gameObject.GetComponentInChildren(typeof(FotonicaEffect)) as FotonicaEffect;
		}
		isGold = new bool[playerNum];
		endgame = false;
	}
	
	/// <summary>
	/// Holds the warp in state 1 for 0.5 s of scaled time, then hands it to the fade-out in
	/// FixedUpdate.
	/// </summary>
	public virtual IEnumerator startWarp(int index)
	{
		doWarp[index] = 1;
		yield return new WaitForSeconds(0.5f);
		doWarp[index] = 2;
	}

	public virtual void Update()
	{
		int i;
		for (i = 0; i < playerNum; i++)
		{
			// The boom fires above 595 and gold counts above 600; at exactly 595, boomPlayed is
			// neither set nor cleared. boomPlayed is a single flag shared by all players.
			if (players[i].velocity.z > boomSpeed - 5)
			{
				if (!boomPlayed)
				{
					Music_Script.Play(boomSound);
					boomPlayed = true;
					StartCoroutine(startWarp(i));
				}
			}
			if (players[i].velocity.z < boomSpeed - 5)
			{
				if (boomPlayed)
				{
					boomPlayed = false;
				}
			}
			if (players[i].velocity.z > boomSpeed)
			{
				if (!PauseTime.paused && !endgame)
				{
					// Gold is counted once per rendered frame, so it grows with frame rate;
					// counting stops while paused or after endgame is set.
					gold++;
				}
				AudioListener.volume = PlayerPrefs.GetFloat("Volume") * 0.5f;
				reverb1.enabled = true;
				vento.volume = 0;
				if (!blurring)
				{
					// Blur pulse starting from 0: the half-step lerp toward 0.12 gives 0.06, then
					// 0.09, then 0.105. That passes soglia 0.1, which latches blurring and in the
					// same frame decays the effect to 0.0945. From then on it shrinks by 10% each
					// frame.
					Cannon.effect = Mathf.Lerp(Cannon.effect, blur, 0.5f);
				}
				if (Cannon.effect > soglia)
				{
					blurring = true;
				}
				if (blurring)
				{
					Cannon.effect = Mathf.Lerp(Cannon.effect, 0, 0.1f);
				}
				isSomeoneGold = true;
				isGold[i] = true;
			}
			else
			{
				isGold[i] = false;
			}
		}
		int countIsGold = 0;
		for (i = 0; i < playerNum; i++)
		{
			if (isGold[i])
			{
				countIsGold++;
			}
		}
		// isSomeoneGold makes this restore run once each time speed drops below gold, rather than
		// every frame.
		if (isSomeoneGold && countIsGold == 0)
		{
			AudioListener.volume = PlayerPrefs.GetFloat("Volume");
			if (!(Cannon.effect <= soglia))
			{
				Cannon.effect = Mathf.Lerp(Cannon.effect, 0, 0.1f);
			}
			blurring = false;
			reverb1.enabled = false;
			// Wind volume is scaled by the SfxVolume pref, which defaults to 1.
			vento.volume = 0.5813954f * PlayerPrefs.GetFloat("SfxVolume", 1f);
			isSomeoneGold = false;
		}
	}
	
	public virtual void FixedUpdate()
	{
		for (int i = 0; i < playerNum; i++)
		{
			// Players with no FotonicaEffect among their children are skipped.
			if (effects[i] != null)
			{
				if (doWarp[i] == 1)
				{
					effects[i].warpIntensity = Mathf.Lerp(effects[i].warpIntensity, 1f, 0.2f);
				}
				else if (doWarp[i] == 2)
				{
					effects[i].warpIntensity = Mathf.Lerp(effects[i].warpIntensity, 0, 0.1f);
					// Starting from 1, a 0.1 lerp per step leaves 0.9^n, which falls below 0.001
					// after 66 fixed steps; the player then returns to idle.
					if (effects[i].warpIntensity < 0.001f)
					{
						doWarp[i] = 0;
					}
				}
			}
		}
	}
}
