// Stands in for iTween (replacement): MoveTo, FadeTo, Hash, Stop and StopByName. Each tween is an iTween component
// on the moved object that advances with the frames (linear; the ease type is not applied).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCubic }
	public enum LoopType { none, loop, pingPong }

	static readonly List<iTween> tweens = new List<iTween>();

	Hashtable args;
	bool fade, local, started, back;
	string tweenName;
	float time, delay, wait, percent;
	LoopType loopType;
	Vector3[] points;          // move: the path from the start position
	float fromAlpha, toAlpha;  // fade

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd last argument is silently dropped here, unlike iTween, which logs an error and
		// returns null when the count is odd.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// "position" (or "x", "y", "z") or "path", "islocal", "time", "delay", "looptype", "name",
	// "oncomplete", "oncompletetarget", "oncompleteparams".
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	// "alpha" or "amount": the renderer's material alpha to reach; otherwise as MoveTo.
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	public static void Stop() { foreach (iTween t in tweens.ToArray()) t.Kill(); }
	public static void StopByName(string name) { foreach (iTween t in tweens.ToArray()) if (t.tweenName == name) t.Kill(); }
	public static void StopByName(GameObject target, string name) { foreach (iTween t in tweens.ToArray()) if (t.gameObject == target && t.tweenName == name) t.Kill(); }

	static void Launch(GameObject target, Hashtable given, bool fade)
	{
		Hashtable lowerArgs = new Hashtable();
		foreach (DictionaryEntry e in given) lowerArgs[e.Key.ToString().ToLowerInvariant()] = e.Value;
		tweens.RemoveAll(x => x == null);   // tweens of objects gone (or of a world reset)
		iTween tween = target.AddComponent<iTween>();
		tween.args = lowerArgs;
		tween.fade = fade;
		tween.local = lowerArgs.Contains("islocal") && (bool)lowerArgs["islocal"];
		tween.tweenName = lowerArgs["name"] as string;
		tween.time = lowerArgs.Contains("time") ? Convert.ToSingle(lowerArgs["time"]) : 1f;
		tween.wait = tween.delay = lowerArgs.Contains("delay") ? Convert.ToSingle(lowerArgs["delay"]) : 0f;
		tween.loopType = lowerArgs.Contains("looptype") ? (LoopType)lowerArgs["looptype"] : LoopType.none;
		tweens.Add(tween);
	}

	void Kill()
	{
		tweens.Remove(this);
		enabled = false;
		Destroy(this);
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Begin()
	{
		if (fade)
		{
			fromAlpha = GetComponent<Renderer>().material.color.a;
			toAlpha = Convert.ToSingle(args.Contains("amount") ? args["amount"] : args["alpha"]);
			return;
		}
		List<Vector3> path = new List<Vector3> { Position };
		if (args.Contains("path")) path.AddRange((Vector3[])args["path"]);
		else
		{
			Vector3 p = args.Contains("position") ? (Vector3)args["position"] : Position;
			if (args.Contains("x")) p.x = Convert.ToSingle(args["x"]);
			if (args.Contains("y")) p.y = Convert.ToSingle(args["y"]);
			if (args.Contains("z")) p.z = Convert.ToSingle(args["z"]);
			path.Add(p);
		}
		points = path.ToArray();
	}

	void Apply(float f)
	{
		if (fade)
		{
			Material m = GetComponent<Renderer>().material;
			Color c = m.color;
			c.a = fromAlpha + (toAlpha - fromAlpha) * f;
			m.color = c;
			return;
		}
		// The point at fraction f of the path's length.
		float total = 0f;
		for (int i = 1; i < points.Length; i++) total += (points[i] - points[i - 1]).magnitude;
		float left = f * total;
		for (int i = 1; i < points.Length; i++)
		{
			float seg = (points[i] - points[i - 1]).magnitude;
			// The path's points are joined by straight segments here, unlike iTween, which moves
			// along a curve through the points.
			if (left <= seg && seg > 0f) { Position = points[i - 1] + (points[i] - points[i - 1]) * (left / seg); return; }
			left -= seg;
		}
		Position = points[points.Length - 1];
	}

	void Update()
	{
		if (wait > 0f) { wait -= Time.deltaTime; return; }
		if (!started) { started = true; Begin(); }
		percent = time > 0f ? Mathf.Clamp01(percent + Time.deltaTime / time) : 1f;
		Apply(back ? 1f - percent : percent);
		if (percent < 1f) return;
		if (loopType == LoopType.none) Kill();
		else
		{
			percent = 0f;
			wait = delay;
			if (loopType == LoopType.pingPong) back = !back;
		}
		if (args.Contains("oncomplete"))
		{
			GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDestroy() { tweens.Remove(this); }
}
