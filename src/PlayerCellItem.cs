using UnityEngine;

/// <summary>
/// One row of the endless-mode ranking. Row 0 is the player: the rank kept by UIRankingGetter, the
/// name set in Rename and the best record. The other rows are the leaders from rank 1 on, with
/// made-up names and records above the player's that fall with the rank.
/// </summary>
public class PlayerCellItem : MonoBehaviour
{
	public UIRankingGetter getter;
	public UILabel txtRank;
	public UILabel txtName;
	public UILabel txtScore;

	private const int WAVES_STEP = 3;
	private const int DISTANCE_STEP = 500;

	public void InitializeGun(int index)
	{
		int waves = GameData.endless_G_max_waves;
		if (index == 0)
		{
			setRankAndName(getter.gunrandranking, PlayerPrefs.GetString(GameData.SELF_NAME));
		}
		else
		{
			setRankAndName(index, EndlessModeControl.GetRandomNames(1)[0].Name);
			waves += (getter.count - index) * WAVES_STEP;
		}
		txtScore.text = waves + " " + GameTextDes.Instance.text_title_wave;
	}

	public void InitializeRoad(int index)
	{
		int distance = GameData.endless_H_max_distance;
		if (index == 0)
		{
			setRankAndName(getter.roadrandranking, PlayerPrefs.GetString(GameData.SELF_NAME));
		}
		else
		{
			setRankAndName(index, EndlessModeControl.GetRandomNames(1)[0].Name);
			distance += (getter.count - index) * DISTANCE_STEP;
		}
		txtScore.text = H_UIPlaying.distance2Str(distance);
	}

	private void setRankAndName(int rank, string playerName)
	{
		txtRank.text = rank.ToString();
		txtName.text = playerName;
	}
}
