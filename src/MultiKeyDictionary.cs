/*
 * Two-level dictionary: the outer key selects an inner dictionary, and the inner key selects the
 * value.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>> {

	/// <summary>
	/// Reading a missing outer key adds an empty inner map first, so this getter can change the
	/// dictionary.
	/// </summary>
	public new Dictionary<T2, T3> this[T1 key] {
		get {
			if (!ContainsKey (key))
				Add (key, new Dictionary<T2, T3> ());

			Dictionary<T2, T3> t;
			TryGetValue (key, out t);
			return t;
		}
	}

	public bool ContainsKey(T1 key1, T2 key2) {
		Dictionary<T2, T3> t;
		TryGetValue (key1, out t);
		if (t == null)
			return false;

		return t.ContainsKey (key2);
	}

}
