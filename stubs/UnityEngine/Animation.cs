// Stand-in for UnityEngine's animation: Animation, AnimationState, AnimationClip, AnimationCurve, Keyframe,
// WrapMode. Animations keep their play state and time; nothing is moved. Curves evaluate between their keys.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		/// <summary>
		/// A settable length that defaults to one second here. In Unity, AnimationClip.length is
		/// read-only and comes from the clip's own curves.
		/// </summary>
		public float length = 1f;
		public WrapMode wrapMode;
		public AnimationClip() { }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float time, speed = 1f;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		List<AnimationState> states = new List<AnimationState>();
		float lastAdvance = -1f;

		AnimationState Find(string name)
		{
			if (clip != null && name == clip.name && states.Find(s => s.name == name) == null) AddClip(clip, name);
			return states.Find(s => s.name == name);
		}
		public AnimationState this[string name] { get { Advance(); return Find(name); } }
		public void AddClip(AnimationClip c, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = c, wrapMode = c != null ? c.wrapMode : WrapMode.Default });
		}
		public IEnumerator GetEnumerator() { Advance(); return states.ToArray().GetEnumerator(); }

		public bool Play(string animation)
		{
			Advance();
			AnimationState st = Find(animation);
			if (st == null) return false;
			foreach (AnimationState s in states) if (s != st) { s.enabled = false; s.time = 0; }
			st.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState st = Find(name); if (st != null) { st.enabled = false; st.time = 0; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		/// <summary>
		/// Does nothing here. Unity's Sample applies the enabled states, at their current time, to
		/// the animated objects.
		/// </summary>
		public void Sample() { }
		public bool isPlaying { get { Advance(); return states.Exists(s => s.enabled); } }

		// Moves the playing states' time on by the game time passed since last asked; a Once clip ends at its length.
		void Advance()
		{
			float now = Time.time, dt = lastAdvance < 0 ? 0 : now - lastAdvance;
			lastAdvance = now;
			if (dt <= 0) return;
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if ((w == WrapMode.Default || w == WrapMode.Once) && s.length > 0 && s.time >= s.length) { s.enabled = false; s.time = 0; }
			}
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] k = new Keyframe[0];
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys
		{
			get { return (Keyframe[])k.Clone(); }
			set { k = (Keyframe[])value.Clone(); Array.Sort(k, (a, b) => a.time.CompareTo(b.time)); }
		}
		// Straight lines between the keys; the end values hold outside them.
		public float Evaluate(float time)
		{
			// Key tangents are ignored here. Unity interpolates between keys as a Hermite curve
			// using inTangent and outTangent.
			if (k.Length == 0) return 0f;
			if (time <= k[0].time) return k[0].value;
			if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
			for (int i = 1; i < k.Length; i++)
			{
				if (time > k[i].time) continue;
				float span = k[i].time - k[i - 1].time;
				float t = span > 0 ? (time - k[i - 1].time) / span : 1f;
				return k[i - 1].value + (k[i].value - k[i - 1].value) * t;
			}
			return k[k.Length - 1].value;
		}
	}
}
