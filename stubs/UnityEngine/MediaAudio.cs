// Stand-in for Unity's audio: AudioClip (a named empty placeholder) and AudioSource, which prints
// one line "audio: <clip name>" for each clip it starts audibly. Nothing is heard.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;   // seconds; a placeholder clip is empty (0)
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		[NonSerialized] bool pPlaying;
		[NonSerialized] float pStart;

		// Playing from Play() until Stop(), or until a clip that does not loop has run its length.
		public bool isPlaying
		{
			get { return pPlaying && clip != null && (loop || Time.time <= pStart + clip.length); }
		}

		public void Play()
		{
			if (clip == null) return;
			pPlaying = true;
			pStart = Time.time;
			mReport(clip);
		}

		public void PlayOneShot(AudioClip aClip) { PlayOneShot(aClip, 1f); }
		public void PlayOneShot(AudioClip aClip, float aVolumeScale)
		{
			if (aClip != null && aVolumeScale > 0f) mReport(aClip);
		}

		public void Stop() { pPlaying = false; }

		void mReport(AudioClip aClip)
		{
			if (!mute && volume > 0f) StandIn.Player.Print("audio: " + aClip.name);
		}
	}
}
