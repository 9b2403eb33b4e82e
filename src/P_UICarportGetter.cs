/*
 * Holds the carport window's inspector references: four buttons, three can-buy badges and their
 * count labels.
 */
using UnityEngine;

public class P_UICarportGetter:MonoBehaviour
{
	public GameObject btPlay;
	public GameObject btUpgradeCar;
	public GameObject btUpgradeGun;
	public GameObject btUpgradeRocket;

	public GameObject ojCanBuyNum_Car;
	public GameObject ojCanBuyNum_Gun;
	public GameObject ojCanBuyNum_Rocket;

	public UILabel txtCanBuyNum_Car;
	public UILabel txtCanBuyNum_Gun;
	public UILabel txtCanBuyNum_Rocket;
}
