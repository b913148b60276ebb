// Stands in for LeanTween (the tweening library): value/scale/moveX/moveLocalY/rotateZ tweens advanced
// each frame by a hidden runner object, the ease types the scripts use, delay, clamp and ping-pong loops,
// repeat counts, unscaled time, onStart/onUpdate/onComplete, cancel by object, by object and id, by id,
// and the static ease functions the scripts call. A tween whose object is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only the ease types the scripts use are listed here; LeanTween itself also has sine, expo,
/// bounce and other curves.
/// </summary>
public enum LeanTweenType
{
	linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInCirc, easeOutCirc,
	easeInBack, easeOutBack, easeInOutBack, easeOutElastic, easeShake,
}

public class LTDescr
{
	/// <summary>
	/// This stub has only five tween kinds, whereas LeanTween also tweens other axes, alpha, colour
	/// and more.
	/// </summary>
	internal enum Kind { Value, Scale, MoveX, MoveLocalY, RotateZ }
	enum Loop { Once, Clamp, PingPong }

	internal Kind			kind;
	internal GameObject		gameObject;
	internal Vector3		from, to;
	internal float			time;
	internal bool			cancelled;
	public int				uniqueId		{ get; internal set; }

	float					delay, elapsed;
	bool					started, hasFrom, unscaled;
	LeanTweenType			ease			= LeanTweenType.linear;
	Loop					loop			= Loop.Once;
	int						loopCount;		// passes (clamp) or round trips (ping-pong); 0 = forever
	Action					onStart, onComplete;
	Action<float>			onUpdate;

	public LTDescr setDelay(float delay)						{ this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType ease)					{ this.ease = ease; return this; }
	public LTDescr setFrom(float from)							{ this.from = new Vector3(from, from, from); hasFrom = true; return this; }
	public LTDescr setLoopClamp()								{ loop = Loop.Clamp; return this; }
	public LTDescr setLoopPingPong(int loops = 0)				{ loop = Loop.PingPong; loopCount = loops; return this; }
	public LTDescr setRepeat(int repeat)						{ loopCount = repeat; return this; }
	public LTDescr setIgnoreTimeScale(bool ignore)				{ unscaled = ignore; return this; }
	public LTDescr setOnStart(Action onStart)					{ this.onStart = onStart; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate)			{ this.onUpdate = onUpdate; return this; }
	public LTDescr setOnComplete(Action onComplete)				{ this.onComplete = onComplete; return this; }

	// Advances the tween one frame; true when it is finished.
	internal bool Tick()
	{
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return false;
		if (!started)
		{
			started = true;
			if (!hasFrom) from = Read();
			if (onStart != null) onStart();
			if (cancelled) return true;
		}
		float run = elapsed - delay;
		int passes = loop == Loop.Once ? 1 : loopCount <= 0 ? 0 : loop == Loop.PingPong ? loopCount * 2 : loopCount;
		if (time <= 0f || (passes > 0 && run >= passes * time))
		{
			Apply(loop == Loop.PingPong ? 0f : 1f);
			if (!cancelled && onComplete != null) onComplete();
			return true;
		}
		int pass = (int)(run / time);
		float ratio = run / time - pass;
		Apply(loop == Loop.PingPong && pass % 2 == 1 ? 1f - ratio : ratio);
		return false;
	}

	Vector3 Read()
	{
		Transform t = gameObject.transform;
		switch (kind)
		{
			case Kind.Scale:		return t.localScale;
			case Kind.MoveX:		return new Vector3(t.position.x, 0f, 0f);
			case Kind.MoveLocalY:	return new Vector3(t.localPosition.y, 0f, 0f);
			case Kind.RotateZ:		return new Vector3(t.localEulerAngles.z, 0f, 0f);
			default:				return from;
		}
	}

	void Apply(float ratio)
	{
		float k = Ease(ease, ratio);
		Vector3 v = from + (to - from) * k;
		Transform t = gameObject.transform;
		switch (kind)
		{
			case Kind.Value:		if (onUpdate != null) onUpdate(v.x); break;
			case Kind.Scale:		t.localScale = v; break;
			case Kind.MoveX:		Vector3 p = t.position; p.x = v.x; t.position = p; break;
			case Kind.MoveLocalY:	Vector3 lp = t.localPosition; lp.y = v.x; t.localPosition = lp; break;
			case Kind.RotateZ:		Vector3 e = t.localEulerAngles; e.z = v.x; t.localEulerAngles = e; break;
		}
	}

	// Eased progress 0..1 (easeShake swings out, back past the start and home again: it ends where it began).
	internal static float Ease(LeanTweenType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case LeanTweenType.easeInQuad:		return t * t;
			case LeanTweenType.easeOutQuad:		return 1f - (1f - t) * (1f - t);
			case LeanTweenType.easeInOutQuad:	return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case LeanTweenType.easeInCubic:		return t * t * t;
			case LeanTweenType.easeOutCubic:	return 1f - (1f - t) * (1f - t) * (1f - t);
			case LeanTweenType.easeInCirc:		return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
			case LeanTweenType.easeOutCirc:		return (float)Math.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
			case LeanTweenType.easeInBack:		return t * t * ((s + 1f) * t - s);
			case LeanTweenType.easeOutBack:		return 1f + (s + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + s * (t - 1f) * (t - 1f);
			case LeanTweenType.easeInOutBack:	return t < 0.5f ? Ease(LeanTweenType.easeInBack, 2f * t) / 2f : 0.5f + Ease(LeanTweenType.easeOutBack, 2f * t - 1f) / 2f;
			case LeanTweenType.easeOutElastic:	return t <= 0f ? 0f : t >= 1f ? 1f : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
			case LeanTweenType.easeShake:		return (float)Math.Sin(t * 2 * Math.PI);
			default:							return t;
		}
	}
}

public static class LeanTween
{
	static readonly List<LTDescr>	tweens		= new List<LTDescr>();
	static GameObject				runner;
	static int						lastId;

	static LeanTween()
	{
		Stubs.Engine.Resetting += () => { tweens.Clear(); runner = null; };
	}

	// The hidden object whose Update ticks every tween.
	class Runner : MonoBehaviour
	{
		void Update()
		{
			foreach (LTDescr d in tweens.ToArray())
			{
				if (d.cancelled) continue;
				if (d.gameObject == null || d.Tick()) { d.cancelled = true; tweens.Remove(d); }
			}
		}
	}

	static LTDescr Add(LTDescr.Kind kind, GameObject gameObject, Vector3 from, Vector3 to, float time)
	{
		if (runner == null)
		{
			runner = new GameObject("~LeanTween");
			runner.AddComponent<Runner>();
		}
		LTDescr d = new LTDescr { kind = kind, gameObject = gameObject, from = from, to = to, time = time, uniqueId = ++lastId };
		tweens.Add(d);
		return d;
	}

	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		return Add(LTDescr.Kind.Value, gameObject, new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f), time);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)		{ return Add(LTDescr.Kind.Scale, gameObject, Vector3.zero, to, time); }
	public static LTDescr moveX(GameObject gameObject, float to, float time)		{ return Add(LTDescr.Kind.MoveX, gameObject, Vector3.zero, new Vector3(to, 0f, 0f), time); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)	{ return Add(LTDescr.Kind.MoveLocalY, gameObject, Vector3.zero, new Vector3(to, 0f, 0f), time); }
	public static LTDescr rotateZ(GameObject gameObject, float to, float time)		{ return Add(LTDescr.Kind.RotateZ, gameObject, Vector3.zero, new Vector3(to, 0f, 0f), time); }

	public static void cancel(GameObject gameObject)			{ Cancel(d => d.gameObject == gameObject); }
	public static void cancel(GameObject gameObject, int id)	{ Cancel(d => d.gameObject == gameObject && d.uniqueId == id); }
	public static void cancel(int id)							{ Cancel(d => d.uniqueId == id); }

	static void Cancel(Predicate<LTDescr> match)
	{
		foreach (LTDescr d in tweens)
		{
			if (match(d)) d.cancelled = true;
		}
		tweens.RemoveAll(match);
	}

	public static float easeInCirc(float start, float end, float val)	{ return start + (end - start) * LTDescr.Ease(LeanTweenType.easeInCirc, val); }
	public static float easeOutCirc(float start, float end, float val)	{ return start + (end - start) * LTDescr.Ease(LeanTweenType.easeOutCirc, val); }
	public static float easeInCubic(float start, float end, float val)	{ return start + (end - start) * LTDescr.Ease(LeanTweenType.easeInCubic, val); }
}
