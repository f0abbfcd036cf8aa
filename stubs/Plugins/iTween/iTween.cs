// Stand-in for iTween: each tween is an iTween component added to its object and run by its Update in
// scaled time, after its delay. ValueTo sends each value to the onupdate method; ColorTo tweens the alpha
// of the renderer's material colour; ShakePosition jolts the local position and puts it back at the end.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad }
	public enum LoopType { none, pingPong }
	enum Kind { Value, Alpha, Shake }

	[SerializeField] Kind kind;
	[SerializeField] float from, to, time = 1, delay, elapsed;
	[SerializeField] EaseType easeType;
	[SerializeField] LoopType loopType;
	[SerializeField] string onUpdate;
	[SerializeField] Vector3 amount, origin, lastSet;
	[SerializeField] bool started, backward, done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Sends onupdate each value from "from" to "to" over "time" after "delay", eased by "easetype".</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, Kind.Value, args);
		tween.from = Number(args, "from", 0);
		tween.to = Number(args, "to", 0);
		tween.onUpdate = args["onupdate"] as string;
	}

	/// <summary>Tweens the alpha of the renderer's material colour to "a"; looptype pingPong goes back and forth until stopped.</summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, Kind.Alpha, args);
		tween.to = Number(args, "a", 1);
	}

	/// <summary>Shakes the position randomly within "x", "y", "z" for "time", then puts it back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, Kind.Shake, args);
		tween.amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
	}

	/// <summary>Ends every tween of the object where it is (a shake puts the position back).</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Finish();
	}

	// A new colour or shake tween ends the object's older one of the same kind, so that two never fight.
	static iTween Add(GameObject target, Kind kind, Hashtable args)
	{
		if (kind != Kind.Value)
			foreach (iTween old in target.GetComponents<iTween>())
				if (old.kind == kind) old.Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		if (args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.ContainsKey("looptype")) tween.loopType = (LoopType)args["looptype"];
		return tween;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key], CultureInfo.InvariantCulture) : fallback;
	}

	protected void Update()
	{
		if (done) return;
		if (delay > 0) { delay -= Time.deltaTime; return; }
		if (!started)
		{
			started = true;
			if (kind == Kind.Alpha) from = renderer != null ? renderer.material.color.a : to;
			origin = lastSet = transform.localPosition;
		}
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		if (kind == Kind.Shake)
		{
			// origin is where the object would be without the shake; it follows any move made by others meanwhile.
			origin += transform.localPosition - lastSet;
			float left = 1 - t;
			Vector3 jolt = new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z));
			transform.localPosition = lastSet = t < 1 ? origin + jolt * left : origin;
			if (t >= 1) Finish();
			return;
		}
		float p = easeType == EaseType.easeInOutQuad ? (t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t)) : t;
		if (t >= 1) Set(backward ? from : to);
		else Set(backward ? to + (from - to) * p : from + (to - from) * p);
		if (t < 1) return;
		if (loopType == LoopType.none) { Finish(); return; }
		elapsed = 0;
		if (loopType == LoopType.pingPong) backward = !backward;
	}

	void Set(float value)
	{
		if (kind == Kind.Value)
		{
			if (onUpdate != null) gameObject.SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
			return;
		}
		if (renderer == null) return;
		Color c = renderer.material.color;
		c.a = value;
		renderer.material.color = c;
	}

	void Finish()
	{
		if (done) return;
		done = true;
		if (kind == Kind.Shake && started) transform.localPosition = origin + (transform.localPosition - lastSet);
		enabled = false;
		Destroy(this);
	}
}
