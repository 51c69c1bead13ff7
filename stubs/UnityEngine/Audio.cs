// Stand-in for UnityEngine's audio: AudioSource, AudioClip, AudioListener, AudioReverbFilter. They keep
// their state (what plays, volume, pitch...) and sound nothing.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public int samples, channels = 1, frequency = 44100;
		public bool isReadyToPlay { get { return true; } }
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, panLevel = 1f, minDistance = 1f, maxDistance = 500f;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause;
		public int priority = 128;
		bool playing, paused;
		float startedAt;
		// How many one-shots were asked for, and the last clip (nothing is heard).
		public int oneShots;
		public AudioClip lastOneShot;

		// Playing until stopped, or until the clip's length has passed (pitch-scaled) when not looping.
		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (!loop && clip != null && clip.length > 0 && (Time.realtimeSinceStartup - startedAt) * Math.Abs(pitch) >= clip.length) playing = false;
				return playing;
			}
		}
		public float time
		{
			get { return playing ? (Time.realtimeSinceStartup - startedAt) * Math.Abs(pitch) : 0f; }
			set { startedAt = Time.realtimeSinceStartup - value / Math.Max(Math.Abs(pitch), 1e-4f); }
		}
		internal override void WentLive() { if (playOnAwake && clip != null) Play(); }
		public void Play() { playing = true; paused = false; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (playing) paused = true; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots++; lastOneShot = clip; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioReverbFilter : Behaviour
	{
		public float dryLevel, room = -1000f, roomHF = -100f, roomLF, decayTime = 1.49f, decayHFRatio = 0.83f;
		public float reflectionsLevel = -2602f, reflectionsDelay, reverbLevel = 200f, reverbDelay = 0.011f;
		public float hfReference = 5000f, lFReference = 250f, roomRolloff, diffusion = 100f, density = 100f;
	}
}
