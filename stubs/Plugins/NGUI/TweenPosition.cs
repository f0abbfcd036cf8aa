// Stand-in for NGUI's TweenPosition: animates an object's localPosition to a target (see UITweener).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float f) { transform.localPosition = f >= 1 ? to : from + (to - from) * f; }

	/// <summary>Adds or reuses the object's TweenPosition and starts it from the current position.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>();
		if (tween == null) tween = go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.Play(duration);
		return tween;
	}
}
