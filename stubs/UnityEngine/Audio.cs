// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip (state only, no sound).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public AudioClip() { }
		public float length { get; set; }
	}

	public sealed class AudioSource : Behaviour, IEngineTick
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;

		public float time { get; set; }
		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			time = 0f;
		}
		public void Stop() { playing = false; time = 0f; }

		internal override void OnEngineEnable()
		{
			if (playOnAwake && clip != null) Play();
		}
		internal override void OnEngineDisable()
		{
			playing = false;
		}

		void IEngineTick.EngineTick(float dt)
		{
			if (!playing || clip == null) return;
			// Pitch counts by its magnitude here, so a negative pitch still runs forward, while
			// Unity plays such a clip backwards.
			time += dt * Mathf.Abs(pitch);
			if (time >= clip.length)
			{
				if (loop && clip.length > 0f) time = Mathf.Repeat(time, clip.length);
				else Stop();
			}
		}
	}
}
