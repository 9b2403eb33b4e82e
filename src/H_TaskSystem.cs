using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-level highway mission tracker. All arrays are indexed by task index (TASK_AMOUNTS slots),
/// and a level activates a subset through init.
/// </summary>
public class H_TaskSystem : MonoInstance<H_TaskSystem>
{
	const int TASK_AMOUNTS = 5;

	public const int NO_CAR_COLLIDE = 0;
	public const int NO_USE_SPEED_UP = 1;
	public const int KILL_ZOMBIES = 2;
	public const int HANG_ZOMBIES = 3;
	public const int NO_ZOMBIE_CATCH = 4;

	bool hasInit = false;

	bool[] currentTaskCompleteFlags = new bool[TASK_AMOUNTS];
	bool[] currentTaskFlags = new bool[TASK_AMOUNTS];
	/// <summary>
	/// Progress per task. For "no ..." tasks it is a 0/1 flag that becomes 1 when the forbidden
	/// thing happens.
	/// </summary>
	float[] taskConditionFlags = new float[TASK_AMOUNTS];
	float[] taskConditions = new float[TASK_AMOUNTS];

	#region 数据
	static string[] taskNameList = {
		"不撞路障",
		"不用氮气",
		"击杀僵尸",
		"同时挂车僵尸",
		"不被僵尸抓住"
	};
	#endregion

	bool isNoTask(int index)
	{
		return index == NO_CAR_COLLIDE || index == NO_USE_SPEED_UP || index == NO_ZOMBIE_CATCH;
	}

	void checkAllGameNoTask(int index)
	{
		if (currentTaskFlags[index] && taskConditionFlags[index] < 0.1f)
		{
			onCompleteTask(index);
		}
	}

	void checkCountTask(int index)
	{
		if (currentTaskFlags[index] && !currentTaskCompleteFlags[index] && taskConditionFlags[index] >= taskConditions[index])
		{
			onCompleteTask(index);
		}
	}

	void onCompleteTask(int index)
	{
		currentTaskCompleteFlags[index] = true;
		H_UIPlaying.instance.showTaskHint(taskNameList[index]);
		if (GameController.isLog)
			Debug.LogWarning("H_Task complete:" + index);
	}

	public int getCurrentCompleteCount()
	{
		int completeCount = 0;
		for (int i = 0; i < TASK_AMOUNTS; i++)
		{
			if (currentTaskFlags[i] && currentTaskCompleteFlags[i])
			{
				completeCount++;
			}
		}
		return completeCount;
	}

	/// <summary>
	/// Every getter returns active tasks only, in task index order, so index j means the same task
	/// across flags, names, conditions and progress.
	/// </summary>
	public bool[] getCurrentTaskCompleteFlags()
	{
		List<bool> completeFlags = new List<bool>();
		for (int i = 0; i < TASK_AMOUNTS; i++)
		{
			if (currentTaskFlags[i])
			{
				completeFlags.Add(currentTaskCompleteFlags[i]);
			}
		}
		return completeFlags.ToArray();
	}

	public string[] getCurrentTaskConditons()
	{
		List<string> conditions = new List<string>();
		for (int i = 0; i < TASK_AMOUNTS; i++)
		{
			if (currentTaskFlags[i])
			{
				conditions.Add(isNoTask(i) ? string.Empty : Mathf.RoundToInt(taskConditions[i]).ToString());
			}
		}
		return conditions.ToArray();
	}

	public string[] getCurrentTaskLongNames()
	{
		return getTaskNamesImp();
	}

	/// <summary>
	/// Count tasks read "done/target", with overshoot clamped to the target.
	/// </summary>
	public string[] getCurrentTaskProgressStrs()
	{
		List<string> progress = new List<string>();
		for (int i = 0; i < TASK_AMOUNTS; i++)
		{
			if (currentTaskFlags[i])
			{
				if (isNoTask(i))
				{
					progress.Add(string.Empty);
				}
				else
				{
					float current = Mathf.Min(taskConditionFlags[i], taskConditions[i]);
					progress.Add(Mathf.RoundToInt(current) + "/" + Mathf.RoundToInt(taskConditions[i]));
				}
			}
		}
		return progress.ToArray();
	}

	public string[] getCurrentTaskShortNames()
	{
		return getTaskNamesImp();
	}

	string[] getTaskNamesImp()
	{
		List<string> names = new List<string>();
		for (int i = 0; i < TASK_AMOUNTS; i++)
		{
			if (currentTaskFlags[i])
			{
				names.Add(taskNameList[i]);
			}
		}
		return names.ToArray();
	}

	/// <summary>
	/// Only the first call applies; indices pair with conditions by position.
	/// </summary>
	public void init(int[] levelTaskIndexList, float[] levelTaskConditionList)
	{
		if (!hasInit)
		{
			hasInit = true;
			if (levelTaskIndexList != null)
			{
				for (int i = 0; i < levelTaskIndexList.Length && i < levelTaskConditionList.Length; i++)
				{
					int index = levelTaskIndexList[i];
					currentTaskFlags[index] = true;
					taskConditions[index] = levelTaskConditionList[i];
					taskConditionFlags[index] = 0;
				}
			}
		}
	}

	public void onCarCollide()
	{
		taskConditionFlags[NO_CAR_COLLIDE] = 1;
	}

	public void onEndGame()
	{
		checkAllGameNoTask(NO_CAR_COLLIDE);
		checkAllGameNoTask(NO_USE_SPEED_UP);
		checkAllGameNoTask(NO_ZOMBIE_CATCH);
	}

	/// <summary>
	/// Clears progress and completion of active tasks but keeps targets.
	/// </summary>
	public void onStartGame()
	{
		for (int i = 0; i < TASK_AMOUNTS; i++)
		{
			if (currentTaskFlags[i])
			{
				currentTaskCompleteFlags[i] = false;
				taskConditionFlags[i] = 0;
			}
		}
	}

	public void onUseSpeedUp()
	{
		taskConditionFlags[NO_USE_SPEED_UP] = 1;
	}

	/// <summary>
	/// count is how many zombies hang on the car now; the hanging task keeps the most seen.
	/// </summary>
	public void onZombieCatch(int count)
	{
		taskConditionFlags[NO_ZOMBIE_CATCH] = 1;
		taskConditionFlags[HANG_ZOMBIES] = Mathf.Max(taskConditionFlags[HANG_ZOMBIES], count);
		checkCountTask(HANG_ZOMBIES);
	}

	public void onZombieKilled()
	{
		taskConditionFlags[KILL_ZOMBIES] += 1;
		checkCountTask(KILL_ZOMBIES);
	}
}
