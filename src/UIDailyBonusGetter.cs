/*
 * Wires the claim and cancel buttons to the UIDailyBonus singleton when the prefab wakes, and
 * unhooks them when it is destroyed.
 */
using UnityEngine;

public class UIDailyBonusGetter : MonoBehaviour {
	
	public GameObject btClaim;
	public GameObject btcancel;
	public Transform[] posList;
	public UILabel[] collecttext;
	public GameObject[] bonusContainerList;
	public GameObject currentBonusContainer;
	public UISprite[] spriteDaylList;
	public UISprite spriteCurrentDay;
	public Texture claimedDayTexture;
	public Texture unclaimedDayTexture;
	public UILabel txtCurrentMoneyAdd;
	
	
	private void Awake ()
	{
		// UIDailyBonus.instance must already be set; that holds when its Awake ran before it
		// created this prefab.
		UIBase.AddBtnDelegateEvent(btClaim, new UIEventListener.VoidDelegate(UIDailyBonus.instance.BonusClick));
		UIBase.AddBtnDelegateEvent(btcancel, new UIEventListener.VoidDelegate(UIDailyBonus.instance.CancelClick));
	}
	
	private void OnDestroy ()
	{
		// Skips removal if the singleton was destroyed first.
		if (UIDailyBonus.instance == null)
		{
			return;
		}
		UIBase.RemoveBtnDelegateEvent(btClaim, new UIEventListener.VoidDelegate(UIDailyBonus.instance.BonusClick));
		UIBase.RemoveBtnDelegateEvent(btcancel, new UIEventListener.VoidDelegate(UIDailyBonus.instance.CancelClick));
	}
}
