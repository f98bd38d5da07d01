// Stand-in for the object pool plug-in: Spawn reuses a recycled copy of a prefab or makes a new
// one; Recycle deactivates a copy and returns it to its prefab's pool.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	static Dictionary<Object, Stack<GameObject>> pools = new Dictionary<Object, Stack<GameObject>>();
	static Dictionary<GameObject, Object> prefabOf = new Dictionary<GameObject, Object>();

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		Stack<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool)) pools[prefab] = pool = new Stack<GameObject>();
		GameObject copy = null;
		while (pool.Count > 0 && copy == null) copy = pool.Pop();
		if (copy == null)
		{
			copy = ((T)Object.Instantiate(prefab, position, prefab.transform.rotation)).gameObject;
			prefabOf[copy] = prefab;
		}
		copy.transform.parent = null;
		copy.transform.position = position;
		copy.transform.rotation = prefab.transform.rotation;
		copy.SetActive(true);
		return copy.GetComponent<T>();
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		Object prefab;
		obj.gameObject.SetActive(false);
		if (prefabOf.TryGetValue(obj.gameObject, out prefab) && !pools[prefab].Contains(obj.gameObject)) pools[prefab].Push(obj.gameObject);
	}
}
