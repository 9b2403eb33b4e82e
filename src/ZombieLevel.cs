using UnityEngine;

/// <summary>
/// Runs the level's waves one after another through ZombieWave: each wave starts its delay after
/// the previous one is cleared; clearing the last wave completes the mission. Endless mode runs
/// the endless stage (DataParser) again and again with more zombies, waveIndex counting on.
/// </summary>
public class ZombieLevel : MonoInstance<ZombieLevel>
{
	/// <summary>
	/// Extra pause before the first wave of a new endless stage.
	/// </summary>
	public float stageStartDelay = 3.0f;

	/// <summary>
	/// Waves started so far minus one, over all endless stages.
	/// </summary>
	public int waveIndex = 0;

	/// <summary>
	/// Index of the current wave in the level or endless stage.
	/// </summary>
	public int stageWaveIndex = 0;

	private ZombieWaveData[] waveDataList = new ZombieWaveData[0];
	private float[] waveStartTimeList = new float[0];
	private bool isOver = false;
	private bool isWaiting = false;
	private float waitTimeFlag = 0;

	public bool isFinnalWave
	{
		get
		{
			return !MonoInstance<GameStateController>.instance.isEndless && stageWaveIndex >= waveDataList.Length - 1;
		}
	}

	public bool checkIsOver()
	{
		return isOver;
	}

	private static ZombieWaveData getStageWave(ZombieWaveData waveData, int stage)
	{
		float factor = 1 + stage * DataParser.endlessGunnerAmountsAddPerStage;
		int[] amountsList = new int[waveData.amountsList.Length];
		for (int i = 0; i < amountsList.Length; i++)
		{
			amountsList[i] = Mathf.Max(1, Mathf.RoundToInt(waveData.amountsList[i] * factor));
		}
		return new ZombieWaveData(waveData.startTimeList, waveData.zombieTypeList, waveData.subZombieProbabilityList,
			amountsList, waveData.totalCreateTimeList);
	}

	private void loadStage()
	{
		GameStateController owner = MonoInstance<GameStateController>.instance;
		if (owner.isEndless)
		{
			waveDataList = new ZombieWaveData[DataParser.endlessGunnerWaveDataList.Length];
			for (int i = 0; i < waveDataList.Length; i++)
			{
				waveDataList[i] = getStageWave(DataParser.endlessGunnerWaveDataList[i], owner.endlessStage);
			}
			waveStartTimeList = DataParser.endlessGunnerWaveStartTimeList;
		}
		else
		{
			waveDataList = owner.levelData.waveDataList;
			waveStartTimeList = owner.levelData.waveStartTimeList;
		}
	}

	public void onWaveEnd()
	{
		if (isOver)
			return;

		GameStateController owner = MonoInstance<GameStateController>.instance;
		if (stageWaveIndex >= waveDataList.Length - 1)
		{
			if (owner.isEndless)
			{
				owner.endlessStage++;
				owner.startNewStage();
				loadStage();
				stageWaveIndex = 0;
				waveIndex++;
				waitWave(stageStartDelay);
			}
			else
			{
				isOver = true;
				if (!owner.hasOver)
				{
					owner.onGameOver(true);
				}
			}
		}
		else
		{
			stageWaveIndex++;
			waveIndex++;
			waitWave(0);
		}
	}

	private void refreshWavesView()
	{
		if (MonoInstance<GameStateController>.instance.isEndless)
		{
			UIPlaying.instance.updateWaves(waveIndex + 1);
		}
		else
		{
			UIPlaying.instance.updateWaves(stageWaveIndex + 1, waveDataList.Length);
		}
	}

	public void reset()
	{
		waveIndex = 0;
		stageWaveIndex = 0;
		isOver = false;
		isWaiting = false;
		waitTimeFlag = 0;
	}

	public void startLevel()
	{
		reset();
		loadStage();
		if (waveDataList.Length == 0)
		{
			Debug.LogError("level has no waves");
			return;
		}
		waitWave(0);
	}

	private void waitWave(float extraDelay)
	{
		waitTimeFlag = extraDelay;
		if (stageWaveIndex < waveStartTimeList.Length)
		{
			waitTimeFlag += waveStartTimeList[stageWaveIndex];
		}
		isWaiting = true;
		refreshWavesView();
	}

	private void Update()
	{
		if (!isWaiting)
			return;

		GameStateController owner = MonoInstance<GameStateController>.instance;
		if (owner.hasOver || owner.isPauseCreateZombie)
			return;

		waitTimeFlag -= Time.deltaTime;
		if (waitTimeFlag <= 0)
		{
			isWaiting = false;
			MonoInstance<ZombieWave>.instance.startWave(waveDataList[stageWaveIndex]);
		}
	}
}
