/*
 * Per-type singleton base: each subclass T gets its own static instance. It is found by object
 * search in Awake or on the first GetInstance call, and cleared when any such object is destroyed.
 */
using UnityEngine;

public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
    public static T instance;

    public void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = FindObjectOfType(typeof(T)) as T;
    }

    public static T GetInstance()
    {
        if (instance == null)
            instance = FindObjectOfType(typeof(T)) as T;
        return instance;
    }

    public void OnDestroy()
    {
        instance = null;
    }
}
