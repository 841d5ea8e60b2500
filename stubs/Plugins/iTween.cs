// Stand-in for the iTween plug-in: each call adds an iTween component to the target that moves, scales or shakes it over time, then sends its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInExpo, easeOutExpo, easeInOutExpo }

	enum Kind { Move, Scale, Shake }

	Kind kind;
	bool isLocal;
	Vector3 from, to, amount;
	float time = 1f, delay, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	string onComplete;
	GameObject onCompleteTarget;
	object onCompleteParams;

	/// <summary>A hashtable of the name/value pairs given in turn.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, Kind.Move, args);
		t.from = t.Position;
		t.to = Target(args, t.from);
	}

	/// <summary>Puts the target at the given position and moves it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, Kind.Move, args);
		t.to = t.Position;
		t.from = Target(args, t.to);
		t.Position = t.from;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, Kind.Scale, args);
		t.from = target.transform.localScale;
		t.to = args.ContainsKey("scale") ? ToVector(args["scale"], t.from) : t.from;
	}

	/// <summary>Sets the target to scale and grows or shrinks it back to its scale.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, Kind.Scale, args);
		t.to = target.transform.localScale;
		t.from = args.ContainsKey("scale") ? ToVector(args["scale"], t.to) : t.to;
		target.transform.localScale = t.from;
	}

	/// <summary>Shakes the target around its position by up to amount, less and less, then puts it back.</summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween t = Launch(target, Kind.Shake, Hash("time", time, "islocal", true));
		t.from = t.Position;
		t.amount = amount;
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		// A new tween of a kind replaces the one of that kind already running on the target.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind && old.enabled) { old.enabled = false; Destroy(old); }
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		if (args.ContainsKey("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) t.delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("islocal")) t.isLocal = (bool)args["islocal"];
		if (args.ContainsKey("easetype"))
		{
			object e = args["easetype"];
			t.easeType = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
		}
		if (args.ContainsKey("oncomplete")) t.onComplete = (string)args["oncomplete"];
		if (args.ContainsKey("oncompletetarget")) t.onCompleteTarget = (GameObject)args["oncompletetarget"];
		if (args.ContainsKey("oncompleteparams")) t.onCompleteParams = args["oncompleteparams"];
		return t;
	}

	static Vector3 Target(Hashtable args, Vector3 current)
	{
		return args.ContainsKey("position") ? ToVector(args["position"], current) : current;
	}

	static Vector3 ToVector(object v, Vector3 fallback)
	{
		if (v is Vector3) return (Vector3)v;
		if (v is Transform) return ((Transform)v).position;
		return fallback;
	}

	Vector3 Position
	{
		get { return isLocal ? transform.localPosition : transform.position; }
		set { if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float p = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		float e = Ease(p);
		switch (kind)
		{
			case Kind.Move: Position = from + (to - from) * e; break;
			case Kind.Scale: transform.localScale = from + (to - from) * e; break;
			case Kind.Shake:
				float left = 1f - p;
				Position = p >= 1f ? from : from + new Vector3(amount.x * Swing(), amount.y * Swing(), amount.z * Swing()) * left;
				break;
		}
		if (p < 1f) return;
		enabled = false;
		Destroy(this);
		if (!string.IsNullOrEmpty(onComplete))
		{
			GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
			if (onCompleteParams != null) receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
			else receiver.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
		}
	}

	static float Swing() { return UnityEngine.Random.Range(-1f, 1f); }

	float Ease(float p)
	{
		switch (easeType)
		{
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return 1f - (1f - p) * (1f - p);
			case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
			case EaseType.easeInCubic: return p * p * p;
			case EaseType.easeOutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
			case EaseType.easeInOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * (1f - p) * (1f - p) * (1f - p);
			case EaseType.easeInExpo: return p <= 0f ? 0f : (float)Math.Pow(2, 10 * (p - 1f));
			case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
			case EaseType.easeInOutExpo:
				if (p <= 0f || p >= 1f) return p;
				return p < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * p - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * p + 10);
			default: return p;
		}
	}
}
