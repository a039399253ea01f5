using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of a prefab: Recycle hides a copy, Spawn hands it out again or makes a new one.
/// </summary>
public static class ObjectPool
{
	static Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
	static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

	public static GameObject Spawn(GameObject prefab)
	{
		Stack<GameObject> pool;
		if (pools.TryGetValue(prefab, out pool))
		{
			while (pool.Count > 0)
			{
				GameObject reused = pool.Pop();
				if (reused != null)
					return reused;
			}
		}
		GameObject copy = Object.Instantiate(prefab);
		prefabOf[copy] = prefab;
		return copy;
	}

	public static void Recycle(GameObject obj)
	{
		GameObject prefab;
		if (obj == null || !prefabOf.TryGetValue(obj, out prefab))
			return;
		obj.SetActive(false);
		if (!pools.ContainsKey(prefab))
			pools[prefab] = new Stack<GameObject>();
		pools[prefab].Push(obj);
	}
}
