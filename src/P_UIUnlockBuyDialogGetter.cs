/*
 * Holds the unlock dialog's inspector references: its buttons, price and title labels, car and
 * weapon panels and icons.
 */
using UnityEngine;

public class P_UIUnlockBuyDialogGetter : MonoBehaviour
{
	public GameObject btUnlock_Buy;
	public GameObject btLater;
	public UILabel price;
	public GameObject carobj;
	public GameObject weaponobj;
	public UISprite iconcar;
	public UISprite icontitle;
	public UILabel txtUnlock_BuyTitle;
	public GameObject tempObj;

	public GameObject Cancelbt;
}
