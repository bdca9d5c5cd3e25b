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

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;
	MethodInfo mMethod;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>Calls it; nothing when its target is missing or destroyed.</summary>
	void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return;
		}
		if (mTarget == null) return;
		if (mMethod == null) mMethod = FindMethod(mTarget.GetType(), mMethodName);
		try
		{
			mMethod.Invoke(mTarget, null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
		}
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

	/// <summary>Runs every delegate of the list (those added while it runs wait for the next time).
	/// An exception in one is logged and the rest still run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			try { d.Execute(); }
			catch (Exception e) { Debug.LogException(e); }	// logged; the others still run
		}
	}
}
