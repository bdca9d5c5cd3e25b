// Stand-in for the NGUI UI library (not available here): EventDelegate, a callback that is either
// a C# delegate or a target behaviour plus the name of a parameterless method on it (found by
// reflection, private methods included, as the inspector wiring does).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	/// <summary>Removed from its list after it has run once.</summary>
	public bool oneShot;

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;
	MethodInfo mMethod;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target { get { return mTarget; } }
	public string methodName { get { return mMethodName; } }

	/// <summary>False when there is nothing to call (no callback, or a missing or destroyed target).</summary>
	public bool isValid
	{
		get
		{
			if (mCallback != null)
			{
				UnityEngine.Object owner = mCallback.Target as UnityEngine.Object;
				return (object)owner == null || owner != null;
			}
			return mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	public void Set(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
		mMethod = null;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mCallback = null;
		mTarget = target;
		mMethodName = methodName;
		mMethod = null;
	}

	/// <summary>Calls it; false when there was nothing to call.</summary>
	public bool Execute()
	{
		if (!isValid) return false;
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mMethod == null) mMethod = FindMethod(mTarget.GetType(), mMethodName);
		if (mMethod == null)
		{
			Debug.LogWarning("EventDelegate: " + mTarget.GetType().Name + " has no parameterless method " + mMethodName);
			return false;
		}
		try
		{
			mMethod.Invoke(mTarget, null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
		}
		return true;
	}

	static MethodInfo FindMethod(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
			if (m != null) return m;
		}
		return null;
	}

	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if (mCallback != null || other.mCallback != null) return Equals(mCallback, other.mCallback);
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode()
	{
		return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();
	}

	/// <summary>Runs every delegate of the list (those added while it runs wait for the next time);
	/// one-shot ones are then removed. An exception in one is logged and the rest still run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null || list.Count == 0) return;
		foreach (EventDelegate d in list.ToArray())
		{
			if (d == null) continue;
			try { d.Execute(); }
			catch (Exception e) { Debug.LogException(e); }	// logged; the others still run
			if (d.oneShot) list.Remove(d);
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback call, bool oneShot = false)
	{
		return Add(list, new EventDelegate(call), oneShot);
	}

	/// <summary>Adds it unless an equal delegate is already there (that one is returned then).</summary>
	public static EventDelegate Add(List<EventDelegate> list, EventDelegate del, bool oneShot = false)
	{
		if (list == null || del == null) return null;
		int i = list.IndexOf(del);
		if (i >= 0) return list[i];
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback call) { return Set(list, new EventDelegate(call)); }

	public static EventDelegate Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return null;
		list.Clear();
		return Add(list, del);
	}
}
