/*
 * Shows an expanding ring and damages each zombie in range as the ring reaches it. Setting
 * clickToShock starts a shock on the next Update: the ring and otherWaves reset to the start
 * radius, the material turns white again, and the zombies in range are stored with their hit
 * delays. While isShocking is set, each frame counts down those delays, grows the ring and hides
 * it at the damage radius. init must run first so that shockRange.y holds the emitter's damage
 * radius.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShockWave : MonoBehaviour {

	public ShockWaveEmitter emitter;

	public Vector2 shockRange;
	/*shockRange.x 表示射击源的半径
	 * shockRange.y 表示最终伤害的半径，shockRange.y = emitter.property_damageRadius
	 * */
	public float shockSpeed;

	public bool clickToShock = false;
	public bool isShocking;

	float timeFlag = 0f;

	/// <summary>
	/// Converts metres to localScale, so a 15 m radius gives a scale of 3.
	/// </summary>
	float factorMeterToScale = 0.2f;	//scale * factor == 米制

	public Transform[] otherWaves; // 其他波浪

	#region private properties
	List<float> timeDelayList = new List<float>();
	List<Zombie> zombiesToHit = new List<Zombie>();
	#endregion

	#region API functions
	// 只调用一次
	public void init() {
		shockRange = new Vector2(shockRange.x, emitter.property_damageRadius);
	}

	public void setToHitZombies() {
		zombiesToHit.Clear();
		timeDelayList.Clear();
		List<Zombie> zombies = MonoInstance<ZombieListGetter>.instance.getRangeZombies(shockRange.y);
		foreach(Zombie zombie in zombies) {
			// The delay is the distance past the start radius divided by the speed. For example, a
			// zombie 11 m away with x = 1 and speed 5 is hit after 2 s. A zombie inside the start
			// radius gets a negative delay and is hit on the first countdown.
			float time = (zombie.getPos().magnitude - shockRange.x) / shockSpeed;
			zombiesToHit.Add(zombie);
			timeDelayList.Add(time);
		}
	}
	#endregion

	#region Unitiy API
	void Start () {
		this.GetComponent<Renderer>().enabled = false;
	}
	
	void Update () {
		if(this.clickToShock) {
			this.clickToShock = false;
			this.isShocking = true;
			this.GetComponent<Renderer>().enabled = true;
			this.transform.localScale = new Vector3(this.shockRange.x * factorMeterToScale, 1, this.shockRange.x * factorMeterToScale);
			for (int i = 0; i < otherWaves.Length; i++)
			{
				otherWaves[i].localScale = new Vector3(this.shockRange.x * factorMeterToScale, 1, this.shockRange.x * factorMeterToScale);
			}
			this.transform.GetComponent<Renderer>().sharedMaterial.color = Color.white;

			this.setToHitZombies();

			this.timeFlag = 0;
		}

		if(this.isShocking) {
			//开始伤害
			updateHitZombie();
			if(this.transform.localScale.x < shockRange.y * factorMeterToScale) {

				// The radius grows by shockSpeed metres per second, the same rate used for the hit
				// delays, so damage lands as the ring passes.
				this.transform.localScale += Vector3.one * this.shockSpeed *  factorMeterToScale * Time.deltaTime;
				timeFlag += Time.deltaTime;

                for (int i = 0; i < otherWaves.Length;i++ )
				{
                    // Each extra wave starts 0.3 s after the one before it: wave 0 at 0.3 s, wave
                    // 1 at 0.6 s.
                    if(timeFlag > 0.3f*(i+1))
					{
						otherWaves[i].localScale += Vector3.one * this.shockSpeed * factorMeterToScale * Time.deltaTime;
					}
				}

				// Fading starts within shockSpeed/2 metres of the damage radius and removes 2
				// alpha per second.
				if (this.transform.localScale.x > (this.shockRange.y - this.shockSpeed/2f) * factorMeterToScale)
					this.transform.GetComponent<Renderer>().sharedMaterial.color = new Color(this.transform.GetComponent<Renderer>().sharedMaterial.color.r, this.transform.GetComponent<Renderer>().sharedMaterial.color.g, this.transform.GetComponent<Renderer>().sharedMaterial.color.b, this.transform.GetComponent<Renderer>().sharedMaterial.color.a - 2f * Time.deltaTime);
			}
            else
            {
                this.GetComponent<Renderer>().enabled = false;
				this.isShocking = false;
            }
		}
	}
	#endregion

	#region internal functions
	public void updateHitZombie() {
		// Walks backwards so that RemoveAt keeps both lists aligned and skips no entry.
		for(int i = zombiesToHit.Count - 1 ; i >= 0; i--) {
			timeDelayList[i] -= Time.deltaTime;
			if(timeDelayList[i] < 0) {
				zombiesToHit[i].onShockWaveHit(emitter.property_damage, emitter.property_controlTime);
				timeDelayList.RemoveAt(i);
				zombiesToHit.RemoveAt(i);
			}
		}
	}
	#endregion
}
