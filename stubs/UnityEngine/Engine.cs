// Stand-in for the Unity player loop: life cycle by method name (Awake, OnEnable, Start, FixedUpdate, Update,
// OnDisable, OnDestroy), invokes, coroutines, end-of-frame destroys and scene loading by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Invocation { public string method; public float at, rate; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		internal static string sceneName = "";
		internal static bool building;
		internal static int frame;

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static List<GameObject> Objects()
		{
			objects.RemoveAll(o => o.dead);
			return objects.ToList();
		}

		internal static void Refresh(GameObject go)
		{
			if (building) return;
			Walk(go);
		}

		static void Walk(GameObject go)
		{
			bool now = go.activeInHierarchy;
			if (now == go.wasActive) return;
			go.wasActive = now;
			foreach (Component c in go.components.ToArray())
			{
				if (go.wasActive != now) return;
				if (c is Behaviour b && !b.dead)
				{
					if (now) Activate(b); else Deactivate(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject);
		}

		internal static void Activate(Behaviour b)
		{
			if (b.IsDead || !b.gameObject.wasActive) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.IsDead || !b.gameObject.wasActive) return;
			}
			if (b.enabled && !b.enableCalled) { b.enableCalled = true; Call(b, "OnEnable"); }
			else if (!b.enabled && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
		}

		static void Deactivate(Behaviour b)
		{
			if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
			if (b is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a script's method by name; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static void Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
		}

		internal static void Step(MonoBehaviour mb, Coroutine co)
		{
			bool more;
			try { more = !co.done && co.routine.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); more = false; }
			if (!more || co.done) { co.done = true; mb.coroutines.Remove(co); return; }
			object w = co.routine.Current;
			if (w is IEnumerator nested && !(w is CustomYieldInstruction)) w = mb.StartCoroutine(nested);
			co.wait = w;
			co.frame = frame;
			if (w is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is WaitForEndOfFrame) return false;
			if (co.frame >= frame) return false;
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-5f;
				case AsyncOperation op: return op.isDone;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				case Coroutine inner: return inner.done;
				default: return true;
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
				if (go.wasActive)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && !mb.dead) list.Add(mb);
			return list;
		}

		static bool Live(MonoBehaviour mb) { return !mb.IsDead && mb.gameObject.wasActive; }

		internal static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (AsyncOperation op in loads.ToArray()) op.Tick();
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
				if (Live(mb) && mb.enabled && !mb.started) { mb.started = true; Call(mb, "Start"); }
			// FixedUpdate runs exactly once per frame, just before Update; Unity runs it on a
			// fixed timestep, so a frame can have none or several.
			foreach (string phase in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour mb in scripts)
					if (Live(mb) && mb.enabled && mb.started) Call(mb, phase);
			foreach (MonoBehaviour mb in scripts)
				foreach (Invocation inv in mb.invokes.ToArray())
				{
					if (!Live(mb) || !mb.invokes.Contains(inv) || inv.at > Time.time + 1e-5f) continue;
					if (inv.rate < 0) mb.invokes.Remove(inv); else inv.at += Math.Max(inv.rate, 1e-4f);
					Call(mb, inv.method);
				}
			foreach (MonoBehaviour mb in scripts)
				foreach (Coroutine co in mb.coroutines.ToArray())
					if (Live(mb) && !co.done && Ready(co)) Step(mb, co);
			Host.RunFrameHooks();
			foreach (MonoBehaviour mb in scripts)
				if (Live(mb) && mb.enabled && mb.started) Call(mb, "LateUpdate");
			foreach (MonoBehaviour mb in Scripts())
				foreach (Coroutine co in mb.coroutines.ToArray())
					if (Live(mb) && !co.done && co.wait is WaitForEndOfFrame) Step(mb, co);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time + 1e-5f) { destroys.Remove(d); DestroyNow(d.Key); }
		}

		internal static void QueueDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.IsDead) return;
			if (obj is GameObject go)
			{
				go.activeSelfFlag = false;
				Walk(go);
				Kill(go);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is Behaviour b) { Deactivate(b); if (b.awoken) Call(b, "OnDestroy"); }
				c.dead = true;
				c.gameObject.components.Remove(c);
			}
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is Behaviour b && b.awoken && !b.dead) Call(b, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			go.dead = true;
			foreach (Component c in go.components) c.dead = true;
		}

		internal static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not registered");
				return;
			}
			foreach (GameObject go in Objects())
				if (!go.keep && go.transform.parentT == null && !go.dead) DestroyNow(go);
			sceneName = scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			Time.timeSinceLevelLoad = 0;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in Objects())
				if (go.transform.parentT == null) Walk(go);
		}

		internal static void Reset()
		{
			foreach (GameObject go in Objects()) if (go.transform.parentT == null) DestroyNow(go);
			objects.Clear();
			destroys.Clear();
			loads.Clear();
			sceneName = "";
			frame = 0;
		}
	}
}
