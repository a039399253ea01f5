// The host's side of the engine stand-in (not Unity's API): registers scene builders, loads scenes, runs
// frames, sends focus and quits. The example program and the tests drive the game through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<Action> frameHooks = new List<Action>();
		/// <summary>Called by Reset, for the stand-ins to forget what they kept.</summary>
		public static event Action OnReset;
		/// <summary>Every exception that a script threw (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
		public static void LoadScene(string name) { Engine.LoadScene(name); }
		public static string SceneName { get { return Engine.sceneName; } }

		/// <summary>An object of the loaded scenes by name, inactive ones too (first found).</summary>
		public static GameObject Find(string name)
		{
			GameObject inactive = null;
			foreach (GameObject go in Engine.Objects())
				if (go.name == name && !go.transform.root.gameObject.asset)
				{
					if (go.activeInHierarchy) return go;
					if (inactive == null) inactive = go;
				}
			return inactive;
		}

		/// <summary>Makes an object a prefab: it is not in the scene and its scripts don't run; Instantiate copies it.</summary>
		public static GameObject Prefab(GameObject go) { go.asset = true; Engine.Refresh(go); return go; }

		public static void Frame(float dt = 1f / 30f) { Engine.Frame(dt); Input.EndFrame(); }
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 30f); i > 0; i--) Frame();
		}

		public static void Focus(bool focus)
		{
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb) Engine.Call(mb, "OnApplicationFocus", focus);
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>Screen input in pixels: a finger down (and the mouse button), moved, then lifted.</summary>
		public static void Touch(float x, float y) { Input.Set(TouchPhase.Began, x, y); }
		public static void Move(float x, float y) { Input.Set(TouchPhase.Moved, x, y); }
		public static void Release() { Input.Set(TouchPhase.Ended, Input.mousePosition.x, Input.mousePosition.y); }

		public static void Quit() { PlayerPrefs.Save(); }

		/// <summary>Every object destroyed, time and input back to the start, PlayerPrefs emptied (not the file).</summary>
		public static void Reset(int seed = 1)
		{
			Engine.Reset();
			Errors.Clear();
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Clear();
			PlayerPrefs.Clear(null);
			Random.InitState(seed);
			Application.Clear();
			AudioListener.volume = 1;
			OnReset?.Invoke();
		}

		public static void AddFrameHook(Action hook) { frameHooks.Add(hook); }
		internal static void RunFrameHooks() { foreach (Action hook in frameHooks.ToArray()) hook(); }
	}
}
