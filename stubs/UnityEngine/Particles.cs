// Stand-in for the Unity engine (UnityEngine): ParticleSystem (play state only, no particles drawn).
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component, IEngineTick
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startLifetime = 5f;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public float playbackSpeed = 1f;
		public int maxParticles = 1000;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public float time { get; set; }
		public int particleCount { get; private set; }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (!isPaused) time = 0f;
			isPlaying = true;
			isPaused = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			isPlaying = false;
			isPaused = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
		}

		ParticleSystem[] Children()
		{
			ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>(true);
			return Array.FindAll(all, p => p != this);
		}

		internal override void OnEngineEnable()
		{
			if (playOnAwake) Play(false);
		}

		void IEngineTick.EngineTick(float dt)
		{
			// No particles are simulated, so particleCount is only an estimate built from emission
			// rate, lifetime and time, unlike Unity, which counts live particles.
			if (!isPlaying) { particleCount = Mathf.Max(0, particleCount - Mathf.CeilToInt(dt * maxParticles / Mathf.Max(0.01f, startLifetime))); return; }
			time += dt * playbackSpeed;
			if (enableEmission) particleCount = Mathf.Min(maxParticles, Mathf.Max(particleCount, Mathf.CeilToInt(emissionRate * Mathf.Min(time, startLifetime))));
			if (time >= duration)
			{
				if (loop && duration > 0f) time = Mathf.Repeat(time, duration);
				else { time = duration; isPlaying = false; }
			}
		}
	}
}
