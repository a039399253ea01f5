// Stand-in for Unity's 2D physics queries: Physics2D.LinecastAll against the box and circle colliders of
// active objects (world units; rotation and scale are not applied), nearest hit first; layer names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal abstract bool Cast(Vector2 start, Vector2 d, out float t, out Vector2 normal);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override bool Cast(Vector2 s, Vector2 d, out float t, out Vector2 normal)
		{
			Vector2 c = (Vector2)transform.position + offset;
			float[] min = { c.x - size.x / 2, c.y - size.y / 2 }, max = { c.x + size.x / 2, c.y + size.y / 2 };
			float[] start = { s.x, s.y }, dir = { d.x, d.y };
			float tmin = 0, tmax = 1;
			int axis = -1;
			normal = Vector2.zero;
			t = 0;
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (start[i] < min[i] || start[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - start[i]) / dir[i], t2 = (max[i] - start[i]) / dir[i];
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			t = tmin;
			if (axis < 0) normal = -d.normalized;
			else normal = axis == 0 ? new Vector2(-Math.Sign(dir[0]), 0) : new Vector2(0, -Math.Sign(dir[1]));
			return true;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Cast(Vector2 s, Vector2 d, out float t, out Vector2 normal)
		{
			Vector2 c = (Vector2)transform.position + offset;
			Vector2 f = s - c;
			float a = Vector2.Dot(d, d), b = 2 * Vector2.Dot(f, d), cc = Vector2.Dot(f, f) - radius * radius;
			t = 0;
			normal = -d.normalized;
			if (cc <= 0) return true;
			float disc = b * b - 4 * a * cc;
			if (disc < 0 || a < 1e-12f) return false;
			t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
			if (t < 0 || t > 1) return false;
			normal = (s + d * t - c).normalized;
			return true;
		}
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Vector2 normal;
		public float distance;
		public float fraction;
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
		{
			Vector2 d = end - start;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (GameObject go in Engine.Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider2D col in go.GetComponents<Collider2D>())
					if (col.enabled && col.Cast(start, d, out float t, out Vector2 n))
						hits.Add(new RaycastHit2D { point = start + d * t, normal = n, fraction = t, distance = d.magnitude * t, collider = col });
			}
			return hits.OrderBy(h => h.fraction).ToArray();
		}
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "Ball" };
		/// <summary>
		/// A name not in the table gives -1, as in Unity. The names here are a fixed table rather
		/// than the project's layer settings. LayerMask here is a static class, while Unity's is a
		/// struct that can also be used as a mask.
		/// </summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}
}
