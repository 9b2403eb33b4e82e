// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip, AudioListener (state only, no sound).
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }
	public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

	public sealed class AudioClip : Object
	{
		public AudioClip() { }
		public float length { get; set; }
		public int samples { get { return (int)(length * frequency); } }
		public int channels { get; set; } = 2;
		public int frequency { get; set; } = 44100;
		public bool isReadyToPlay { get { return true; } }
		public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
		public bool GetData(float[] data, int offsetSamples) { return true; }
		public bool SetData(float[] data, int offsetSamples) { return true; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.channels = channels;
			c.frequency = frequency;
			c.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return c;
		}
	}

	public sealed class AudioSource : Behaviour, IEngineTick
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		public bool ignoreListenerPause;
		public bool bypassEffects;
		public bool bypassListenerEffects;
		public bool bypassReverbZones;
		public int priority = 128;
		public float panLevel = 1f;
		public float pan;
		public float spatialBlend;
		public float spread;
		public float dopplerLevel = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		bool playing;
		bool paused;
		float delay;
		float oneShotLeft;

		public float time { get; set; }
		public int timeSamples { get { return clip == null ? 0 : (int)(time * clip.frequency); } set { time = clip == null || clip.frequency == 0 ? 0f : (float)value / clip.frequency; } }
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
		public void PlayDelayed(float delaySeconds) { Play(); delay = delaySeconds; }
		public void PlayScheduled(double time) { Play(); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) oneShotLeft = Mathf.Max(oneShotLeft, clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
		}
		public void Stop() { playing = false; paused = false; time = 0f; oneShotLeft = 0f; }
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.volume = volume;
			s.Play();
			Object.Destroy(go, clip.length);
		}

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
		public static float volume = 1f;
		public static bool pause;
		public static void GetOutputData(float[] samples, int channel) { }
		public static void GetSpectrumData(float[] samples, int channel, int window) { }
	}

	public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }
}
