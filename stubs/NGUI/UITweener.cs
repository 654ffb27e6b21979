// Stand-in for NGUI's UITweener: moves a value from 'from' to 'to' over duration, then disables itself and reports.
using UnityEngine;
using System.Collections.Generic;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	float mDir = 1f;

	// Applies the eased factor (0 = from, 1 = to).
	protected abstract void OnUpdate (float f);

	public void Play (bool forward = true) {
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward () { Play(true); }

	public void ResetToBeginning () {
		mFactor = mDir > 0f ? 0f : 1f;
		Sample();
	}

	protected void Update () {
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + mDir * dt / duration) : (mDir > 0f ? 1f : 0f);
		Sample();
		if (mDir > 0f ? mFactor < 1f : mFactor > 0f) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	void Sample () {
		float f = mFactor;
		if (method == Method.EaseIn) f = f * f;
		else if (method == Method.EaseOut) f = f * (2f - f);
		else if (method == Method.EaseInOut) f = f * f * (3f - 2f * f);
		OnUpdate(f);
	}

	// Reuses or adds the tween and restarts it; the caller then sets from/to and calls Snap.
	protected static T Begin<T> (GameObject go, float duration) where T : UITweener, new() {
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		t.duration = duration;
		t.mFactor = 0f;
		t.mDir = 1f;
		t.enabled = true;
		return t;
	}

	// A zero duration applies the end value at once, without callbacks.
	protected void Snap () {
		if (duration > 0f) return;
		mFactor = 1f;
		Sample();
		enabled = false;
	}
}
