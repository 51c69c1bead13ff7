/*
 * Single-player form of the sonic-boom effects: it watches only player1 and plays the boom sound
 * directly. Above boomSpeed it tints the glow of the camera object named by nomecamera orange, and
 * below boomSpeed it sets the tint to black. Its below-speed branch restores the audio and wind
 * every frame. Gold is counted per physics step in FixedUpdate rather than per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class SonicBoom_legacy : MonoBehaviour
{
	public CharacterController player1;
	public int boomSpeed;
	public float blur;
	public float soglia;
	private bool blurring;
	private bool boomPlayed;
	public bool noGlow;
	public static int gold;
	public AudioSource boomSound;
	public AudioReverbFilter reverb1;
	public AudioSource vento;
	public GlowEffect glow;
	public string nomecamera;
	public static int speed1;
	
	public SonicBoom_legacy() : base()
	{
		boomSpeed = 600;
		blur = 0.12f;
		soglia = 0.1f;
		noGlow = true;
		nomecamera = "CAMERACOLORI1";
	}
	
	public virtual void Start()
	{
		// speed1 exposes boomSpeed as a static. A GameObject named nomecamera that carries a
		// GlowEffect must exist when Start runs.
		speed1 = boomSpeed;
		gold = 0;
		glow = GameObject.Find(nomecamera).GetComponent(typeof(GlowEffect)) as GlowEffect;
	}
	
	public virtual void Update()
	{
		if (player1.velocity.z > boomSpeed - 5)
		{
			if (!boomPlayed)
			{
				boomSound.Play();
				boomPlayed = true;
			}
		}
		if (player1.velocity.z < boomSpeed - 5)
		{
			if (boomPlayed)
			{
				boomPlayed = false;
			}
		}
		if (player1.velocity.z > boomSpeed)
		{
			AudioListener.volume = PlayerPrefs.GetFloat("Volume") * 0.5f;
			reverb1.enabled = true;
			vento.volume = 0;
			// noGlow ensures the tint is written once per crossing of boomSpeed, not every frame.
			if (noGlow)
			{
				glow.glowTint.r = 1;
				glow.glowTint.g = 0.7f;
				glow.glowTint.b = 0;
				noGlow = false;
			}
			if (!blurring)
			{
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
		}
		else
		{
			AudioListener.volume = PlayerPrefs.GetFloat("Volume");
			if (!noGlow)
			{
				glow.glowTint = Color.black;
				noGlow = true;
			}
			if (!(Cannon.effect <= soglia))
			{
				Cannon.effect = Mathf.Lerp(Cannon.effect, 0, 0.1f);
			}
			blurring = false;
			reverb1.enabled = false;
			vento.volume = 0.5813954f;
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (player1.velocity.z > boomSpeed)
		{
			gold++;
		}
	}
}
