// Stand-in for the LeanTween tweening plug-in: value, scaleX and cancel, advanced linearly each
// frame by the engine stand-in's loop. Written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal GameObject target;
	internal Action<float> onUpdate;
	internal float from, to, time, elapsed;
	internal bool useEstimatedTime;
	internal Action<object> onComplete;

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = o => onComplete();
		return this;
	}

	public LTDescr setOnComplete(Action<object> onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>True: the tween runs on real time, whatever Time.timeScale is.</summary>
	public LTDescr setUseEstimatedTime(bool useEstimatedTime)
	{
		this.useEstimatedTime = useEstimatedTime;
		return this;
	}
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		World.Tweens += Advance;
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		LTDescr d = new LTDescr { target = gameObject, onUpdate = callOnUpdate, from = from, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return value(gameObject, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), t.localScale.x, to, time);
	}

	/// <summary>Stops the object's tweens; none calls its completion.</summary>
	public static void cancel(GameObject gameObject)
	{
		tweens.RemoveAll(d => d.target == gameObject);
	}

	static void Advance(float deltaTime, float realDeltaTime)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (!tweens.Contains(d)) continue;
			if (d.target == null) { tweens.Remove(d); continue; }
			d.elapsed += d.useEstimatedTime ? realDeltaTime : deltaTime;
			float t = d.time > 0 ? Mathf.Clamp01(d.elapsed / d.time) : 1;
			d.onUpdate(d.from + (d.to - d.from) * t);
			if (t < 1) continue;
			tweens.Remove(d);
			if (d.onComplete != null) d.onComplete(null);
		}
	}
}
