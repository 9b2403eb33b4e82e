// Stand-in for the Unity engine (UnityEngine): ParticleSystem and the legacy particle components (play state only, no particles drawn).
using System;

namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

	public sealed class ParticleSystem : Component, IEngineTick
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startDelay;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public Color startColor = Color.white;
		public float startLifetime = 5f;
		public float startRotation;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public float playbackSpeed = 1f;
		public float gravityModifier;
		public int maxParticles = 1000;
		public uint randomSeed;
		public ParticleSystemSimulationSpace simulationSpace;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public bool isStopped { get { return !isPlaying && !isPaused; } }
		public float time { get; set; }
		public int particleCount { get; private set; }
		public float safeCollisionEventSize { get { return 0f; } }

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
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			if (isPlaying) { isPlaying = false; isPaused = true; }
			if (withChildren) foreach (ParticleSystem p in Children()) p.Pause(false);
		}
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			particleCount = 0;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Clear(false);
		}
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			if (isPlaying || particleCount > 0) return true;
			if (withChildren) foreach (ParticleSystem p in Children()) if (p.IsAlive(false)) return true;
			return false;
		}
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart)
		{
			if (restart) time = 0f;
			time += t;
			isPaused = true;
			isPlaying = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Simulate(t, false, restart);
		}
		public void Emit(int count) { particleCount = Mathf.Min(maxParticles, particleCount + Mathf.Max(0, count)); }
		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color) { Emit(1); }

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

	public class ParticleEmitter : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f;
		public float minEnergy = 3f, maxEnergy = 3f;
		public float minEmission = 50f, maxEmission = 50f;
		public float emitterVelocityScale = 0.05f;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public bool useWorldSpace = true;
		public bool rndRotation;
		public float angularVelocity, rndAngularVelocity;
		public int particleCount { get; private set; }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public void Emit() { particleCount += Mathf.RoundToInt(Random.Range(minEmission, maxEmission)); }
		public void Emit(int count) { particleCount += count; }
		public void ClearParticles() { particleCount = 0; }
	}

	public class ParticleAnimator : Component
	{
		public bool doesAnimateColor = true;
		public Vector3 worldRotationAxis, localRotationAxis, rndForce, force;
		public float sizeGrow;
		public float damping = 1f;
		public bool autodestruct;
		public Color[] colorAnimation = new Color[5];
	}

	public class ParticleRenderer : Renderer
	{
		public float lengthScale = 2f, velocityScale, cameraVelocityScale, maxParticleSize = 0.25f;
	}
}
