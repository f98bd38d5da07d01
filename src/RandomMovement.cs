using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves through the points under source, all of them in `time` seconds, after `delay`: in their
/// order when useSourceAsPath is set, otherwise in a random order.
/// </summary>
public class RandomMovement : MonoBehaviour
{
	public GameObject source;
	public float delay;
	public float time = 1;
	public bool useSourceAsPath;
	public bool startFromFirstPoint;
	public bool overrideUpdateCallBack;
	private List<Vector3> path;
	private float progress;

	void Start()
	{
		path = new List<Vector3>();
		if (!startFromFirstPoint)
			path.Add(transform.position);
		List<Transform> points = new List<Transform>();
		for (int i = 0; i < source.transform.childCount; i++)
			points.Add(source.transform.GetChild(i));
		while (points.Count > 0)
		{
			int next = useSourceAsPath ? 0 : Random.Range(0, points.Count);
			path.Add(points[next].position);
			points.RemoveAt(next);
		}
	}

	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (path.Count < 2)
			return;
		progress = Mathf.Clamp01(progress + Time.deltaTime / time);
		float leg = progress * (path.Count - 1);
		int i = Mathf.Min((int)leg, path.Count - 2);
		transform.position = Vector3.Lerp(path[i], path[i + 1], leg - i);
	}
}
