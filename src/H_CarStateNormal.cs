using UnityEngine;

public class H_CarStateNormal : State<H_Car>
{
	private static H_CarStateNormal instance;

	private H_CarStateNormal()
	{
	}

	public static H_CarStateNormal getInstance()
	{
		if (instance == null)
		{
			instance = new H_CarStateNormal();
		}
		return instance;
	}

	/// <summary>
	/// Back on four wheels with the pivot in the middle; hanging zombies shake again.
	/// </summary>
	public override void enter(H_Car owner)
	{
		owner.setPivot(CarPivotType.MIDDLE);
		owner.shakeHelper.localRotation = Quaternion.identity;
		owner.setWheelSpringState(true, true);
		owner.setWheelSpringState(false, true);
		owner.isUpdateShakeTurn = true;
	}
}
