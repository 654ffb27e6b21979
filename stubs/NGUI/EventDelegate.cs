// Stand-in for NGUI's EventDelegate: a callback kept as target + method name, so copies of objects re-point it.
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public class EventDelegate {
	public delegate void Callback ();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCall;	// kept only when the target is not a MonoBehaviour (lambdas, static methods)

	public EventDelegate (Callback call) {
		if (call.Target is MonoBehaviour mb) { mTarget = mb; mMethodName = call.Method.Name; }
		else mCall = call;
	}

	public EventDelegate (MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
	}

	bool Same (EventDelegate d) {
		return mCall != null || d.mCall != null ? Equals(mCall, d.mCall) : (object)mTarget == d.mTarget && mMethodName == d.mMethodName;
	}

	public void Execute () {
		if (mCall != null) { mCall(); return; }
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethod(mMethodName, flags, null, Type.EmptyTypes, null);
			if (m != null) { m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
		}
	}

	public static EventDelegate Add (List<EventDelegate> list, Callback callback) {
		return Add(list, new EventDelegate(callback));
	}

	// Adds unless an equal delegate (same target and method) is there already; returns the one in the list.
	public static EventDelegate Add (List<EventDelegate> list, EventDelegate del) {
		foreach (EventDelegate d in list) if (d.Same(del)) return d;
		list.Add(del);
		return del;
	}

	// Runs a snapshot; delegates removed meanwhile are skipped.
	public static void Execute (List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null && list.Contains(d)) d.Execute();
	}
}
