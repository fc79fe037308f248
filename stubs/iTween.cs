// Stand-in for iTween (the tweening library): moves, scales, shakes and values over the given time
// across frames (scaled time, linear), then sends oncomplete to oncompletetarget, else the tweened
// object, with oncompleteparams; onupdate gets the current value.
using System.Collections;
using UnityEngine;

[StandIn]
public class iTween : MonoBehaviour
{
	public enum EaseType { easeInCubic, easeInOutBack, easeInOutCubic, easeInOutQuad, easeOutBounce, easeOutElastic, easeOutQuart }

	enum Kind { Move, Scale, Shake, Value }

	Kind mKind;
	Hashtable mArgs;
	float mTime, mDelay, mElapsed;
	Vector3 mFrom, mTo;
	bool mLocal;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Shake, Hash("amount", amount, "time", time)); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	static float Number(Hashtable args, string key, float value)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : value;
	}

	/// <summary>
	/// Position, scale and amount must be Vector3 values, and ValueTo reads only numbers. Real
	/// iTween also accepts a Transform for position and tweens Vector2, Vector3, Color or Rect
	/// values.
	/// </summary>
	static Vector3 Point(Hashtable args, string key, Vector3 value)
	{
		if (args.Contains(key)) return (Vector3)args[key];
		return new Vector3(Number(args, "x", value.x), Number(args, "y", value.y), Number(args, "z", value.z));
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mKind = kind;
		tween.mArgs = args;
		tween.mTime = Number(args, "time", 1f);
		tween.mDelay = Number(args, "delay", 0f);
		tween.mLocal = args.Contains("islocal") && (bool)args["islocal"];
		Transform t = target.transform;
		switch (kind)
		{
			case Kind.Move:
				tween.mFrom = tween.mLocal ? t.localPosition : t.position;
				tween.mTo = Point(args, "position", tween.mFrom);
				break;
			case Kind.Scale:
				tween.mFrom = t.localScale;
				tween.mTo = Point(args, "scale", tween.mFrom);
				break;
			case Kind.Shake:
				tween.mFrom = t.localPosition;
				tween.mTo = Point(args, "amount", Vector3.zero);
				break;
			case Kind.Value:
				tween.mFrom = new Vector3(Number(args, "from", 0f), 0, 0);
				tween.mTo = new Vector3(Number(args, "to", 0f), 0, 0);
				break;
		}
	}

	/// <summary>
	/// Each tween runs once and stops. Looptype and speed are not read, though real iTween supports
	/// both.
	/// </summary>
	void Update()
	{
		mElapsed += Time.deltaTime;
		if (mElapsed < mDelay) return;
		float f = mTime <= 0 ? 1f : Mathf.Clamp01((mElapsed - mDelay) / mTime);
		Vector3 now = Vector3.Lerp(mFrom, mTo, f);
		switch (mKind)
		{
			case Kind.Move:
				if (mLocal) transform.localPosition = now; else transform.position = now;
				break;
			case Kind.Scale:
				transform.localScale = now;
				break;
			case Kind.Shake:
				transform.localPosition = f < 1f ? mFrom + new Vector3(mTo.x * Random.Range(-1f, 1f), mTo.y * Random.Range(-1f, 1f), mTo.z * Random.Range(-1f, 1f)) * (1f - f) : mFrom;
				break;
			case Kind.Value:
				Send("onupdate", now.x);
				break;
		}
		if (f < 1f) return;
		Destroy(this);
		Send("oncomplete", mArgs["oncompleteparams"]);
	}

	void Send(string key, object value)
	{
		string method = mArgs[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = mArgs[key + "target"] as GameObject;
		(target != null ? target : gameObject).SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
