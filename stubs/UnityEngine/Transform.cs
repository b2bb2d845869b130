// Stand-in for Unity's Transform and RectTransform: a parent/child tree with local position, scale and a z rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTr;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTr; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Vector3 scale = lossyScale;
			Vector3 euler = eulerAngles;
			bool was = gameObject.activeInHierarchy;
			setParentRaw(p);
			if (worldPositionStays)
			{
				position = pos;
				eulerAngles = euler;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
			}
			bool now = gameObject.activeInHierarchy;
			if (was && !now) Engine.stopCoroutinesIn(gameObject);
			if (!was && now) Engine.awakeTree(gameObject);
		}

		private static float div(float a, float b) { return b == 0 ? 0 : a / b; }

		internal void setParentRaw(Transform p)
		{
			if (parentTr != null) parentTr.children.Remove(this);
			parentTr = p;
			if (p != null) p.children.Add(this);
		}

		internal Transform copyLocal()
		{
			Transform t = (Transform)MemberwiseClone();
			t.parentTr = null;
			t.children = new List<Transform>();
			return t;
		}

		public Vector3 position
		{
			get { return parentTr == null ? localPosition : parentTr.TransformPoint(localPosition); }
			set { localPosition = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			// Angles add per axis and are not wrapped to 0..360 as Unity's eulerAngles are.
			get { return parentTr == null ? localEulerAngles : parentTr.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTr == null ? value : value - parentTr.eulerAngles; }
		}

		public Vector3 lossyScale
		{
			get { return parentTr == null ? localScale : Vector3.Scale(parentTr.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = Vector3.Scale(localScale, p);
			float a = localEulerAngles.z * Mathf.Deg2Rad;
			// Only the z angle turns points; Unity rotates by all three angles.
			Vector3 r = new Vector3(s.x * Mathf.Cos(a) - s.y * Mathf.Sin(a), s.x * Mathf.Sin(a) + s.y * Mathf.Cos(a), s.z);
			Vector3 q = localPosition + r;
			return parentTr == null ? q : parentTr.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 w = parentTr == null ? p : parentTr.InverseTransformPoint(p);
			Vector3 d = w - localPosition;
			float a = -localEulerAngles.z * Mathf.Deg2Rad;
			Vector3 r = new Vector3(d.x * Mathf.Cos(a) - d.y * Mathf.Sin(a), d.x * Mathf.Sin(a) + d.y * Mathf.Cos(a), d.z);
			return new Vector3(div(r.x, localScale.x), div(r.y, localScale.y), div(r.z, localScale.z));
		}

		public void Rotate(Vector3 euler) { localEulerAngles += euler; }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its order here; in Unity it is reordered among the scene's
			// roots.
			if (parentTr == null) return;
			parentTr.children.Remove(this);
			parentTr.children.Insert(Mathf.Clamp(index, 0, parentTr.children.Count), this);
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) sizeDelta.x = size;
			else sizeDelta.y = size;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
