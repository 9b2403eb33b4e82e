using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A place where zombies come out toward one side of the car (toCarDirection): each createZombies
/// call lets out its amount of zombies evenly over its create time, near the creator, on their way
/// along pathPoints to the car. It tells ZombieWave when it has let all out.
/// </summary>
public class ZombieCreator : MonoBehaviour
{
	private class CreateJob
	{
		public int zombieType;
		public float[] subZombieProbabilityList;
		public int remainAmounts;
		public float interval;
		public float timeFlag;
	}

	private static ObjectType[] zombieObjectTypes = new ObjectType[] { ObjectType.ZOMBIE_L1, ObjectType.ZOMBIE_L2, ObjectType.ZOMBIE_L3 };

	public int ID;
	public CarDirection toCarDirection = CarDirection.FORWARD;
	public Transform[] pathPoints;

	/// <summary>
	/// Zombies come out within this many metres of the creator, across its way to the car.
	/// </summary>
	public float createWidth = 4.0f;

	public bool isCreating = false;

	private List<CreateJob> jobList = new List<CreateJob>();

	private void createOne(CreateJob job)
	{
		Vector3 toCar = -transform.position;
		toCar.y = 0;
		Vector3 side = new Vector3(toCar.z, 0, -toCar.x).normalized;
		Vector3 pos = new Vector3(transform.position.x, 0, transform.position.z) + side * Random.Range(-createWidth, createWidth) * 0.5f;

		GameObject zombieObj = MonoInstance<FactoryController>.instance.create(zombieObjectTypes[Mathf.Clamp(job.zombieType, 0, zombieObjectTypes.Length - 1)], pos);
		if (zombieObj == null)
			return;

		int subType = 0;
		if (job.subZombieProbabilityList != null && job.subZombieProbabilityList.Length > 1)
		{
			subType = MathHelper.getRandomByProbalility(job.subZombieProbabilityList);
		}

		if (toCar.sqrMagnitude > 0.0001f)
		{
			zombieObj.transform.rotation = Quaternion.LookRotation(toCar);
		}
		zombieObj.GetComponent<Zombie>().init(this, subType);

		ZombieWave wave = MonoInstance<ZombieWave>.instance;
		wave.hasCreatedAmounts++;
		UIPlaying.instance.refreshWaveProgress(wave.currentWaveTotal, wave.currentWaveAmounts, wave.hasCreatedAmounts);
	}

	/// <summary>
	/// zombieType 0, 1, 2 are levels 1 to 3; the sub type weights pick each level 1 zombie's subType.
	/// </summary>
	public void createZombies(int zombieType, float[] subZombieProbabilityList, int amounts, float totalCreateTime)
	{
		if (amounts <= 0)
			return;

		CreateJob job = new CreateJob();
		job.zombieType = zombieType;
		job.subZombieProbabilityList = subZombieProbabilityList;
		job.remainAmounts = amounts;
		job.interval = amounts > 1 ? totalCreateTime / (amounts - 1) : 0;
		// the first zombie comes out at once
		job.timeFlag = job.interval;
		jobList.Add(job);
		isCreating = true;
	}

	public int getWillCreateAmounts()
	{
		int amounts = 0;
		foreach (CreateJob job in jobList)
		{
			amounts += job.remainAmounts;
		}
		return amounts;
	}

	private void Update()
	{
		if (!isCreating)
			return;

		GameStateController owner = MonoInstance<GameStateController>.instance;
		if (owner.isPauseCreateZombie || owner.hasOver)
			return;

		for (int i = jobList.Count - 1; i >= 0; i--)
		{
			CreateJob job = jobList[i];
			job.timeFlag += Time.deltaTime;
			while (job.remainAmounts > 0 && job.timeFlag >= job.interval)
			{
				job.timeFlag -= job.interval;
				job.remainAmounts--;
				createOne(job);
			}
			if (job.remainAmounts <= 0)
			{
				jobList.RemoveAt(i);
			}
		}

		if (jobList.Count == 0)
		{
			isCreating = false;
			MonoInstance<ZombieWave>.instance.onCreatorOver(ID);
		}
	}
}
