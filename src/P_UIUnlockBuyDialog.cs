/*
 * Shows an offer to unlock or buy an item. showDialog and showDialogAdd store the price, item kind
 * and related values, attach the caller's handler to the dialog buttons and switch the UI to this
 * dialog; UnlockDestoryShowDialog detaches it. On show the title text is rebuilt from the stored
 * values, while refreshicon sets the car or weapon icons and price label for showDialogAdd.
 */
using UnityEngine;

public class P_UIUnlockBuyDialog : UIDialogBase
{
	public P_UIUnlockBuyDialogGetter uiGetter;

	MyButton.ButtonEvent cancelEvent;
	public static P_UIUnlockBuyDialog instance;
	int oldPrice;
	int price;
	MyButton.ButtonEvent sureEvent;
	int unlockMission;
	bool iscar;
	int index;

	/// <summary>
	/// The first instance is kept; a duplicate only logs.
	/// </summary>
	protected void Awake()
	{
		if (P_UIUnlockBuyDialog.instance != null && P_UIUnlockBuyDialog.instance != this)
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}
		else
		{
			P_UIUnlockBuyDialog.instance = this;
		}
	}

	protected override void internalCreateUI()
	{
		GameObject window = creator.createUI(transform, prefabName);
		if (window != null)
		{
			uiGetter = window.GetComponent<P_UIUnlockBuyDialogGetter>();
		}
	}

	protected override MonoBehaviour internalGetUIGetter()
	{
		return uiGetter;
	}

	protected override void internalSetUIGetterNull()
	{
		uiGetter = null;
	}

	public override void onButtonClick(MyButton bt)
	{
		base.onButtonClick(bt);

		if (bt == uiGetter.btLater)
		{
			if (cancelEvent != null)
			{
				cancelEvent.Invoke(bt);
			}
		}
		else if (bt == uiGetter.btUnlock_Buy)
		{
			if (sureEvent != null)
			{
				sureEvent.Invoke(bt);
			}
		}
	}

	protected void OnDestroy()
	{
		P_UIUnlockBuyDialog.instance = null;
	}

	void refreshTitle()
	{
		if (uiGetter != null)
		{
			// The '\n' splits the title: the mission line first, then the price line with the
			// original price in parentheses.
			object[] args = new object[]{GameTextDes.Instance.text_complete_mission," ",this.unlockMission," ",GameTextDes.Instance.text_complete_end
				                        ,'\n',GameTextDes.Instance.text_spend,this.price,GameTextDes.Instance.text_get_immed,
				                        "( "+GameTextDes.Instance.text_initial_price+": ",this.oldPrice,")"};
			this.uiGetter.txtUnlock_BuyTitle.text = string.Concat(args);  
			
			// Sprite "06" is used for cars and "07" for everything else, matching refreshicon.
			if(iscar)
			{
				this.uiGetter.icontitle.spriteName = "06";
			}
			else
			{
				this.uiGetter.icontitle.spriteName = "07";
			}
			// tempObj is hidden whenever the title is rebuilt.
			this.uiGetter.tempObj.SetActive(false);
		}
	}
	
	public override void show()
	{
		base.show();
		refreshTitle();
	}

	void refreshicon()
	{
		if (uiGetter != null)
		{
			if (iscar)
			{
				uiGetter.carobj.SetActive (true);
				uiGetter.weaponobj.SetActive (false);
				uiGetter.icontitle.spriteName = "06";

				// Indexes 1 to 4 pick a car icon; any other index leaves the previous sprite.
				switch (index)
				{
					case 1:
						uiGetter.iconcar.spriteName = "icon_car4";
						break;
					case 2:
						uiGetter.iconcar.spriteName = "icon_car2";
						break;
					case 3:
						uiGetter.iconcar.spriteName = "icon_car3";
						break;
					case 4:
						uiGetter.iconcar.spriteName = "icon_car5";
						break;
				}
			}
			else
			{
				uiGetter.carobj.SetActive (false);
				uiGetter.weaponobj.SetActive (true);
				uiGetter.icontitle.spriteName = "07";
			}
		}
		uiGetter.price.text = price.ToString ();
	}

	/// <summary>
	/// Unlike showDialog, this does not add e to Cancelbt and does not set unlockMission or
	/// oldPrice, so the title keeps values from an earlier call; the icons and the price label are
	/// refreshed for the given item.
	/// </summary>
	public void showDialogAdd(int _price, bool _iscar, int _index, UIEventListener.VoidDelegate e)
	{
		UIBase.AddBtnDelegateEvent(this.uiGetter.btUnlock_Buy, e);
		UIBase.AddBtnDelegateEvent(this.uiGetter.btLater, e);

		price = _price;
		
		iscar = _iscar;
		index = _index;
		
		MonoInstance<UISwitcher>.instance.changeUI(this);
		refreshicon();
	}
	
	/// <summary>
	/// The values are stored before changeUI, so the title built on show reads them.
	/// </summary>
	public void showDialog(bool _iscar, int _unlockMission, int _price, int _oldPrice, UIEventListener.VoidDelegate e)
	{
		UIBase.AddBtnDelegateEvent(this.uiGetter.btUnlock_Buy, e);
		UIBase.AddBtnDelegateEvent(this.uiGetter.btLater, e);
		UIBase.AddBtnDelegateEvent(this.uiGetter.Cancelbt, e);

		unlockMission = _unlockMission;
		price = _price;
		oldPrice = _oldPrice;
		
		iscar = _iscar;
		
		MonoInstance<UISwitcher>.instance.changeUI(this);
	}

	/// <summary>
	/// Pass the same delegate given to showDialog or showDialogAdd so it comes off the buy and
	/// later buttons.
	/// </summary>
	public void UnlockDestoryShowDialog(UIEventListener.VoidDelegate e)
	{
		UIBase.RemoveBtnDelegateEvent(this.uiGetter.btUnlock_Buy, e);
		UIBase.RemoveBtnDelegateEvent(this.uiGetter.btLater, e);
	}
}
