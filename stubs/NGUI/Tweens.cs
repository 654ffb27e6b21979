// Stand-in for NGUI's TweenAlpha, TweenPosition, TweenScale, TweenColor and TweenRotation (Begin only where the scripts call it).
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;

	// The widget's alpha, else the SpriteRenderer's color alpha.
	float value {
		get {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			return r != null ? r.color.a : 1f;
		}
		set {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null) { Color c = r.color; c.a = value; r.color = c; }
		}
	}

	protected override void OnUpdate (float f) { value = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin (GameObject go, float duration, float alpha) {
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		t.from = t.value;
		t.to = alpha;
		t.Snap();
		return t;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	public bool worldSpace;

	Vector3 value {
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate (float f) { value = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos) {
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = t.value;
		t.to = pos;
		t.Snap();
		return t;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate (float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale) {
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = go.transform.localScale;
		t.to = scale;
		t.Snap();
		return t;
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;

	/// <summary>
	/// Only a UIWidget's color changes in this stub; NGUI's TweenColor can also tint a renderer's
	/// material or a light.
	/// </summary>
	protected override void OnUpdate (float f) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}

public class TweenRotation : UITweener {
	public Vector3 from, to;

	protected override void OnUpdate (float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}
