// Stand-in for NGUI's UITweener: the base of TweenScale and TweenPosition. It runs one tween from 0 to 1
// over duration seconds of scaled time, eased by method, ends exactly at the target and then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public Method method = Method.Linear;
	public float duration = 1f;
	float elapsed;

	/// <summary>Shows the tween at factor f (0 = start, 1 = target exactly).</summary>
	protected abstract void Apply(float f);

	protected void Play(float seconds)
	{
		duration = seconds;
		elapsed = 0;
		enabled = seconds > 0;
		if (seconds <= 0) Apply(1);
	}

	protected void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < duration) { Apply(Ease(elapsed / duration)); return; }
		Apply(1);
		enabled = false;
	}

	float Ease(float t)
	{
		switch (method)
		{
			case Method.EaseIn: return t * t;
			case Method.EaseOut: return 1 - (1 - t) * (1 - t);
			case Method.EaseInOut: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case Method.BounceIn: return 1 - Bounce(1 - t);
			case Method.BounceOut: return Bounce(t);
			default: return t;
		}
	}

	// Falls to 1 and bounces three times, each bounce lower (peaks at 1 - 0.25, 1 - 0.0625, 1 - 0.015625).
	static float Bounce(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1 / d) return k * t * t;
		if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}
}
