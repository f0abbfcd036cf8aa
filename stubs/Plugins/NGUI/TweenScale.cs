// Stand-in for NGUI's TweenScale: animates an object's localScale to a target (see UITweener).
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float f) { transform.localScale = f >= 1 ? to : from + (to - from) * f; }

	/// <summary>Adds or reuses the object's TweenScale and starts it from the current scale.</summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null) tween = go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.Play(duration);
		return tween;
	}
}
