/*
 * Runs one zombie wave at a time. startWave copies each entry's start delay into a countdown list,
 * paired by position with the entry's index. Update counts these down unless creation is paused or
 * the game is over. Each expired entry hands its type, sub-type odds, amount and spawn duration to
 * one ZombieCreator, chosen so that zombies spread across the four car directions. The first
 * expiry schedules a wave banner two seconds later. onZombieDie counts non-bonus deaths down from
 * the wave total and tells ZombieLevel when the count reaches zero. onCreatorOver sets
 * waveCreateOver once every entry has started and no creator is still creating.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieWave : MonoInstance<ZombieWave>
{
    public ZombieCreator[] creatorList;
    public ZombieWaveData waveData;
    /// <summary>
    /// True from startWave until the last pending entry starts; startWave refuses a new wave while
    /// it is set.
    /// </summary>
    public bool isCreating;
    /// <summary>
    /// Non-bonus zombies still to be killed in this wave; starts at currentWaveTotal.
    /// </summary>
    public int currentWaveAmounts;
    public int currentWaveTotal;
    public int hasCreatedAmounts;
    public bool hasHint;
    /// <summary>
    /// Creators whose direction is in canLookDirections; Start fills it only when the camera angle
    /// is clamped.
    /// </summary>
    public List<ZombieCreator> creatorCanLookList;
    public bool waveCreateOver;
    /// <summary>
    /// startTimeFlagList[i] is the remaining delay of entry indexList[i]; the two lists are always
    /// shortened together.
    /// </summary>
    public List<float> startTimeFlagList = new List<float>();
    public List<int> indexList = new List<int>();

    private void createL1Zombies(int index)
    {
        {
            // One load counter per car direction, indexed by the CarDirection value.
            int[] tempCount = new int[4];
            // With a clamped camera, hidden directions start at 1000 and viewable ones at 0, so a
            // hidden direction almost never has the lowest load.
            if (MonoInstance<GameStateController>.instance.isClampCameraAngle)
            {
                for (int i = 0; i < tempCount.Length; ++i)
                {
                    tempCount[i] = 1000;
                }
                for (int i = 0; i < MonoInstance<GameStateController>.instance.canLookDirections.Length; ++i)
                {
                    tempCount[(int)MonoInstance<GameStateController>.instance.canLookDirections[i]] = 0;
                }
            }

            var zombieList = MonoInstance<ZombieListGetter>.instance.getAllZombies();
            foreach (var zombie in zombieList)
            {
                if (zombie.type == ObjectType.ZOMBIE_L1)
                {
                    // Existing L1 zombies are counted under the direction of the creator that made
                    // them.
                    tempCount[(int)zombie.creator.toCarDirection]++;
                }
            }
            for (int i = 0; i < creatorList.Length; ++i)
            {
                // Adds what each creator still has queued to its direction's load.
                tempCount[(int)creatorList[i].toCarDirection] += creatorList[i].getWillCreateAmounts();
            }

            int minCount = 1000;
            for (int i = 0; i < tempCount.Length; ++i)
            {
                if (tempCount[i] < minCount)
                {
                    minCount = tempCount[i];
                }
            }

            List<CarDirection> directionList = new List<CarDirection>();
            for (int i = 0; i < tempCount.Length; ++i)
            {
                // Loose spread for L1: any direction within 4 of the lowest load qualifies. With
                // loads [3,7,9,1000] the minimum is 3, so directions 0 and 1 qualify (7-3=4),
                // while 2 (9-3=6) and 3 do not.
                if (tempCount[i] - minCount < 5)
                {
                    directionList.Add((CarDirection)i);
                }
            }

            List<ZombieCreator> tempCreatorList = new List<ZombieCreator>();
            for (int i = 0; i < creatorList.Length; ++i)
            {
                for (int j = 0; j < directionList.Count; ++j)
                {
                    if (creatorList[i].toCarDirection == directionList[j])
                    {
                        tempCreatorList.Add(creatorList[i]);
                        break;
                    }
                }

            }

            // Random.Range with ints excludes its upper bound, so any creator in the list can be
            // chosen.
            tempCreatorList[Random.Range(0, tempCreatorList.Count)].createZombies(waveData.zombieTypeList[index], waveData.subZombieProbabilityList[index].ToArray(), waveData.amountsList[index], waveData.totalCreateTimeList[index]);
        }
    }

    private void createL2_3Zombies(int index)
    {
        {
            int[] tempCount = new int[4];
            if (MonoInstance<GameStateController>.instance.isClampCameraAngle)
            {
                for (int i = 0; i < tempCount.Length; ++i)
                {
                    tempCount[i] = 1000;
                }
                for (int i = 0; i < MonoInstance<GameStateController>.instance.canLookDirections.Length; ++i)
                {
                    tempCount[(int)MonoInstance<GameStateController>.instance.canLookDirections[i]] = 0;
                }
            }

            var zombieList = MonoInstance<ZombieListGetter>.instance.getAllZombies();
            foreach (var zombie in zombieList)
            {
                // L2 and L3 zombies share one load count.
                if (zombie.type == ObjectType.ZOMBIE_L2 || zombie.type == ObjectType.ZOMBIE_L3)
                {
                    tempCount[(int)zombie.creator.toCarDirection]++;
                }
            }
            for (int i = 0; i < creatorList.Length; ++i)
            {
                tempCount[(int)creatorList[i].toCarDirection] += creatorList[i].getWillCreateAmounts();
            }

            int minCount = 1000;
            for (int i = 0; i < tempCount.Length; ++i)
            {
                if (tempCount[i] < minCount)
                {
                    minCount = tempCount[i];
                }
            }

            List<CarDirection> directionList = new List<CarDirection>();
            for (int i = 0; i < tempCount.Length; ++i)
            {
                // Strict spread: only directions tied for the lowest load qualify. [3,7,9,1000]
                // gives only direction 0, while [2,2,5,1000] gives 0 and 1.
                if (tempCount[i] == minCount)
                {
                    directionList.Add((CarDirection)i);
                }
            }

            List<ZombieCreator> tempCreatorList = new List<ZombieCreator>();
            for (int i = 0; i < creatorList.Length; ++i)
            {
                for (int j = 0; j < directionList.Count; ++j)
                {
                    if (creatorList[i].toCarDirection == directionList[j])
                    {
                        tempCreatorList.Add(creatorList[i]);
                        break;
                    }
                }

            }

            tempCreatorList[Random.Range(0, tempCreatorList.Count)].createZombies(waveData.zombieTypeList[index], waveData.subZombieProbabilityList[index].ToArray(), waveData.amountsList[index], waveData.totalCreateTimeList[index]);
        }
    }

    private void delayHint()
    {
        // The last wave shows a final-wave banner instead of a numbered one.
        if (MonoInstance<ZombieLevel>.instance.isFinnalWave)
        {
            MonoInstance<InfoHintController>.instance.showFinalWave();
        }
        else
        {
            // The banner number is waveIndex + 1.
            MonoInstance<InfoHintController>.instance.showWaveComing(MonoInstance<ZombieLevel>.instance.waveIndex + 1);
        }

        MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_WAVE_COMING);
    }

    public void onCreatorOver(int ID)
    {
        // Has an effect only after every entry has started; a report that arrives while any
        // creator is still creating returns without effect.
        if (!isCreating)
        {
            foreach (var creator in this.creatorList)
            {
                if (creator.isCreating)
                {
                    return;
                }
            }
            waveCreateOver = true;
            isCreating = false;
        }
    }

    public void onZombieDie(Zombie zombie)
    {
        // Bonus zombies neither reduce the count nor refresh the progress bar.
        if (zombie.isBonusZombie)
        {
            return;
        }
        currentWaveAmounts--;
        UIPlaying.instance.refreshWaveProgress(currentWaveTotal, currentWaveAmounts, hasCreatedAmounts);
        if (currentWaveAmounts <= 0)
        {
            MonoInstance<ZombieLevel>.instance.onWaveEnd();
        }
    }

    void Start()
    {
        for (int i = 0; i < creatorList.Length; ++i)
        {
            // Each creator's ID is its position in creatorList.
            creatorList[i].ID = i;
        }
        // Deaths reported through EventManager reach onZombieDie.
        EventManager.registerZombieDieEvent(onZombieDie);

        if (MonoInstance<GameStateController>.instance.isClampCameraAngle)
        {
            for (int i = 0; i < creatorList.Length; ++i)
            {
                for (int j = 0; j < MonoInstance<GameStateController>.instance.canLookDirections.Length; ++j)
                {
                    if (creatorList[i].toCarDirection == MonoInstance<GameStateController>.instance.canLookDirections[j])
                    {
                        creatorCanLookList.Add(creatorList[i]);

                        break;
                    }
                }
            }
        }
    }

    private void startCreate(int index)
    {
        // Valid indexes run from 0 to amountsList.Length - 1; an index outside that range logs an
        // error and spawns nothing.
        if (index < 0 || index > (waveData.amountsList.Length - 1))
        {
            Debug.LogError("cteatorId no fit");
            return;
        }
        // Type 0 uses the loose L1 spread; every other type value uses the strict one.
        if (waveData.zombieTypeList[index] == 0)
        {
            {
                createL1Zombies(index);
            }
        }
        else
        {
            createL2_3Zombies(index);
        }
    }

    public void startWave(ZombieWaveData _waveData)
    {
        // A call while entries are still pending logs an error and keeps the current wave.
        if (isCreating)
        {
            Debug.LogError("start wave error: has't complete last wave");
            return;
        }

        isCreating = true;
        hasHint = false;
        waveData = _waveData;

        startTimeFlagList.Clear();
        indexList.Clear();

        for (int i = 0; i < waveData.amountsList.Length; ++i)
        {
            startTimeFlagList.Add(waveData.startTimeList[i]);
            indexList.Add(i);
            if (GameController.isLog)
            {
                Debug.Log("#wave# zombie type:" + waveData.zombieTypeList[i] + " ; amounts:" + waveData.amountsList[i] + "; start time:" + waveData.startTimeList[i]);
            }
        }

        waveCreateOver = false;
        currentWaveTotal = 0;
        // Total across all entries: amounts [5,3,4] give 12.
        foreach (var amount in waveData.amountsList)
        {
            currentWaveTotal += amount;
        }
        currentWaveAmounts = currentWaveTotal;
        hasCreatedAmounts = 0;
        // The progress bar starts with total and remaining equal and nothing created.
        UIPlaying.instance.refreshWaveProgress(currentWaveTotal, currentWaveAmounts, hasCreatedAmounts);

        MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_ALERT);
    }

    void Update()
    {
        // Countdowns freeze while creation is paused or the game is over, and stop once no entry
        // is pending.
        if (MonoInstance<GameStateController>.instance.isPauseCreateZombie || MonoInstance<GameStateController>.instance.hasOver || !isCreating)
        {
            return;
        }

        // Iterating backwards means RemoveAt(i) shifts only entries that have already been
        // visited.
        for (int i = startTimeFlagList.Count - 1; i >= 0; --i)
        {
            startTimeFlagList[i] -= Time.deltaTime;
            if (startTimeFlagList[i] < 0)
            {
                // indexList[i] is still read at its old position because indexList is shortened
                // only after startCreate.
                startTimeFlagList.RemoveAt(i);
                startCreate(indexList[i]);
                indexList.RemoveAt(i);

                // After the last entry fires, isCreating turns false, which lets onCreatorOver
                // close creation and lets startWave accept the next wave.
                if (startTimeFlagList.Count == 0)
                {
                    isCreating = false;
                }

                if (!hasHint)
                {
                    hasHint = true;
                    // Only the first expired entry of a wave schedules delayHint, 2 seconds later,
                    // by method name.
                    this.Invoke("delayHint", 2f);
                }
            }
        }
    }
}

/// <summary>
/// Parallel arrays describing a wave, with one position per spawn entry.
/// </summary>
public class ZombieWaveData
{
    public int creatorCount;
    public int[] creatorIdList;
    public float[] startTimeList;
    public int[] zombieTypeList;
    /// <summary>
    /// Each entry's probability list is converted to an array when it is passed to createZombies.
    /// </summary>
    public List<float>[] subZombieProbabilityList;
    public int[] amountsList;
    public float[] totalCreateTimeList;

    public ZombieWaveData()
    {
    }

    public ZombieWaveData(
        float[] _startTimeList,
        int[] _zombieTypeList,
        List<float>[] _subZombieProbabilityList,
        int[] _amountsList,
        float[] _totalCreateTimeList
        )
    {
        startTimeList = _startTimeList;
        zombieTypeList = _zombieTypeList;
        subZombieProbabilityList = _subZombieProbabilityList;
        amountsList = _amountsList;
        totalCreateTimeList = _totalCreateTimeList;
        // creatorCount comes from amountsList. A length mismatch in startTimeList or
        // totalCreateTimeList only logs an error, and the other arrays are not compared.
        creatorCount = amountsList.Length;

        if ((creatorCount != startTimeList.Length) || (creatorCount != amountsList.Length) || (creatorCount != totalCreateTimeList.Length))
        {
            Debug.LogError("creator count in wave not fit");
        }
    }
}
