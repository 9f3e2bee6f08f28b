// Stand-in for the iTween animation library: a small working replacement written from the game's
// calls, not iTween's own code. A tween moves, rotates, scales, colours or punches its target over
// "time" after "delay", repeats for "looptype", and at its end sends "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeOutBack, easeInOutBack }
	public enum LoopType { none, loop, pingPong }

	static readonly List<iTween> tweens = new List<iTween>();
	string kind, tweenName;
	Hashtable args;
	Vector3 from, to;
	Color fromColor;
	float time, delay, elapsed;
	bool ignoreTimeScale, backwards;
	LoopType loop;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Only a Vector3 under "position" is read here; iTween also accepts a Transform there, or
	/// separate x, y and z values.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "position", args, (Vector3)args["position"]); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "position", args, target.transform.position + Amount(args, Vector3.zero)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotation", args, (Vector3)args["rotation"]); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, Amount(args, target.transform.localScale)); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args, Vector3.zero); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punchscale", args, Amount(args, Vector3.zero)); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, "punchposition", args, Amount(args, Vector3.zero)); }

	public static void Stop(GameObject target) { tweens.FindAll(t => t.gameObject == target).ForEach(t => t.End()); }
	public static void StopByName(string name) { tweens.FindAll(t => t.tweenName == name).ForEach(t => t.End()); }

	static Vector3 Amount(Hashtable args, Vector3 v)
	{
		return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static void Launch(GameObject target, string kind, Hashtable args, Vector3 to)
	{
		iTween t = target.AddComponent<iTween>();
		tweens.RemoveAll(x => !x);
		tweens.Add(t);
		t.kind = kind;
		t.args = args;
		t.to = to;
		t.tweenName = args["name"] as string;
		t.time = Number(args, "time", 1);
		t.delay = Number(args, "delay", 0);
		t.ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		object loop = args["looptype"];
		t.loop = loop == null ? LoopType.none : (LoopType)Enum.Parse(typeof(LoopType), loop.ToString());
		Transform tr = target.transform;
		t.from = kind.EndsWith("scale") ? tr.localScale : kind == "rotation" ? tr.eulerAngles : tr.position;
		Renderer renderer = target.GetComponent<Renderer>();
		if (renderer) t.fromColor = renderer.material.color;
	}

	void End()
	{
		enabled = false;
		tweens.Remove(this);
		Destroy(this);
	}

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0)
		{
			delay -= dt;
			return;
		}
		elapsed = Math.Min(elapsed + dt, time);
		float p = time > 0 ? elapsed / time : 1;
		Apply(backwards ? 1 - p : p);
		if (elapsed < time) return;
		if (loop != LoopType.none)
		{
			elapsed = 0;
			backwards = loop == LoopType.pingPong && !backwards;
			return;
		}
		End();
		if (args["oncomplete"] != null)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	void Apply(float p)
	{
		// Progress is applied linearly and any easetype argument is ignored here, unlike iTween,
		// whose default ease is easeOutExpo.
		Vector3 v = from + (to - from) * p;
		Vector3 punch = from + to * ((float)Math.Sin(p * 2 * Math.PI) * (1 - p));
		if (kind == "position") transform.position = v;
		else if (kind == "rotation") transform.eulerAngles = v;
		else if (kind == "scale") transform.localScale = v;
		else if (kind == "punchscale") transform.localScale = punch;
		else if (kind == "punchposition") transform.position = punch;
		else if (GetComponent<Renderer>())
		{
			Color c = (Color)args["color"];
			// Only red, green and blue are blended here, since this Color has no alpha; iTween's
			// ColorTo also fades alpha.
			GetComponent<Renderer>().material.color = new Color(fromColor.r + (c.r - fromColor.r) * p, fromColor.g + (c.g - fromColor.g) * p, fromColor.b + (c.b - fromColor.b) * p);
		}
	}
}
