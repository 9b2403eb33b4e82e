/*
 * A generic state machine that forwards button events, back and home presses, telegrams and
 * per-frame updates to the current State for its owner. initState sets the first state, calling
 * enter without any exit, and clears the history. changeState exits the old state, enters the new
 * one, records the old one for backToPreState and resets timeInState. Every handler does nothing
 * until a state is set.
 */
using UnityEngine;
using System;

public class StateMachine<T>
{
    private T owner;

    /// <summary>
    /// Holds one step of history. After backToPreState it holds the state just left, so repeated
    /// calls toggle between two states.
    /// </summary>
    private State<T> preState;
    private State<T> currentState;
    public float timeInState;

    public StateMachine(T _owner)
    {
        owner = _owner;
        currentState = null;
        preState = null;
    }

    public void backToPreState()
    {
        // This only logs. changeState then refuses an equal state with a warning, and it refuses a
        // null preState, as left by initState, with an error.
        if (preState == currentState)
        {
            Debug.LogError("prestate == currentState");
        }

        changeState(preState);
    }

    public void changeState(State<T> newState)
    {
        if (newState == null)
        {
            Debug.LogError("null state");
            return;
        }

        // Re-selecting the current state runs no exit or enter, and timeInState keeps counting.
        if (newState == currentState)
        {
            Debug.LogWarning("new state == current state, " + newState.ToString());
            return;
        }

        preState = currentState;

        //退出当前状态
        if (currentState != null) currentState.exit(owner);

        //更新到新的状态
        currentState = newState;

        //开始新的状态
        if (currentState != null) currentState.enter(owner);

        //重置记时
        timeInState = 0;
    }

    public bool handleBackPress()
    {
        if (currentState != null)
        {
            return currentState.onBackPress(owner);
        }

        // With no state set, a back press reports true, the same as the base State default.
        return true;
    }

    public void handleButtonClick(GameObject bt)
    {
        if (currentState != null)
            currentState.onButtonClick(owner, bt);
    }

    public void handleButtonDown(GameObject bt)
    {
        if (currentState != null)
            currentState.onButtonDown(owner, bt);
    }

    public void handleButtonUp(GameObject bt)
    {
        if (currentState != null)
            currentState.onButtonUp(owner, bt);
    }

    public void handleHomePress()
    {
        if (currentState != null)
        {
            currentState.onHomePress(owner);
        }
    }

    //处理信息
    public void handleMessage(Telegram telegram)
    {
        if (currentState != null)
        {
            currentState.onMessage(owner, telegram);
        }
    }

    public void initState(State<T> newState)
    {
        //如果新状态不是空的，进入状态。
        //设置当前状态
        if (newState == null)
        {
            Debug.LogError("null state");
            return;
        }

        //将新状态作为当前状态
        currentState = newState;

        //进入这个新状态
        currentState.enter(owner);

        //记录
        preState = null;
        timeInState = 0;
    }

    //判断在状态机中的一个状态是否匹配方法
    public Boolean isInState(State<T> state) { return (state == currentState); }

    public bool isPreState(State<T> state) { return (preState == state); }

    public void update(float deltaTime)
    {
        if (currentState != null)
            currentState.update(owner, deltaTime);

        // Counts even with no state, in whatever units the caller passes.
        timeInState += deltaTime;
    }
}
