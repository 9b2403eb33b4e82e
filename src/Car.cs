using UnityEngine;

/// <summary>
/// The player's parked car at the world origin, facing +z: its health (healFlag, up to
/// property_health) that attacking zombies wear down, and the places round it where zombies stand to
/// attack, attackPosCount on each side.
/// </summary>
public class Car : MonoInstance<Car>
{
	public float property_health = 1000;
	public float healFlag = 1000;
	public bool hasDie = false;

	/// <summary>
	/// Half the car's width (x) and length (z) in metres; attackers stand attackDistance outside it.
	/// </summary>
	public Vector2 halfSize = new Vector2(1.2f, 2.5f);
	public float attackDistance = 0.8f;
	public int attackPosCount = 3;
	public float attackPosSpace = 1.0f;

	private bool[,] attackPosOccupied;

	public void addHealth(float health)
	{
		healFlag = Mathf.Min(healFlag + health, property_health);
		UIPlaying.instance.updateHealth(healFlag, property_health);
	}

	/// <summary>
	/// Unit vector from the car toward that side.
	/// </summary>
	public static Vector3 getDirectionVector(CarDirection direction)
	{
		switch (direction)
		{
		case CarDirection.FORWARD:
			return Vector3.forward;
		case CarDirection.RIGHT:
			return Vector3.right;
		case CarDirection.BACK:
			return Vector3.back;
		case CarDirection.LEFT:
			return Vector3.left;
		default:
			return Vector3.zero;
		}
	}

	/// <summary>
	/// Where an attacker stands: slots side by side along that side of the car, the middle one first.
	/// </summary>
	public Vector3 getAttackPos(CarDirection direction, int index)
	{
		Vector3 dir = getDirectionVector(direction);
		Vector3 side = new Vector3(dir.z, 0, -dir.x);
		float distance = (dir.x != 0 ? halfSize.x : halfSize.y) + attackDistance;
		float offset = (index - (attackPosCount - 1) * 0.5f) * attackPosSpace;
		return dir * distance + side * offset;
	}

	public bool hasDamaged()
	{
		return healFlag < property_health;
	}

	private void initAttackPos()
	{
		if (attackPosOccupied == null || attackPosOccupied.GetLength(1) != attackPosCount)
		{
			attackPosOccupied = new bool[4, attackPosCount];
		}
	}

	/// <summary>
	/// A free attack place on that side, or -1 when all are taken.
	/// </summary>
	public int occupyAttackPos(CarDirection direction)
	{
		initAttackPos();
		if (direction == CarDirection.NULL)
			return -1;

		int middle = attackPosCount / 2;
		for (int i = 0; i < attackPosCount; i++)
		{
			// middle, then alternately right and left of it
			int index = middle + ((i % 2 == 1) ? (i + 1) / 2 : -(i / 2));
			if (index >= 0 && index < attackPosCount && !attackPosOccupied[(int)direction, index])
			{
				attackPosOccupied[(int)direction, index] = true;
				return index;
			}
		}
		return -1;
	}

	/// <summary>
	/// A zombie's attack or explosion: the health falls, the screen flashes blood and, when the health
	/// is gone, the game is over.
	/// </summary>
	public void onAttacked(float damage, CarDirection fromDirection)
	{
		GameStateController owner = MonoInstance<GameStateController>.instance;
		if (hasDie || owner.hasOver)
			return;

		healFlag = Mathf.Max(healFlag - damage, 0);
		UIPlaying.instance.updateHealth(healFlag, property_health);
		UIPlaying.instance.flashScreenBlood();
		MonoInstance<Warning>.instance.showWarning(fromDirection);
		MonoInstance<TutorialController>.instance.onGunnerCarDamage(healFlag / property_health);

		if (healFlag <= 0)
		{
			hasDie = true;
			owner.onGameOver(false);
		}
	}

	public void releaseAttackPos(CarDirection direction, int index)
	{
		initAttackPos();
		if (direction != CarDirection.NULL && index >= 0 && index < attackPosCount)
		{
			attackPosOccupied[(int)direction, index] = false;
		}
	}

	public void reset()
	{
		healFlag = property_health;
		hasDie = false;
		UIPlaying.instance.updateHealth(healFlag, property_health);
	}

	private void Start()
	{
		initAttackPos();
		reset();
	}
}
