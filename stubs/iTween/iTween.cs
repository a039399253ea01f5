// Stand-in for the iTween animation package: MoveTo moves the target's "x", "y" and "z" (local where
// "islocal") over "time" seconds on the host's frames, linearly, then sends "onComplete" to "onCompleteTarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	Vector3 from, to;
	float time, elapsed;
	bool local;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLower()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>()) DestroyImmediate(old);
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.from = t.local ? target.transform.localPosition : target.transform.position;
		t.to = new Vector3(Get(args, "x", t.from.x), Get(args, "y", t.from.y), Get(args, "z", t.from.z));
		t.time = Get(args, "time", 1f);
	}

	static float Get(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		// Always moves linearly and ignores any "easetype", whereas iTween's own MoveTo eases,
		// with easeOutExpo when none is given.
		Vector3 p = Vector3.Lerp(from, to, time <= 0 ? 1 : elapsed / time);
		if (local) transform.localPosition = p; else transform.position = p;
		if (elapsed < time) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
		}
	}
}
