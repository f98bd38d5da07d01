// Stand-in for the iTween plug-in: ScaleTo and MoveTo as linear tweens of localScale and position,
// advanced by the engine stand-in's loop. Written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	static List<iTween> tweens = new List<iTween>();
	GameObject target;
	Vector3 from, to;
	float time, elapsed;
	Action<Vector3> apply;

	static iTween()
	{
		World.Tweens += (deltaTime, realDeltaTime) => {
			foreach (iTween tw in tweens.ToArray())
			{
				if (tw.target == null) { tweens.Remove(tw); continue; }
				if (!tw.target.activeInHierarchy) continue;
				tw.elapsed += deltaTime;
				tw.apply(Vector3.Lerp(tw.from, tw.to, tw.time > 0 ? tw.elapsed / tw.time : 1));
				if (tw.elapsed >= tw.time) tweens.Remove(tw);
			}
		};
	}

	static void Start(GameObject target, Vector3 from, Vector3 to, float time, Action<Vector3> apply)
	{
		tweens.Add(new iTween { target = target, from = from, to = to, time = time, apply = apply });
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Start(target, target.transform.localScale, scale, time, v => target.transform.localScale = v);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Start(target, target.transform.position, position, time, v => target.transform.position = v);
	}
}
