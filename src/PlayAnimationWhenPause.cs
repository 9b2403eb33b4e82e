using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs animation states on real time, so they play while the game is paused (timeScale 0). Made
/// on first use if the scene has none.
/// </summary>
public class PlayAnimationWhenPause : MonoBehaviour
{
	private static PlayAnimationWhenPause _instance;

	private List<AnimationState> states = new List<AnimationState>();
	private List<float> startTimes = new List<float>();

	public static PlayAnimationWhenPause instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PlayAnimationWhenPause)) as PlayAnimationWhenPause;
			}
			if (_instance == null)
			{
				_instance = new GameObject("PlayAnimationWhenPause").AddComponent<PlayAnimationWhenPause>();
			}
			return _instance;
		}
	}

	public void playAnimation(AnimationState state)
	{
		if (state == null)
		{
			return;
		}
		stopAnimation(state);
		state.normalizedTime = 0;
		states.Add(state);
		startTimes.Add(Time.realtimeSinceStartup);
	}

	public void stopAnimation(AnimationState state)
	{
		int index = states.IndexOf(state);
		if (index >= 0)
		{
			states.RemoveAt(index);
			startTimes.RemoveAt(index);
		}
	}

	/// <summary>
	/// A state that reaches its end stays on its last frame.
	/// </summary>
	void Update()
	{
		for (int i = states.Count - 1; i >= 0; i--)
		{
			AnimationState state = states[i];
			float time = (Time.realtimeSinceStartup - startTimes[i]) * state.speed;
			if (state.length <= 0 || time >= state.length)
			{
				state.normalizedTime = 1;
				states.RemoveAt(i);
				startTimes.RemoveAt(i);
			}
			else
			{
				state.normalizedTime = time / state.length;
			}
		}
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
