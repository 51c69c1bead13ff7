// Stand-in for UnityEngine's audio: AudioSource, AudioClip, AudioListener, AudioReverbFilter. They keep
// their state (what plays, volume, pitch...) and sound nothing.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		float startedAt;

		// Playing until stopped, or until the clip's length has passed (pitch-scaled) when not looping.
		public bool isPlaying
		{
			get
			{
				if (!playing) return false;
				if (!loop && clip != null && clip.length > 0 && (Time.realtimeSinceStartup - startedAt) * Math.Abs(pitch) >= clip.length) playing = false;
				return playing;
			}
		}
		internal override void WentLive() { if (playOnAwake && clip != null) Play(); }
		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioReverbFilter : Behaviour
	{
	}
}
