/*
 * Instance helpers that add or remove a click handler on a button through UIEventListener, and do
 * nothing for a null button.
 */
using UnityEngine;

public class UIBaseEvent
{

    #region system method
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    #region button event
    //添加按钮事件
    protected void AddBtnDelegateEvent(GameObject _btn, UIEventListener.VoidDelegate _btnDelegate)
    {
        if (_btn == null)
        {
            return;
        }

        UIEventListener listener = UIEventListener.Get(_btn);
        // Unlike UIBase.AddBtnDelegateEvent, this has no duplicate check, so adding a handler
        // twice means two calls per click.
        listener.onClick += _btnDelegate;
    }

    //移除某个按钮的某个事件
    protected void RemoveBtnDelegateEvent(GameObject _btn, UIEventListener.VoidDelegate _btnDelegate)
    {
        if (_btn == null)
        {
            return;
        }

        UIEventListener listener = UIEventListener.Get(_btn);
        listener.onClick -= _btnDelegate;
    }
    #endregion
}
