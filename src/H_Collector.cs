using UnityEngine;

/// <summary>
/// Collects ammo for the gun from killed zombies (and ammo bonuses). A full collector flashes on
/// the HUD and lets the gun fire once, which empties it. Disabled, it takes no kills.
/// </summary>
public class H_Collector : MonoInstance<H_Collector>
{
	public float ammoProgressPerKill = 0.1f;

	public int totalKilledZombieCount;
	public float progress;
	public bool isProgressFull;

	public void addAmmoProgress(float addProgress)
	{
		progress = Mathf.Clamp01(progress + addProgress);
		H_UIPlaying.instance.refreshCollectProgress(progress);

		if (!isProgressFull && progress >= 1f)
		{
			isProgressFull = true;
			if (H_UIPlaying.instance.uiGetter != null)
			{
				H_UIPlaying.instance.startFlashProgress();
			}
		}
	}

	public void onZombieKilled()
	{
		if (!enabled)
		{
			return;
		}

		totalKilledZombieCount++;
		H_UIPlaying.instance.refreshKilledZombie(totalKilledZombieCount);
		MonoInstance<H_TaskSystem>.instance.onZombieKilled();
		addAmmoProgress(ammoProgressPerKill);
	}

	public void useAmmo()
	{
		progress = 0f;
		isProgressFull = false;
		H_UIPlaying.instance.refreshCollectProgress(progress);
	}

	public void reset()
	{
		totalKilledZombieCount = 0;
		H_UIPlaying.instance.refreshKilledZombie(0);
		useAmmo();
	}
}
