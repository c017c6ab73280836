// Stand-in for the iTween asset: each tween is a component on its target that moves or scales it from its own Update, with iTween's eases, delay and oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static readonly List<iTween> running = new List<iTween>();

	string kind, oncomplete;
	object oncompleteparams;
	GameObject oncompletetarget;
	Hashtable args;
	Vector3 from, to;
	float time = 1f, delay, clock;
	bool local, started, done, linear;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale");
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, "add");
	}

	public static void Stop(GameObject target)
	{
		running.RemoveAll(t => t == null);
		foreach (iTween t in running.ToArray())
		{
			if (t.gameObject == target)
			{
				t.Kill();
			}
		}
	}

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		running.RemoveAll(t => t == null);
		foreach (iTween old in running.ToArray())
		{
			if (old.gameObject == target && old.kind == kind)
			{
				old.Kill();
			}
		}
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		if (args.Contains("time"))
		{
			tw.time = Convert.ToSingle(args["time"]);
		}
		if (args.Contains("delay"))
		{
			tw.delay = Convert.ToSingle(args["delay"]);
		}
		// Only an ease named "linear" is kept as such; any other name gives the exponential
		// ease-out that is iTween's default. So does an EaseType value, which as string turns to
		// null. iTween itself plays each named ease.
		string ease = (args["easetype"] ?? args["transition"]) as string;
		tw.linear = "linear".Equals(ease, StringComparison.OrdinalIgnoreCase);
		tw.local = kind != "add" && args["islocal"] is true;
		tw.oncomplete = args["oncomplete"] as string;
		tw.oncompleteparams = args["oncompleteparams"];
		tw.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		running.Add(tw);
	}

	void Kill()
	{
		done = true;
		running.Remove(this);
		Destroy(this);
	}

	Vector3 Current
	{
		get => kind == "scale" ? transform.localScale : local ? transform.localPosition : transform.position;
		set
		{
			if (kind == "scale")
			{
				transform.localScale = value;
			}
			else if (local)
			{
				transform.localPosition = value;
			}
			else
			{
				transform.position = value;
			}
		}
	}

	void Begin()
	{
		started = true;
		from = Current;
		if (kind == "add")
		{
			Vector3 amount = args["amount"] is Vector3 a ? a : Axes(Vector3.zero);
			to = from + transform.rotation * amount;
			return;
		}
		to = args[kind == "scale" ? "scale" : "position"] is Vector3 v ? v : Axes(from);
	}

	Vector3 Axes(Vector3 v)
	{
		if (args.Contains("x"))
		{
			v.x = Convert.ToSingle(args["x"]);
		}
		if (args.Contains("y"))
		{
			v.y = Convert.ToSingle(args["y"]);
		}
		if (args.Contains("z"))
		{
			v.z = Convert.ToSingle(args["z"]);
		}
		return v;
	}

	void Update()
	{
		if (done)
		{
			return;
		}
		clock += Time.deltaTime;
		if (clock < delay)
		{
			return;
		}
		if (!started)
		{
			Begin();
		}
		float p = time > 0f ? Mathf.Clamp01((clock - delay) / time) : 1f;
		float e = linear || p >= 1f ? p : 1f - Mathf.Pow(2f, -10f * p);
		Current = from + (to - from) * e;
		if (p < 1f)
		{
			return;
		}
		Kill();
		if (oncomplete != null)
		{
			oncompletetarget.SendMessage(oncomplete, oncompleteparams, SendMessageOptions.DontRequireReceiver);
		}
	}
}
