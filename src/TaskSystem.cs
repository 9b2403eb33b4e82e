/*
 * Tracks a level's challenge tasks: which TaskTypes are active, their targets, progress and
 * completion, and it provides matching strings for the UI. init marks the active tasks once per
 * instance, and onStartGame clears progress and completion. Game events update taskConditionFlags,
 * and onEndGame settles the "never do X" tasks and the hit-rate task. Every per-task array is
 * indexed by the TaskType value. The getters list only active tasks in TaskType order, so their
 * arrays line up entry for entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class Task
{
    float condition;

    TaskType type;
}


public class TaskSystem : MonoInstance<TaskSystem>
{

    /// <summary>
    /// Size of every per-task array. Each TaskType value used as an index must be below this.
    /// </summary>
    const int TASK_AMOUNTS = 14;
    bool hasInit = false;

    /// <summary>
    /// Set when a task is finished during the current game, and cleared by onStartGame.
    /// </summary>
    bool[] currentTaskCompleteFlags = new bool[TASK_AMOUNTS];
    bool[] currentTaskFlags = new bool[TASK_AMOUNTS];
    /// <summary>
    /// Progress for each task: a running count for counting tasks, or 1 once the forbidden action
    /// happens for the "never do X" tasks.
    /// </summary>
    float[] taskConditionFlags = new float[TASK_AMOUNTS];
    /// <summary>
    /// The target for each active task: a count, or a fraction for HIT_RATE_GREATER, where 0.8
    /// means 80%.
    /// </summary>
    float[] taskConditions = new float[TASK_AMOUNTS]; 

	#region 数据
	static string[] taskNameList = {
		"No self-destruction",
		"Accuracy",
		"Headshot",
		"Machine Gun killed",
		"Rocket killed",
		"Flame killed",
		"Laser killed",
		"Electricity killed",
		"Shockwave killed",
		"Grenades killed",
		"Mines killed",
		"No Heavy Weapon",
		"No repair",
		"No item used"
	};

	static string[] taskNameList_Long = {
		"No zombie self-destructed",
		"Shooting accuracy",
		"Headshot killed",
		"Zombies killed with machine gun",
		"Zombies killed with Rocket Launcher",
		"Zombies killed with Flame- thrower",
		"Zombies killed with Laser Cleaver",
		"Zombies killed with Tesla Coil",
		"Zombies killed with Shockwaver",
		"Zombies killed with grenades",
		"Zombies killed with mines",
		"No Heavy Weapon used",
		"No repair pack used",
		"No item used"
	};
    #endregion

    void checkAllGameNoTask(TaskType type)
    {
        int index = (int)type;
        if (isCurrentTask(type))
        {
            // The flag becomes 1 when the forbidden action happens, so a value under 0.1 means it
            // never happened this game.
            if (taskConditionFlags[index] < 0.1f)
            {
                onCompleteTask(type);
            }
        }
    }

    void checkCollectedTask(TaskType type, float deltaConditon)
    {
        int index = (int)type;
        if (isCurrentTask(type))
        {
            taskConditionFlags[index] += deltaConditon;
            // Progress keeps adding up after completion, but onCompleteTask fires only once. A
            // target of 0 completes on the first counted event.
            if (!isTaskComplete(type) && taskConditionFlags[index] >= taskConditions[index])
            {
                //完成任务
                onCompleteTask(type);
            }
        }
    }

    public int getCurrentCompleteCount()
    {
        if (!hasInit)
        {
            Debug.LogError("hasn't init");
            return 0;
        }

        int completeCount = 0;

        for (int i = 0; i < currentTaskFlags.Length; i++)
        {
            // Counts only tasks that are both active and complete.
            if (currentTaskFlags[i] && currentTaskCompleteFlags[i])
            {
                completeCount++;
            }
        }
        return completeCount;
    }

    public bool[] getCurrentTaskCompleteFlags()
    {
        if (!hasInit)
        {
            Debug.LogError("hasn't init");
            return null;
        }

        List<bool> completeFlags = new List<bool>();

        for (int i = 0; i < currentTaskFlags.Length; i++)
        {
            if (currentTaskFlags[i])
            {
                if (currentTaskCompleteFlags[i])
                {
                    completeFlags.Add(true);
                }
                else
                {
                    completeFlags.Add(false);
                }
            }
        }
        return completeFlags.ToArray();
    }

	public string[] getCurrentTaskConditons() {
		if (!hasInit)
		{
			Debug.LogError("hasn't init");
			return null;
		}

		List<string> conditions = new List<string>();
		
		for (int i = 0; i < currentTaskFlags.Length; i++)
		{
			if (currentTaskFlags[i])
			{
				#region remake
				TaskType type = (TaskType)i;
				switch (type)
				{
				case TaskType.NO_ZOMBIE_SELF_EXPLODE:
					conditions.Add(string.Empty);
					break;
				case TaskType.HIT_RATE_GREATER:
					// The fractional target is shown as a percentage, so 0.75 gives "75%".
					conditions.Add(Mathf.RoundToInt(taskConditions[i] * 100) + "%");
					break;
				default:
					// A target under 0.01 is treated as having no count to show.
					if (taskConditions[i] < 0.01f)
					{
						conditions.Add(string.Empty);
					}
					else
					{
						conditions.Add(Mathf.RoundToInt(taskConditions[i]).ToString());
					}
					break;
				}
				#endregion
			}
		}
		return conditions.ToArray();
	}
	
	/// <summary>
	/// Returns the same text as getCurrentTaskShortNames, because both read
	/// GameTextDes.Instance.taskNameList.
	/// </summary>
	public string[] getCurrentTaskLongNames() {
		return getTaskNamesImp (GameTextDes.Instance.taskNameList);
	}
	
	public string[] getCurrentTaskProgressStrs() {
		if (!hasInit) {
			Debug.LogError ("hasn't init");
			return null;
		}
		
		List<string> progress = new List<string> ();
		
		for (int i = 0; i < currentTaskFlags.Length; i++) {
			if (currentTaskFlags [i]) {
				TaskType type = (TaskType)i;
				switch (type) {
				case TaskType.NO_ZOMBIE_SELF_EXPLODE:
					progress.Add (string.Empty);
					break;
				case TaskType.HIT_RATE_GREATER:
					#region dl_TaskProgress
					int _curProgress = Mathf.RoundToInt (MonoInstance<GameStateController>.instance.getHitRate () * 100);
					int _totalTask = Mathf.RoundToInt(taskConditions [i] * 100);
					if (!currentTaskCompleteFlags [i])
					{	//如果没有完成
						// An unfinished task never shows its target reached. For example, a live
						// rate of 80% against an 80% target shows 79/80(%) until onEndGame marks
						// it complete, and a negative value shows 0.
						_curProgress = Mathf.Clamp(_curProgress, 0 ,_totalTask - 1);
					}
					progress.Add (_curProgress + "/" + _totalTask + "(%)");
					#endregion
					break;
				default:
					if (taskConditions [i] < 0.01f) {
						progress.Add (string.Empty);
					}
					else{
						float _curValue = taskConditionFlags[i];
						// Progress past the target is shown as the target, so 12 kills against 10
						// shows 10/10.
						if (_curValue > taskConditions[i]){
							_curValue = taskConditions[i];
						}
						progress.Add (Mathf.RoundToInt (_curValue) + "/" + Mathf.RoundToInt (taskConditions [i]).ToString ());
					}
					break;
				}
			}
		}
		return progress.ToArray ();
	}

	public string[] getCurrentTaskShortNames() {
		return getTaskNamesImp (GameTextDes.Instance.taskNameList);
	}
	//------------------------------------------
	#region API
	string[] getTaskNamesImp(string[] taskNameList) {
		if (!hasInit)
		{
			Debug.LogError("hasn't init");
			return null;
		}

		List<string> names = new List<string>();
		
		for (int i = 0; i < currentTaskFlags.Length; i++)
		{
			if (currentTaskFlags[i])
			{
				names.Add(taskNameList[i]);
			}
		}
		return names.ToArray();
	}

	public void init(int[] levelTaskIndexList, float[] levelTaskConditionList)
	{
		// Runs only once per instance, and later calls with other tasks are ignored. The loop
		// follows the condition list, so the index list must be at least as long and every index
		// must be below TASK_AMOUNTS.
		if (!hasInit)
		{
			hasInit = true;
			if (levelTaskIndexList != null)
			{
				for (int i = 0; i < levelTaskConditionList.Length; i++)
				{
					int index = levelTaskIndexList[i];
					currentTaskFlags[index] = true;
					taskConditions[index] = levelTaskConditionList[i];
					taskConditionFlags[index] = 0;
				}
			}
        }
    }

    bool isCurrentTask(TaskType type)
    {
        return currentTaskFlags[(int)type];
    }

    bool isTaskComplete(TaskType type)
    {
        return currentTaskCompleteFlags[(int)type];
    }

	public void onClearOneType() {
    }

    void onCompleteTask(TaskType type)
    {
        currentTaskCompleteFlags[(int)type] = true;
        // Shows a hint with the task's name taken from GameTextDes.
        UIPlaying.instance.showTaskHint(GameTextDes.Instance.taskNameList[(int)type]);
        if (GameController.isLog)
            Debug.LogWarning("H_Task complete:" + type);
    }

    public void onEndGame()
    {
        checkAllGameNoTask(TaskType.NO_ZOMBIE_SELF_EXPLODE);
        checkAllGameNoTask(TaskType.NO_USE_GREAT_WEAPON);
        checkAllGameNoTask(TaskType.NO_USE_ITEM);
        checkAllGameNoTask(TaskType.NO_USE_HEALT_BAG);
        // Hit rate is judged only here, against the fractional target.
        if (isCurrentTask(TaskType.HIT_RATE_GREATER) && MonoInstance<GameStateController>.instance.getHitRate() >= taskConditions[(int)TaskType.HIT_RATE_GREATER])
        {
            onCompleteTask(TaskType.HIT_RATE_GREATER);
        }
    }

    public void onStartGame()
    {
        // Active flags and targets stay as they are; only this game's progress and completion are
        // cleared.
        for (int i = 0; i < currentTaskFlags.Length; i++)
        {
            if (currentTaskFlags[i])
            {
                currentTaskCompleteFlags[i] = false;
                taskConditionFlags[i] = 0;
            }
        }
    }

    public void onUseGreatWeapon()
    {
        // Fails the NO_USE_GREAT_WEAPON task for this game. ShockWaveEmitter calls this on each
        // shot it fires.
        taskConditionFlags[(int)TaskType.NO_USE_GREAT_WEAPON] = 1;
    }

    public void onUseItem(ItemType itemType)
    {
        taskConditionFlags[(int)TaskType.NO_USE_ITEM] = 1;

        // Bandages also fail the NO_USE_HEALT_BAG task, in addition to NO_USE_ITEM.
        if (itemType == ItemType.BANDAGES)
        {
            taskConditionFlags[(int)TaskType.NO_USE_HEALT_BAG] = 1;
        }
    }

    public void onZombieDie(ZombieDieType dieType, bool isBonus)
    {
        if (dieType != ZombieDieType.NULL)
        {
            // Death type value n counts toward TaskType n + 2, so death type 1 feeds TaskType 3.
            checkCollectedTask((TaskType)(2 + (int)dieType), 1);//依赖了枚举定义
        }
    }

    //ZombieScript抛出死亡响应
    public void onZombieSelfExplode()
    {
        taskConditionFlags[(int)TaskType.NO_ZOMBIE_SELF_EXPLODE] = 1;
    }

    public void setAllClearTypeAmounts(int amounts)
    {
    }
    #endregion
}
