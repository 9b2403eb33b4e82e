// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip, AudioListener (state only, no sound).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public AudioClip() { }
		public float length { get; set; }
		public int frequency { get; set; } = 44100;
	}

	public sealed class AudioSource : Behaviour, IEngineTick
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		bool paused;
		float delay;
		float oneShotLeft;

		public float time { get; set; }
		public bool isPlaying { get { return (playing && !paused) || oneShotLeft > 0f; } }

		public void Play() { Play(0UL); }
		public void Play(ulong delaySamples)
		{
			if (clip == null) return;
			playing = true;
			paused = false;
			time = 0f;
			delay = clip.frequency > 0 ? (float)delaySamples / clip.frequency : 0f;
		}
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) oneShotLeft = Mathf.Max(oneShotLeft, clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
		}
		public void Stop() { playing = false; paused = false; time = 0f; oneShotLeft = 0f; }

		internal override void OnEngineEnable()
		{
			if (playOnAwake && clip != null) Play();
		}
		internal override void OnEngineDisable()
		{
			playing = false;
			oneShotLeft = 0f;
		}

		void IEngineTick.EngineTick(float dt)
		{
			if (oneShotLeft > 0f) oneShotLeft -= dt;
			if (!playing || paused || clip == null) return;
			if (delay > 0f) { delay -= dt; return; }
			time += dt * Mathf.Abs(pitch);
			if (time >= clip.length)
			{
				if (loop && clip.length > 0f) time = Mathf.Repeat(time, clip.length);
				else Stop();
			}
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}
}
