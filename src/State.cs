using UnityEngine;

// root state(Set), all state's super state
public class State<T> {
    /// <summary>
    /// Root state; every hook is a no-op, so subclasses override only the events they handle.
    /// </summary>
    public virtual void enter(T owner) { }

    public virtual void exit(T owner) { }

    /// <summary>
    /// return if this state continue do back behaviour
    /// true:setup status.   false:break on deep
    /// </summary>
    public virtual bool onBackPress(T owner) { return true; }

    public virtual void onButtonClick(T owner, GameObject bt) { }

    public virtual void onButtonDown(T owner, GameObject bt) { }

    public virtual void onButtonUp(T owner, GameObject bt) { }

    public virtual void onHomePress(T owner) { }

    public virtual void onMessage(T owner, Telegram telegram) { }

    public virtual void update(T owner, float deltaTime) { }
}
