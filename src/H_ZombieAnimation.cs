/*
 * Wraps the zombie's Animation component: each action method records the clip name in currentAnim
 * and then plays it, in most cases with a 0.1 s crossfade. Other code can poll isCurrentPlaying,
 * which clears currentAnim when the clip has ended, and getCurrentLength, which returns the clip's
 * play time at its current speed.
 */
using UnityEngine;

public class H_ZombieAnimation : MonoBehaviour
{
	public Animation animationHolder;
	
	private const float CROSS_FADE_TIME=0.1f;
	
	public string currentAnim;
	
	public void catchCar()
	{
		currentAnim=ZombieAnimationNames.H_CATCH;
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
	}
	
	public void catchIdle()
	{
		currentAnim=ZombieAnimationNames.H_CATCH_IDLE;
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
		// A random start point keeps several catching zombies from moving in step.
		animationHolder[currentAnim].normalizedTime=UnityEngine.Random.Range(0f,1f);
	}
	
	public void collsionCar()
	{
		currentAnim=ZombieAnimationNames.H_COLLISON_CAR;
		// Plays at once without a crossfade, starting halfway into the clip at half speed.
		animationHolder.Play(currentAnim);
		animationHolder[currentAnim].normalizedTime=0.5f;
		animationHolder[currentAnim].speed=0.5f;
	}
	
	public void getBullet()
	{
		currentAnim=ZombieAnimationNames.GET_BULLET;
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
	}
	
	public float getCurrentLength()
	{
		if(currentAnim==null)
		{
			// Returns -1 when no clip is tracked.
			return -1;
		}

		AnimationState temp=animationHolder[currentAnim];
		// Dividing by speed gives real play time, e.g. a 1.2 s rub clip at speed 0.5 lasts 2.4 s.
		return temp.length/temp.speed;
	}
	
	public bool isCurrentPlaying()
	{
		if(currentAnim!=null)
		{
			if(animationHolder.IsPlaying(currentAnim))
			{
				return true;
			}
			else
			{
				// The finished clip name is cleared, so later calls return false until a new clip
				// is started.
				currentAnim=null;
				return false;
			}
		}
		return false;
	}
	
	public void jump()
	{
		currentAnim=ZombieAnimationNames.H_JUMP;
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
	}
	
	public void reset()
	{
		// Stops all clips and forgets the tracked one, so a pooled zombie starts with no
		// animation.
		animationHolder.Stop();
		currentAnim=null;
	}
	
	public void rub(bool isLeft)
	{
		if(isLeft)
		{
			currentAnim=ZombieAnimationNames.H_RUB_LEFT;
		}
		else
		{
			currentAnim=ZombieAnimationNames.H_RUB_RIGHT;
		}
		// The speed is set on the clip state before the crossfade, so the rub plays at half speed
		// from the start.
		animationHolder[currentAnim].speed=0.5f;
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
	}
	
	public void rubDie(bool isLeft)
	{
		if(isLeft)
		{
			currentAnim=ZombieAnimationNames.H_RUB_DIE_LEFT;
		}
		else
		{
			currentAnim=ZombieAnimationNames.H_RUB_DIE_RIGHT;
		}
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
	}
	
	public void shake()
	{
		currentAnim=ZombieAnimationNames.H_SHAKE;
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
	}
	
	public void shootDie()
	{
		currentAnim=ZombieAnimationNames.H_SHOOT_DIE;
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
	}
	
	public void standIdle()
	{
		currentAnim=ZombieAnimationNames.H_STAND_IDLE;
		animationHolder.CrossFade(ZombieAnimationNames.H_STAND_IDLE,CROSS_FADE_TIME);
		// The stand idle clip is slowed to 0.3 speed.
		animationHolder[currentAnim].speed=0.3f;
	}
	
	private void Start()
	{
		
	}
	
	public void throwDie()
	{
		// Uses the same clip as shootDie.
		currentAnim=ZombieAnimationNames.H_SHOOT_DIE;
		animationHolder.CrossFade(currentAnim,CROSS_FADE_TIME);
	}
	
	private void Update()
	{
		
	}
}
