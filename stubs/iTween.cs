// Replacement for the iTween tweening library: only the members the game calls, written from the
// game's calls (MoveTo, RotateTo, ScaleTo, PunchScale, FadeTo with a Hash of options), not from the
// original library. Each call adds one iTween component to the tweened object; it changes the value
// every frame, then sends oncomplete and removes itself. A ping-pong loop runs until stopped.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeInOutBounce }
	public enum LoopType { none, pingPong }

	enum Kind { Move, Rotate, Scale, Punch, Fade }

	// False stops the tween for good (it stays on the object, doing nothing).
	public bool isRunning = true;

	Kind kind;
	Hashtable args;
	bool isLocal;
	bool ignoreTimeScale;
	float duration = 1f;
	float elapsed;
	EaseType easeType = EaseType.linear;
	LoopType loopType = LoopType.none;
	string onComplete;
	GameObject onCompleteTarget;
	Vector3 startValue, endValue;
	float startAlpha, endAlpha;

	// Pairs of key, value into a Hashtable.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		// A new tween of the same kind replaces the running one; the same request again leaves it running.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old != null && old.kind == kind)
			{
				if (old.isRunning && Same(old.args, args)) return;
				old.isRunning = false;
				Destroy(old);
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && Convert.ToBoolean(args["ignoretimescale"]);
		if (args.ContainsKey("time")) tween.duration = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.ContainsKey("looptype")) tween.loopType = (LoopType)args["looptype"];
		if (args.ContainsKey("oncomplete")) tween.onComplete = (string)args["oncomplete"];
		tween.onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;

		// The start value is read now; missing axes keep their current value.
		Transform tr = target.transform;
		switch (kind)
		{
		case Kind.Move:
			tween.startValue = tween.isLocal ? tr.localPosition : tr.position;
			tween.endValue = ReadAxes(args, tween.startValue);
			break;
		case Kind.Rotate:
			tween.startValue = tween.isLocal ? tr.localEulerAngles : tr.eulerAngles;
			Vector3 to = ReadAxes(args, tween.startValue);
			// Each angle turns the shortest way.
			tween.endValue = new Vector3(
				tween.startValue.x + Mathf.DeltaAngle(tween.startValue.x, to.x),
				tween.startValue.y + Mathf.DeltaAngle(tween.startValue.y, to.y),
				tween.startValue.z + Mathf.DeltaAngle(tween.startValue.z, to.z));
			break;
		case Kind.Scale:
			tween.startValue = tr.localScale;
			tween.endValue = ReadAxes(args, tween.startValue);
			break;
		case Kind.Punch:
			// endValue holds the push amounts; missing axes are not pushed.
			tween.startValue = tr.localScale;
			tween.endValue = ReadAxes(args, new Vector3(0f, 0f, 0f));
			break;
		case Kind.Fade:
			Renderer renderer = target.GetComponent<Renderer>();
			tween.startAlpha = renderer != null ? renderer.material.color.a : 1f;
			tween.endAlpha = args.ContainsKey("alpha") ? Convert.ToSingle(args["alpha"]) : tween.startAlpha;
			break;
		}
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	static Vector3 ReadAxes(Hashtable args, Vector3 current)
	{
		if (args.ContainsKey("x")) current.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) current.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) current.z = Convert.ToSingle(args["z"]);
		return current;
	}

	void Update()
	{
		if (!isRunning) return;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		if (loopType == LoopType.pingPong)
		{
			// Forward, then backward, forever.
			if (duration <= 0f) { Apply(1f); return; }
			elapsed %= 2f * duration;
			float p = elapsed / duration;
			Apply(p <= 1f ? p : 2f - p);
			return;
		}

		if (duration <= 0f || elapsed >= duration)
		{
			// Lands exactly on the final value, then reports and goes.
			Apply(1f);
			isRunning = false;
			if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
				onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
			Destroy(this);
			return;
		}
		Apply(elapsed / duration);
	}

	// Sets the value at fraction t (0..1) of the tween.
	void Apply(float t)
	{
		Transform tr = transform;
		if (kind == Kind.Punch)
		{
			// Pushed out, swinging back; exactly the original at the end.
			tr.localScale = t >= 1f ? startValue : startValue + endValue * Punch(Ease(t));
			return;
		}
		float e = t >= 1f ? 1f : Ease(t);
		switch (kind)
		{
		case Kind.Move:
			Vector3 position = startValue + (endValue - startValue) * e;
			if (isLocal) tr.localPosition = position; else tr.position = position;
			break;
		case Kind.Rotate:
			Vector3 angles = startValue + (endValue - startValue) * e;
			angles = new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
			if (isLocal) tr.localEulerAngles = angles; else tr.eulerAngles = angles;
			break;
		case Kind.Scale:
			tr.localScale = startValue + (endValue - startValue) * e;
			break;
		case Kind.Fade:
			Renderer renderer = GetComponent<Renderer>();
			if (renderer != null)
			{
				Color color = renderer.material.color;
				color.a = startAlpha + (endAlpha - startAlpha) * e;
				renderer.material.color = color;
			}
			break;
		}
	}

	// A decaying swing: 0 at the start, out to the full amount first (t = 1/6), 0 at the end.
	static float Punch(float t)
	{
		float decay = 1.2f * (1f - t);
		return Mathf.Sin(t * Mathf.PI * 3f) * decay * decay;
	}

	// An angle in 0..360, as Unity reports them.
	static float Wrap(float angle)
	{
		angle %= 360f;
		return angle < 0f ? angle + 360f : angle;
	}

	float Ease(float t)
	{
		switch (easeType)
		{
		case EaseType.easeOutBack:
			const float s = 1.70158f;
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		case EaseType.easeInOutBounce:
			if (t < 0.5f) return (1f - BounceOut(1f - 2f * t)) * 0.5f;
			return BounceOut(2f * t - 1f) * 0.5f + 0.5f;
		default:
			return t;
		}
	}

	// Penner's bounce out.
	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
