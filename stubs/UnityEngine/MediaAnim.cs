// Stand-in for Unity's animation side: Animator and Animation (they record what was played) and
// ParticleSystem (no particles; its play state follows Time.time).
using System;

namespace UnityEngine
{
	public struct AnimatorStateInfo { }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		[field: NonSerialized] public string StandInState { get; private set; }   // the last state Play was given

		public void Play(string aStateName) { StandInState = aStateName; }
		public void Play(string aStateName, int aLayer) { StandInState = aStateName; }

		// Stable across runs: CRC-32 of the name.
		public static int StringToHash(string aName)
		{
			byte[] lBytes = System.Text.Encoding.UTF8.GetBytes(aName);
			return (int)(Texture2D.Crc32(lBytes, 0, lBytes.Length, 0xFFFFFFFFu) ^ 0xFFFFFFFFu);
		}
	}

	public class Animation : Behaviour
	{
		[field: NonSerialized] public string StandInClip { get; private set; }    // the last clip Play was given ("" for the default)
		[field: NonSerialized] public bool isPlaying { get; private set; }

		public bool Play() { return Play(""); }
		public bool Play(string aName) { StandInClip = aName; isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public float startLifetime = 5f;
		public float startDelay;
		public bool loop = true;
		public bool enableEmission = true;
		public float emissionRate = 10f;
		[NonSerialized] bool pPlayed;
		[NonSerialized] float pStart;
		[NonSerialized] float pStop = float.PositiveInfinity;   // Stop() time: no more emission after it
		[NonSerialized] bool pCleared;

		float mEmitEnd()
		{
			float lEnd = loop ? float.PositiveInfinity : pStart + startDelay + duration;
			return Math.Min(lEnd, pStop);
		}

		public void Play() { pPlayed = true; pStart = Time.time; pStop = float.PositiveInfinity; pCleared = false; }
		public void Stop() { if (pPlayed) pStop = Math.Min(pStop, Time.time); }
		public void Clear() { pCleared = true; }

		// Emitting: from Play() until Stop() or, unless looping, the end of its duration.
		public bool isPlaying { get { return pPlayed && Time.time < mEmitEnd(); } }

		// Alive while emitting or while the last particles still live (start lifetime).
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool aWithChildren)
		{
			if (!pPlayed) return false;
			if (pCleared) return isPlaying;
			return Time.time < mEmitEnd() + startLifetime;
		}
	}
}
