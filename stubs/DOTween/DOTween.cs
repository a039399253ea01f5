// Stand-in for the DOTween animation package: DOAnchorPos moves a RectTransform's anchoredPosition to the
// end value over the duration, on the host's frames (scaled time); SetEase picks linear or the default out-quad.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Unset, Linear, OutQuad }

	public class Tween
	{
		internal RectTransform target;
		internal Vector2 from, to;
		internal float duration, elapsed;
		internal bool begun;
		internal Ease ease = Ease.OutQuad;
	}

	public class Tweener : Tween { }

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		static DOTween()
		{
			Host.AddFrameHook(Update);
			Host.OnReset += tweens.Clear;
		}

		internal static Tweener Add(Tweener t) { tweens.Add(t); return t; }

		static void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.target) { tweens.Remove(t); continue; }
				if (!t.begun) { t.begun = true; t.from = t.target.anchoredPosition; }
				t.elapsed += Time.deltaTime;
				float k = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
				// Any ease but Linear runs as out-quad here; DOTween gives each ease its own
				// curve.
				if (t.ease != Ease.Linear) k = 1 - (1 - k) * (1 - k);
				t.target.anchoredPosition = t.from + (t.to - t.from) * k;
				if (t.elapsed >= t.duration) tweens.Remove(t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// snapping is ignored here; DOTween snaps to whole numbers.
		/// </summary>
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(new Tweener { target = target, to = endValue, duration = duration });
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
	}
}
