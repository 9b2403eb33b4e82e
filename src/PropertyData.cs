using UnityEngine;

/// <summary>
/// Builds the property of a car, gun or rocket from its type and the per-property upgrade levels
/// (one line of GameController's level lists). Weapon rows come from Resources/gunData.txt and
/// Resources/rocketData.txt, one group per weapon and one row per level (0 to MAX_LV_ITEM); each
/// property is read from the row of its own level.
/// </summary>
public class PropertyData {

	private const string GUN_DATA_NAME = "gunData";
	private const string GUN_FLAG_NAME = "gun";
	private const string ROCKET_DATA_NAME = "rocketData";
	private const string ROCKET_FLAG_NAME = "rocket";

	private static WeaponProperty[,] gunDataList;
	private static WeaponProperty[,] rocketDataList;

	/// <summary>
	/// Indexed by car type. Durability, gravity and alerter levels (carLevelList columns 0-2) add
	/// their step to these bases.
	/// </summary>
	private static int[] carHealthList = { 2, 3, 4, 5, 6 };
	private static float[] carWeightList = { 1f, 1.2f, 1.4f, 1.7f, 2f };
	private const float CAR_WEIGHT_STEP = 0.1f;
	private static int[] carDamageList = { 1, 1, 2, 2, 3 };
	/// <summary>
	/// Not upgradeable: the garage shows car type + 1 as the nitro level.
	/// </summary>
	private static int[] carSpeedUpAmountsList = { 1, 2, 3, 4, 5 };

	public static CarProperty getAllCarProperty(int carIndex, int[] levelList) {
		CarProperty property = new CarProperty();
		property.H_health = carHealthList[carIndex] + levelList[0];
		property.H_weight = carWeightList[carIndex] + levelList[1] * CAR_WEIGHT_STEP;
		property.H_damage = carDamageList[carIndex] + levelList[2];
		property.speedUpAmounts = carSpeedUpAmountsList[carIndex];
		return property;
	}

	public static WeaponProperty getAllGunProperty(int gunIndex, int[] levelList) {
		if (gunDataList == null) {
			gunDataList = WeaponDataParser.parse(GUN_DATA_NAME, GUN_FLAG_NAME);
		}
		return getAllWeaponProperty(gunDataList, gunIndex, levelList);
	}

	public static WeaponProperty getAllRocketProperty(int rocketIndex, int[] levelList) {
		if (rocketDataList == null) {
			rocketDataList = WeaponDataParser.parse(ROCKET_DATA_NAME, ROCKET_FLAG_NAME);
		}
		return getAllWeaponProperty(rocketDataList, rocketIndex, levelList);
	}

	/// <summary>
	/// levelList columns follow WeaponProperty's field order: amounts, magazineSize, damage,
	/// damgeRadius, attackRange, rate, accuracy, controlTime.
	/// </summary>
	private static WeaponProperty getAllWeaponProperty(WeaponProperty[,] dataList, int index, int[] levelList) {
		WeaponProperty property = new WeaponProperty();
		property.amounts = dataList[index, getLevel(dataList, levelList, 0)].amounts;
		property.magazineSize = dataList[index, getLevel(dataList, levelList, 1)].magazineSize;
		property.damage = dataList[index, getLevel(dataList, levelList, 2)].damage;
		property.damgeRadius = dataList[index, getLevel(dataList, levelList, 3)].damgeRadius;
		property.attackRange = dataList[index, getLevel(dataList, levelList, 4)].attackRange;
		property.rate = dataList[index, getLevel(dataList, levelList, 5)].rate;
		property.accuracy = dataList[index, getLevel(dataList, levelList, 6)].accuracy;
		property.controlTime = dataList[index, getLevel(dataList, levelList, 7)].controlTime;
		return property;
	}

	private static int getLevel(WeaponProperty[,] dataList, int[] levelList, int propertyIndex) {
		return Mathf.Clamp(levelList[propertyIndex], 0, dataList.GetLength(1) - 1);
	}
}
