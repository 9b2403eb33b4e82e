// Stand-in for the Unity engine (UnityEngine): legacy Animation with named clips, timed states and the values a clip leaves at its end, AnimationCurve, Keyframe.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public enum WrapMode { Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationClip : Object
	{
		public AnimationClip() { }
		/// <summary>
		/// Settable in this stub, while Unity's AnimationClip exposes length as read-only, derived
		/// from its keys.
		/// </summary>
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		// What the clip leaves on its objects once played through, as the engine's last sample does
		// (no other poses): "Type.member" on the animated object, "child/path/Type.member" below it.
		[SerializeField] internal JsonElement ends;

		internal void SampleEnd(GameObject go)
		{
			if (ends.ValueKind != JsonValueKind.Object) return;
			foreach (JsonProperty p in ends.EnumerateObject())
			{
				int slash = p.Name.LastIndexOf('/');
				Transform t = slash < 0 ? go.transform : go.transform.Find(p.Name.Substring(0, slash));
				string[] typeMember = p.Name.Substring(slash + 1).Split('.');
				Component target = t == null ? null : t.gameObject.GetComponent(Host.FindType(typeMember[0]));
				if (target != null) Resources.SetMember(target, typeMember[1], p.Value, go, name);
			}
		}
	}

	public sealed class AnimationState
	{
		internal Animation m_Owner;
		internal WrapMode m_WrapMode;
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		float m_Time;
		public float time
		{
			get { return m_Time; }
			set
			{
				bool reachesEnd = m_Time < length && value >= length;
				m_Time = value;
				if (reachesEnd && m_Owner != null) clip.SampleEnd(m_Owner.gameObject);
			}
		}
		public int layer { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable, IEngineTick
	{
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_ClipNames = new List<string>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<string> queue = new List<string>();
		int builtFrom = -1;

		public AnimationClip[] clips
		{
			get { return m_Clips.ToArray(); }
			set
			{
				m_Clips.Clear();
				m_ClipNames.Clear();
				builtFrom = -1;
				if (value == null) return;
				foreach (AnimationClip c in value) AddClip(c, c == null ? "" : c.name);
			}
		}

		List<AnimationState> States
		{
			get
			{
				if (builtFrom == m_Clips.Count && (clip == null || Find(clip.name) != null)) return states;
				for (int i = 0; i < m_Clips.Count; i++)
				{
					string n = i < m_ClipNames.Count ? m_ClipNames[i] : m_Clips[i].name;
					if (m_Clips[i] != null && Find(n) == null) states.Add(NewState(m_Clips[i], n));
				}
				if (clip != null && Find(clip.name) == null) states.Add(NewState(clip, clip.name));
				builtFrom = m_Clips.Count;
				return states;
			}
		}

		AnimationState Find(string n)
		{
			foreach (AnimationState s in states) if (s.name == n) return s;
			return null;
		}

		AnimationState NewState(AnimationClip c, string n)
		{
			AnimationState s = new AnimationState();
			s.m_Owner = this;
			s.clip = c;
			s.name = n;
			s.m_WrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
			return s;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States) if (s.name == name) return s;
				return null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			m_Clips.Add(clip);
			m_ClipNames.Add(newName);
			AnimationState old = Find(newName);
			if (old != null) states.Remove(old);
			states.Add(NewState(clip, newName));
			builtFrom = -1;
		}
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States) if (s.enabled) return true;
				return false;
			}
		}
		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in States)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
			if (!s.enabled) s.time = s.speed < 0f ? s.length : 0f;
			s.enabled = true;
			s.weight = 1f;
			return true;
		}
		/// <summary>
		/// The fade length is ignored and the clip starts at once at full weight, while Unity
		/// blends the states over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			queue.Clear();
			foreach (AnimationState s in States) { s.enabled = false; s.time = 0f; }
		}
		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

		internal override void OnEngineEnable()
		{
			if (playAutomatically && clip != null) Play();
		}

		void IEngineTick.EngineTick(float dt)
		{
			foreach (AnimationState s in States)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
				if ((s.speed >= 0f && s.time >= s.length) || (s.speed < 0f && s.time <= 0f))
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
			if (queue.Count > 0 && !isPlaying)
			{
				string next = queue[0];
				queue.RemoveAt(0);
				Play(next);
			}
		}
	}

	public struct Keyframe
	{
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
			tangentMode = 0;
		}
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public int tangentMode { get; set; }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_Keys = new Keyframe[0];
		public WrapMode preWrapMode = WrapMode.Clamp;
		public WrapMode postWrapMode = WrapMode.Clamp;

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set
			{
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
			}
		}
		public int length { get { return m_Keys.Length; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		public float Evaluate(float time)
		{
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (n == 1) return m_Keys[0].value;
			float start = m_Keys[0].time, end = m_Keys[n - 1].time, span = end - start;
			if (time < start) time = Wrap(time, start, span, preWrapMode);
			else if (time > end) time = Wrap(time, start, span, postWrapMode);
			if (time <= start) return m_Keys[0].value;
			if (time >= end) return m_Keys[n - 1].value;
			int i = 0;
			while (i < n - 2 && time > m_Keys[i + 1].time) i++;
			Keyframe a = m_Keys[i], b = m_Keys[i + 1];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}

		static float Wrap(float time, float start, float span, WrapMode mode)
		{
			if (span <= 0f) return start;
			if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, span);
			if (mode == WrapMode.PingPong) return start + Mathf.PingPong(time - start, span);
			return time;
		}
	}
}
