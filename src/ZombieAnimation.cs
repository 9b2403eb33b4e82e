using UnityEngine;

/// <summary>
/// Plays the gunner zombie's clips (ZombieAnimationNames) on its Animation.
/// </summary>
public class ZombieAnimation : MonoBehaviour
{
	public Animation animationHolder;

	private const float CROSS_FADE_TIME = 0.2f;

	public void attack()
	{
		crossFade(ZombieAnimationNames.ATTACK);
	}

	public void blendRun()
	{
		crossFade(ZombieAnimationNames.RUN);
	}

	public void blendWalk()
	{
		crossFade(ZombieAnimationNames.WALK);
	}

	private void crossFade(string animName)
	{
		if (animationHolder != null && animationHolder[animName] != null)
		{
			animationHolder.CrossFade(animName, CROSS_FADE_TIME);
		}
	}

	public void die()
	{
		crossFade(ZombieAnimationNames.DIE);
	}

	public void getBullet()
	{
		crossFade(ZombieAnimationNames.GET_BULLET);
	}

	/// <summary>
	/// Length of a clip in seconds, or defaultLength when the zombie has no such clip.
	/// </summary>
	public float getLength(string animName, float defaultLength)
	{
		if (animationHolder != null && animationHolder[animName] != null)
		{
			return animationHolder[animName].length;
		}
		return defaultLength;
	}

	public void idle()
	{
		crossFade(ZombieAnimationNames.IDLE);
	}

	public void selfExplode()
	{
		crossFade(ZombieAnimationNames.SELF_EXPLODE);
	}
}
