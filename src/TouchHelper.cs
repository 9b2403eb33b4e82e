/*
 * Keeps a lock flag per touch ID so input code can claim a touch. Whenever the Regulator reports
 * ready while no fingers are down, it clears and logs any lock still set.
 */
using UnityEngine;

// 没有触摸时，释放仍被锁定的触摸
public class TouchHelper : MonoInstance<TouchHelper> {
    
    public Regulator timeRegulator = new Regulator(1f);
    
	#region table
	/// <summary>
	/// Covers IDs 0–9. An ID of 10 or more makes these methods throw IndexOutOfRangeException.
	/// </summary>
	bool[] touchLockedFlags = new bool[10];
	#endregion
    
    #region interface
    public void clear(){
        for (int i = 0; i < touchLockedFlags.Length; i++){
            touchLockedFlags[i] = false;
        }
    }
	public bool isTouchLocked(int touchID)
	{
		return touchLockedFlags[touchID];
	}
	public void lockTouch(int touchID)
	{
		touchLockedFlags[touchID] = true;
	}
	public void releaseTouch(int touchID)
	{
		touchLockedFlags[touchID] = false;
	}
	#endregion

    #region Unity function
    void Update()
    {
        // isReady is checked first, so the regulator is consulted every frame even while touches
        // are down.
        if (timeRegulator.isReady(Time.deltaTime) && Input.touchCount == 0)
        {
            for (int i = 0; i < touchLockedFlags.Length; i++)
            {
                if (touchLockedFlags[i])
                {
                    Debug.Log("touch count is 0, but this not release:" + i);
                    touchLockedFlags[i] = false;
                }
            }
        }
    }
	#endregion
}
