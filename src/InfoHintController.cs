using UnityEngine;

/// <summary>
/// One line of hint text in the middle of the screen (wave coming, final wave, stage start, no ammo,
/// mission complete) that stays for its time and then hides.
/// </summary>
public class InfoHintController : MonoInstance<InfoHintController>
{
	public const float DEFAULT_SHOW_TIME = 2.0f;

	public UILabel txtHint;
	public float remainTime = 0;

	public void showFinalWave()
	{
		showTxt(GameTextDes.Instance.text_last_wave, DEFAULT_SHOW_TIME);
	}

	public void showStageStart()
	{
		showTxt(GameTextDes.Instance.text_stage_start + " " + (MonoInstance<GameStateController>.instance.endlessStage + 1), DEFAULT_SHOW_TIME);
	}

	public void showTxt(string txt, float time)
	{
		remainTime = time;
		if (txtHint != null)
		{
			txtHint.text = txt;
			txtHint.gameObject.SetActive(true);
		}
	}

	public void showWaveComing(int wave)
	{
		showTxt(GameTextDes.Instance.text_title_wave + " " + wave, DEFAULT_SHOW_TIME);
	}

	private void Start()
	{
		if (txtHint != null && remainTime <= 0)
		{
			txtHint.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		if (remainTime > 0)
		{
			remainTime -= Time.deltaTime;
			if (remainTime <= 0 && txtHint != null)
			{
				txtHint.gameObject.SetActive(false);
			}
		}
	}
}
