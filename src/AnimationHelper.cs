using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a queue of clips, each at its own start time from the call to playAnimQueue, as update
/// advances the time. onAnimStart hears of each clip as it starts, onAllAnimEnd once the last
/// has finished.
/// </summary>
public class AnimationHelper
{
	public delegate void OnAnimStart(AnimationState anim);
	public delegate void OnAllAnimEnd();

	private OnAnimStart onAnimStart;
	private OnAllAnimEnd onAllAnimEnd;

	private List<Animation> anims = new List<Animation>();
	private List<string> animNames = new List<string>();
	private List<float> animStartTimes = new List<float>();
	private List<bool> hasStartedList = new List<bool>();
	private float timeFlag;
	private bool isPlaying = false;

	public AnimationHelper()
	{
	}

	public AnimationHelper(OnAnimStart _onAnimStart, OnAllAnimEnd _onAllAnimEnd)
	{
		onAnimStart = _onAnimStart;
		onAllAnimEnd = _onAllAnimEnd;
	}

	public void playAnimQueue(List<Animation> _anims, List<string> _animNames, List<float> _animStartTimes)
	{
		clear();
		anims.AddRange(_anims);
		animNames.AddRange(_animNames);
		animStartTimes.AddRange(_animStartTimes);
		for (int i = 0; i < anims.Count; i++)
		{
			hasStartedList.Add(false);
		}
		timeFlag = 0;
		isPlaying = true;
	}

	public void update(float deltaTime)
	{
		if (!isPlaying)
		{
			return;
		}

		timeFlag += deltaTime;
		bool isAllEnd = true;
		for (int i = 0; i < anims.Count; i++)
		{
			if (!hasStartedList[i])
			{
				isAllEnd = false;
				if (timeFlag >= animStartTimes[i])
				{
					hasStartedList[i] = true;
					anims[i].Play(animNames[i]);
					if (onAnimStart != null)
					{
						onAnimStart(anims[i][animNames[i]]);
					}
				}
			}
			else if (anims[i].IsPlaying(animNames[i]))
			{
				isAllEnd = false;
			}
		}

		if (isAllEnd)
		{
			isPlaying = false;
			if (onAllAnimEnd != null)
			{
				onAllAnimEnd();
			}
		}
	}

	/// <summary>
	/// Drops the queue; clips already started are stopped, and onAllAnimEnd is not called.
	/// </summary>
	public void clear()
	{
		for (int i = 0; i < anims.Count; i++)
		{
			if (hasStartedList[i] && anims[i] != null && anims[i].IsPlaying(animNames[i]))
			{
				anims[i].Stop();
			}
		}
		anims.Clear();
		animNames.Clear();
		animStartTimes.Clear();
		hasStartedList.Clear();
		isPlaying = false;
	}
}
