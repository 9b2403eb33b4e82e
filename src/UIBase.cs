/*
 * Base class for screens that load a companion getter object, initialize its widgets and buttons,
 * and switch it in and out with show and hide animations. Start or showImp creates the getter
 * through the virtual pair internalCreateUI and internalGetUIGetter, and the first load runs
 * onInternalUIInit once, guarded by hasInit. show and hide start every animation in
 * showHideAnimList and report completion to UISwitcher.instance. They report directly when there
 * are no animations, or after the last one finishes. Static helpers add and remove UIEventListener
 * handlers on buttons, with a duplicate check by method name for click handlers only.
 */
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;
using System;

public class UIBase : MonoBehaviour
{
	public delegate void OnUIInitMethod(UIBase ui);

	public CommonUISwitchAnimType defaultSwitchType;
	public bool willDestroy = false;
	public bool isClearUIStack = false;
    public bool isLoadAtStart = true;
    public bool isAddToUIStack = true;
	
	/// <summary>
	/// Assigned from outside, not filled by genAllWidgets; hide and onInternalUIInit both iterate
	/// it.
	/// </summary>
	public UIWidgets[] allWidgets;
	public MyButton[] allButtons;
	public bool isDialog;
	public OnUIInitMethod onUIInit;
	public UIShowHideAnimBase[] showHideAnimList;
	/// <summary>
	/// Added to each widget's z position during init and again by every setUIDepth call.
	/// </summary>
	public int uiDepth = 0;
	/// <summary>
	/// These three forwards are set by registerExternalButtonEvent, and each call replaces the
	/// previous handlers rather than combining with them.
	/// </summary>
	protected MyButton.ButtonEvent onExternalButtonClick;
	protected MyButton.ButtonEvent onExternalButtonDown;
	protected MyButton.ButtonEvent onExternalButtonUp;
	protected UICreator creator = new UICreator();

	/// <summary>
	/// Set once onInternalUIInit has run, and cleared by hideImp when the getter is destroyed so
	/// the next show runs init again.
	/// </summary>
	protected bool hasInit = false;
	
	/// <summary>
	/// Filled by genAllWidgets or genAllBtns and used by the input enable and disable methods; it
	/// stays null until one of them runs.
	/// </summary>
	public UIButton[] allUIButtons = null;

	public void acceptInput()
	{
        SetAllBtnsEnale(true);
	}

    /// <summary>
    /// Enables or disables each button's collider and, in both cases, resets any TweenColor on it
    /// to its start. Null entries are skipped, and a null array does nothing.
    /// </summary>
    private void SetAllBtnsEnale(bool _enable)
    {
        if (allUIButtons != null)
        {
            foreach (UIButton bt in allUIButtons)
            {
                if (bt != null && bt.collider != null)
                {
                    bt.collider.enabled = _enable;
                }

                if (bt != null && bt.transform.GetComponent<TweenColor>() != null)
                {
                    bt.transform.GetComponent<TweenColor>().ResetToBeginning();
                }
            }
        }
    }

	/// <summary>
	/// Disabling the component stops Unity from calling this object's Update. Start does this
	/// first, so subclasses must call enableUpdate to get per-frame updates.
	/// </summary>
	public virtual void disableUpdate()
	{
		enabled = false;
	}
	
	public virtual void enableUpdate()
	{
		enabled = true;
	}

	public void extraAcceptInput()
	{
        SetAllBtnsEnale(true);
	}
	
	public void extraIgnoreInput()
	{
        SetAllBtnsEnale(false);
	}
	
	/// <summary>
	/// Collects only UIButton components, including those on inactive children because of the true
	/// argument; allWidgets is not touched.
	/// </summary>
	protected virtual void genAllWidgets()
	{
		allUIButtons = this.GetComponentsInChildren<UIButton>(true);
	}

	public virtual void genAllBtns()
	{
		allUIButtons = this.GetComponentsInChildren<UIButton>(true);
	}

	/// <summary>
	/// Notifies every widget, then starts the hide animations. With no animations UISwitcher is
	/// told at once and the virtual onHideOver is skipped; that method runs only when the
	/// animations complete.
	/// </summary>
	public virtual void hide()
	{
		if(GameController.isLog) Debug.Log(this.name + " hide");
		foreach(UIWidgets wi in allWidgets)
		{
			wi.onHide();
		}
		
		if(!startHideAnim())
		{
			UISwitcher.instance.onHideOver(this);
		}
	}

	/// <summary>
	/// With willDestroy set, the getter reference is cleared, the created object destroyed and
	/// hasInit reset, so the next showImp creates and initializes a fresh getter. Otherwise the
	/// getter is only deactivated and kept.
	/// </summary>
	public virtual void hideImp()
	{
        if (willDestroy)
        {
            internalSetUIGetterNull();
            creator.desdroyUI();
            hasInit = false;
        }
        else
        {
            SetUIGetterActive(internalGetUIGetter().gameObject, false);
        }
	}

	public void ignoreInput()
	{
        SetAllBtnsEnale(false);
	}
	
	protected virtual void internalCreateUI()
	{
	}
	
    protected virtual string internalGetPrefabeName()
	{	
		// Example: an object named UIShop yields UI/UIShopGetter.
		return "UI/" + this.name + "Getter";
	}
	
	/// <summary>
	/// Subclasses return their loaded getter. Null means it is not created yet, which makes showImp
	/// and Start call internalCreateUI.
	/// </summary>
	protected virtual MonoBehaviour internalGetUIGetter()
	{
        return null;
	}

	protected virtual void internalSetUIGetterNull()
	{
	}

	public virtual void onButtonClick(MyButton bt)
	{
		if(onExternalButtonClick != null)
			onExternalButtonClick(bt);
	}
	
	public virtual void onButtonDown (MyButton bt)
	{
		if(onExternalButtonDown != null)
			onExternalButtonDown(bt);
	}

	public virtual void onButtonUp (MyButton bt)
	{
		if(onExternalButtonUp != null)
			onExternalButtonUp(bt);
	}

	protected virtual void onHideOver()
	{
		UISwitcher.instance.onHideOver(this);
	}
	
	/// <summary>
	/// Order matters: every widget runs init before any widget runs postInit, then onUIInit is
	/// called, and only after that are button events registered.
	/// </summary>
	protected virtual void onInternalUIInit()
	{
		genAllWidgets();
		
		foreach(UIWidgets wi in allWidgets)
		{
            wi.init();
            // Shifts each widget's z by uiDepth; with uiDepth 2, a widget at z 10 moves to z 12.
            wi.transform.position = new Vector3(wi.transform.position.x, wi.transform.position.y, wi.transform.position.z + uiDepth);
        }
        foreach (UIWidgets wi in allWidgets)
        {
            wi.postInit();
        }

		if(onUIInit != null)
			onUIInit(this);
		
		if(allButtons !=null){
			foreach(MyButton bt in allButtons)
			{
				registerButtonEvent(bt);
			}
		}
	}
	
	/// <summary>
	/// Called as each animation finishes. It returns while any item in the list is still animating,
	/// so onHideOver fires only after all of them are done.
	/// </summary>
	private void onOneAnimHideOver(UIShowHideAnimBase showHideAnim)
	{
		foreach(UIShowHideAnimBase animItem in showHideAnimList)
		{
			if(animItem.isAnimating())
				return;
		}
		
		onHideOver();     
	}
	
	private void onOneAnimShowOver(UIShowHideAnimBase showHideAnim)
	{		
		foreach(UIShowHideAnimBase animItem in showHideAnimList)
		{
			if(animItem.isAnimating()){
				return;
			}
		}
		
	    onShowOver();  
	}
	
	protected virtual void onShowOver()
	{
		UISwitcher.instance.onShowOver(this);
	}
	
	/// <summary>
	/// Routes the button's down, up and click events to the virtual handlers, which forward to the
	/// external delegates when those are set.
	/// </summary>
	protected virtual void registerButtonEvent(MyButton bt)
	{
		bt.registerButtonDownEvent(onButtonDown);
		bt.registerButtonUpEvent(onButtonUp);
		bt.registerButtonClickEvent(onButtonClick);
	}
	
	public void registerExternalButtonEvent(MyButton.ButtonEvent onClick, MyButton.ButtonEvent onDown, MyButton.ButtonEvent onUp)
	{
		onExternalButtonClick = onClick;
		onExternalButtonDown = onDown;
		onExternalButtonUp = onUp;
	}
	
	/// <summary>
	/// Adds the depth on top of the current z instead of setting an absolute value. If init with
	/// uiDepth 2 put a widget at z 12, setUIDepth(3) moves it to z 15.
	/// </summary>
	public void setUIDepth(int depth)
	{
		uiDepth = depth;
		if(allWidgets != null)
		{
			foreach(UIWidgets wi in allWidgets)
			{
				wi.transform.position = new Vector3(wi.transform.position.x, wi.transform.position.y, wi.transform.position.z + uiDepth);
			}
		}
	}
	
	/// <summary>
	/// Loads and activates the getter, then starts the show animations. With no animations
	/// UISwitcher is told immediately, and the virtual onShowOver is not called.
	/// </summary>
	public virtual void show()
	{	
		if(GameController.isLog) Debug.Log(this.name + " show");
		showImp();
		if( !startShowAnim())
		{	
            UISwitcher.instance.onShowOver(this);
		}	
	}
	
	/// <summary>
	/// Creates the getter on demand. If creation fails it logs and returns before init and
	/// activation, and show still goes on to the animation step.
	/// </summary>
	public virtual void showImp()
	{
		if(internalGetUIGetter() == null)
		{
			float loadStartTime = Time.realtimeSinceStartup;
			if(GameController.isLog) Debug.Log("#" + this.name + " load# start time:"+Time.realtimeSinceStartup);
			
			internalCreateUI();

			if(GameController.isLog) Debug.Log("#" + this.name + " load# end time:" +Time.realtimeSinceStartup + " | load time:" + (Time.realtimeSinceStartup - loadStartTime));
			if(internalGetUIGetter() == null)
			{
				if(GameController.isLogWarning) Debug.LogWarning("fail to create " + this.ToString() + "getter");
				return;
			}
			
		}
		
		if(!hasInit)
		{
			// hasInit is set before onInternalUIInit, so a call back into showImp during init does
			// not run init again.
			hasInit = true;
			onInternalUIInit();
		}

        SetUIGetterActive(internalGetUIGetter().gameObject, true);
	}

    /// <summary>
    /// Getters matched by IsNotRecursively change only their own active flag and leave each child's
    /// flag as it was. All others set the flag on every descendant too.
    /// </summary>
    private void SetUIGetterActive(GameObject _obj, bool _active)
    {
        if (IsNotRecursively(_obj))
        {
            _obj.SetActive(_active);
        }
        else
        {
            _obj.SetActiveRecursively(_active);
        }
    }

    private bool IsNotRecursively(GameObject _obj)
    {
        // Matches by substring, so any name containing one of these three, such as
        // UIMainMenuGetter, takes the non-recursive path.
        if (_obj.name.Contains("UIMainMenu") || _obj.name.Contains("UISureDialogRoad") || _obj.name.Contains("UISureDialogGun"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Turns off per-frame updates, then initializes an existing getter. If there is none and
    /// isLoadAtStart is set, it creates one and leaves it inactive until shown, running init even
    /// if creation failed. With isLoadAtStart off, nothing loads until showImp.
    /// </summary>
    protected void Start()
	{	
        disableUpdate();

		if(internalGetUIGetter() != null)
		{
			if(!hasInit)
			{
				onInternalUIInit();
				hasInit = true;
			}
		}
		else
		{	
			if(isLoadAtStart)
			{
				internalCreateUI();

				if(internalGetUIGetter() == null)
				{
                    if (GameController.isLogWarning) Debug.LogWarning("fail to create " + prefabName );
				}
				else
				{
					SetUIGetterActive(internalGetUIGetter().gameObject, false);
				}

				if(!hasInit)
				{
					onInternalUIInit();
					hasInit = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets each item's completion callback before starting it, so a finish reported during
	/// startHide still reaches onOneAnimHideOver. Returns false for a null or empty list.
	/// </summary>
	protected bool startHideAnim()
	{
		bool hasAnim = false;
		if(showHideAnimList != null)
		{
			foreach(UIShowHideAnimBase animItem in showHideAnimList)
			{
	            animItem.onHideAnimOver = onOneAnimHideOver;
				animItem.startHide();
				hasAnim = true;
			}
		}
		
		return hasAnim;
	}
	
	protected bool startShowAnim()
	{
		bool hasAnim = false;
		if(showHideAnimList != null)
		{
			foreach(UIShowHideAnimBase animItem in showHideAnimList)
			{
				animItem.onShowAnimOver = onOneAnimShowOver;
				animItem.startShow();
				hasAnim = true;
			}
		}
		
		return hasAnim;
	}

    protected string prefabName
    {
        get
        {
            return internalGetPrefabeName();
        }
    }

	//添加按钮事件
	public static void AddBtnDelegateEvent(GameObject _btn, UIEventListener.VoidDelegate _btnDelegate)
	{
		if(_btn == null)
		{
			return;
		}

        if (P_UIUpgrade.instance != null && _btn == P_UIUpgrade.instance.uiGetter.btBuy)
        {
            Debug.Log("3333");
        }

		UIEventListener listener = UIEventListener.Get (_btn);
        // A click handler is added only when no handler with the same method name is already on
        // the button; the press, drag and drop adders below have no such check.
        bool isCanAdd = IsCanAdd(_btn, _btnDelegate);
        if (isCanAdd)
        {
            listener.onClick += _btnDelegate;
        }
	}

    /// <summary>
    /// Compares method names only and ignores target objects, so the same handler method on two
    /// different instances counts as a duplicate and the second is not added.
    /// </summary>
    private static bool IsCanAdd(GameObject _btn, Delegate _del)
    {
        bool _isCanAdd = true;

        if (UIEventListener.Get(_btn).onClick == null)
        {
            return _isCanAdd;
        }

        //得到这个消息的所有事件
        Delegate[] allEntryList = UIEventListener.Get(_btn).onClick.GetInvocationList();
        foreach (Delegate item in allEntryList)
        {
            if (item.Method.Name.Equals(_del.Method.Name))
            {
                _isCanAdd = false;
                return _isCanAdd;
            }
        }

        return _isCanAdd;
    }

	//移除某个按钮的某个事件
	public static void RemoveBtnDelegateEvent(GameObject _btn, UIEventListener.VoidDelegate _btnDelegate)
	{
		if(_btn == null)
		{
			return;
		}

		UIEventListener listener = UIEventListener.Get (_btn);
		// Standard delegate removal drops the last entry with a matching target and method, and
		// does nothing if the handler is not present.
		listener.onClick -= _btnDelegate;
	}



	public static void AddBtnDelegateEvent(GameObject _btn, UIEventListener.BoolDelegate _btnDelegate)
	{
		if(_btn == null)
		{
			return;
		}
		
		UIEventListener listener = UIEventListener.Get (_btn);
		// There is no duplicate check, so adding the same handler twice makes it run twice per
		// press.
		listener.onPress += _btnDelegate;
	}
	
	//移除某个按钮的某个事件
	public static void RemoveBtnDelegateEvent(GameObject _btn, UIEventListener.BoolDelegate _btnDelegate)
	{
		if(_btn == null)
		{
			return;
		}
		
		UIEventListener listener = UIEventListener.Get (_btn);
		listener.onPress -= _btnDelegate;
	}

    public static void AddBtnDragDelegateEvent(GameObject _btn, UIEventListener.VectorDelegate _btnDelegate)
    {
        if (_btn == null)
        {
            return;
        }

        UIEventListener listener = UIEventListener.Get(_btn);
        listener.onDrag += _btnDelegate;
    }

    public static void RemoveDragBtnDelegateEvent(GameObject _btn, UIEventListener.VectorDelegate _btnDelegate)
    {
        if (_btn == null)
        {
            return;
        }

        UIEventListener listener = UIEventListener.Get(_btn);
        listener.onDrag -= _btnDelegate;
    }

    //drop Object event
    public static void AddBtnDropDelegateEvent(GameObject _btn, UIEventListener.ObjectDelegate _btnDelegate)
    {
        if (_btn == null)
        {
            return;
        }

        UIEventListener listener = UIEventListener.Get(_btn);
        listener.onDrop += _btnDelegate;
    }


    public static void RemoveDropBtnDelegateEvent(GameObject _btn, UIEventListener.ObjectDelegate _btnDelegate)
    {
        if (_btn == null)
        {
            return;
        }

        UIEventListener listener = UIEventListener.Get(_btn);
        listener.onDrop -= _btnDelegate;
    }

    //得到按钮上所有的事件方法
    public static List<UIEventListener.VoidDelegate> GetEventList(GameObject _obj)
    {
        // Returns an empty list when the button has no click handlers, otherwise the handlers in
        // invocation order. The list is a new copy, so changing it does not change the button's
        // handlers.
        List<UIEventListener.VoidDelegate> _allEntryList = new List<UIEventListener.VoidDelegate>();
        Debug.Log("_obj===" + _obj + ",listener ==" + UIEventListener.Get(_obj));
        if (UIEventListener.Get(_obj).onClick == null)
        {
            return _allEntryList;
        }

        //得到这个消息的所有事件
        Delegate[] allEntryList = UIEventListener.Get(_obj).onClick.GetInvocationList();
        for (int i = 0; i < allEntryList.Length; i++)
        {
            _allEntryList.Add((UIEventListener.VoidDelegate)allEntryList[i]);
        }

        return _allEntryList;
    }
}
