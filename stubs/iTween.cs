// Replacement for the iTween tweening library, written from this project's calls: ScaleTo, FadeTo
// and MoveBy tween a GameObject in game time, each as a component on it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop }

	string kind;
	Hashtable args;
	float delay, time, elapsed;
	bool begun;
	Vector3 from, to;
	List<Renderer> renderers;
	List<float> fromAlpha;

	/// <summary>Key/value pairs; keys are case-insensitive.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Scales the object to "scale".</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", args); }

	/// <summary>Fades the Renderers of the object and its children to "alpha" (or "amount").</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Add(target, "fade", args); }

	/// <summary>Moves the object by "x", "y" and "z".</summary>
	public static void MoveBy(GameObject target, Hashtable args) { Add(target, "move", args); }

	static void Add(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number("delay", 0, args);
		tween.time = Number("time", 1, args);
	}

	static float Number(string key, float fallback, Hashtable args)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun)
			Begin();
		float t = time <= 0 ? 1 : Mathf.Clamp((elapsed - delay) / time, 0, 1);
		Apply(t < 1 && "easeInOutExpo".Equals(args["easetype"]) ? EaseInOutExpo(t) : t);
		if (t < 1)
			return;
		if (LoopType.loop.Equals(args["looptype"]))
		{
			elapsed = delay;
			return;
		}
		if (args.ContainsKey("oncomplete"))
			((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage((string)args["oncomplete"]);
		Destroy(this);
	}

	/// <summary>Takes the value from where it is when the delay is over.</summary>
	void Begin()
	{
		begun = true;
		if (kind == "scale")
		{
			from = transform.localScale;
			to = (Vector3)args["scale"];
		}
		else if (kind == "move")
		{
			from = transform.position;
			to = from + new Vector3(Number("x", 0, args), Number("y", 0, args), Number("z", 0, args));
		}
		else
		{
			renderers = new List<Renderer>();
			Collect(transform);
			fromAlpha = renderers.ConvertAll(r => r.material.color.a);
			to.x = Number(args.ContainsKey("alpha") ? "alpha" : "amount", 0, args);
		}
	}

	void Collect(Transform t)
	{
		Renderer r = t.GetComponent<Renderer>();
		if (r != null)
			renderers.Add(r);
		for (int i = 0; i < t.childCount; i++)
			Collect(t.GetChild(i));
	}

	void Apply(float f)
	{
		if (kind == "scale")
			transform.localScale = from + (to - from) * f;
		else if (kind == "move")
			transform.position = from + (to - from) * f;
		else
			for (int i = 0; i < renderers.Count; i++)
				renderers[i].material.color.a = fromAlpha[i] + (to.x - fromAlpha[i]) * f;
	}

	static float EaseInOutExpo(float t)
	{
		return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
	}
}
