// Stand-in for the NGUI widget library: EventDelegate, a serializable target + method callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;

	Callback mCallback;

	public EventDelegate () { }

	public EventDelegate (Callback call) { Set(call); }

	public bool isValid { get { return mCallback != null || (target != null && !string.IsNullOrEmpty(methodName)); } }

	public void Set (Callback call)
	{
		mCallback = call;
		target = (call != null) ? call.Target as MonoBehaviour : null;
		methodName = (call != null) ? call.Method.Name : null;
	}

	public bool Execute ()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		// A reference set by path may land on another component of the same object; the method decides.
		MonoBehaviour receiver = target;
		MethodInfo method = Find(receiver.GetType());
		if (method == null)
		{
			foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
			{
				method = Find(mb.GetType());
				if (method != null) { receiver = mb; break; }
			}
		}
		if (method == null)
		{
			Debug.LogError("Could not find method '" + methodName + "' on " + target.GetType());
			return false;
		}
		method.Invoke(receiver, null);
		return true;
	}

	MethodInfo Find (Type type)
	{
		for (; type != null; type = type.BaseType)
		{
			// Only parameterless methods are matched here; NGUI's EventDelegate also binds methods
			// that take parameters.
			MethodInfo mi = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (mi != null) return mi;
		}
		return null;
	}

	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		// Nothing is removed after it runs here; NGUI's Execute drops delegates marked oneShot.
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			++i;
		}
	}

	public static bool IsValid (List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
		return false;
	}

	public static EventDelegate Add (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.mCallback == callback) return d;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static bool Remove (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].mCallback == callback) { list.RemoveAt(i); return true; }
		}
		return false;
	}
}
