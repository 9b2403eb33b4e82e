using UnityEngine;

/// <summary>
/// Counts the meters driven while the game is playing (not while a tutorial holds the progress)
/// and shows them. In a mission it also shows the progress toward the level's distance; in endless
/// mode each stage's distance driven starts the next stage, and passing the best distance shows
/// the new record once.
/// </summary>
public class H_Taximeter : MonoInstance<H_Taximeter>
{
	public float distance;

	private float nextStageDistance;
	private bool hasShowNewRecord;

	private void Start()
	{
		reset();
	}

	public void reset()
	{
		distance = 0f;
		hasShowNewRecord = false;
		nextStageDistance = -1f;
		H_UIPlaying.instance.refreshDistance(0f);
		H_UIPlaying.instance.refreshCareerProgress(0f);
	}

	private void Update()
	{
		H_GameStateController controller = MonoInstance<H_GameStateController>.instance;
		if (controller == null || controller.stateMachine == null || controller.isPauseGameProgress
			|| !controller.stateMachine.isInState(H_GameStatePlaying.getInstance()))
		{
			return;
		}

		distance += H_Car.speed_Z * Time.deltaTime;
		H_UIPlaying.instance.refreshDistance(distance);

		if (!controller.isEndless)
		{
			H_UIPlaying.instance.refreshCareerProgress(distance / MonoInstance<H_SectionController>.instance.levelData.distance);
			return;
		}

		if (nextStageDistance < 0f)
		{
			nextStageDistance = H_Data.getEndlessLevelData(0).distance;
		}

		if (distance >= nextStageDistance)
		{
			controller.endlessStage++;
			controller.onNewStage();
			H_UIPlaying.instance.showDistanceHint(distance);
			nextStageDistance += H_Data.getEndlessLevelData(controller.endlessStage).distance;
		}

		if (!hasShowNewRecord && GameData.endless_H_max_distance > 0 && distance > GameData.endless_H_max_distance)
		{
			hasShowNewRecord = true;
			H_UIPlaying.instance.showNewRecord();
		}
	}
}
