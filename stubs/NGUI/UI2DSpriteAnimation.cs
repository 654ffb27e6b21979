// Stand-in for NGUI's UI2DSpriteAnimation: steps through frames at framesPerSecond onto the SpriteRenderer, if any.
using UnityEngine;

public class UI2DSpriteAnimation : MonoBehaviour {
	public int framesPerSecond = 30;
	public bool loop = true;
	public Sprite[] frames;

	SpriteRenderer mRenderer;
	int mIndex;
	float mTime;
	bool mActive = true;

	public bool isPlaying { get { return enabled && mActive; } }

	// A finished (non-looping) animation starts over.
	public void Play () {
		if (!mActive) ResetToBeginning();
		mActive = true;
	}

	public void ResetToBeginning () {
		mIndex = 0;
		mTime = 0f;
		Show();
	}

	protected void Update () {
		if (!mActive || frames == null || frames.Length == 0 || framesPerSecond <= 0) return;
		mTime += Time.deltaTime;
		float step = 1f / framesPerSecond;
		while (mTime >= step && mActive) {
			mTime -= step;
			if (++mIndex < frames.Length) continue;
			if (loop) mIndex = 0;
			else { mIndex = frames.Length - 1; mActive = false; }
		}
		Show();
	}

	/// <summary>
	/// Frames go only to a SpriteRenderer in this stub, while NGUI's UI2DSpriteAnimation also
	/// drives a UI2DSprite.
	/// </summary>
	void Show () {
		if (frames == null || mIndex >= frames.Length) return;
		if (mRenderer == null) mRenderer = GetComponent<SpriteRenderer>();
		if (mRenderer != null) mRenderer.sprite = frames[mIndex];
	}
}
