// Stands in for Unity's Transform and RectTransform: a hierarchy of local position/rotation/scale,
// world values composed through the parents.
using System;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		internal void CopyFrom(Transform t)
		{
			lp = t.lp;
			lr = t.lr;
			ls = t.ls;
			parentT = t.parentT;
			children = t.children;
			children.ForEach(c => c.parentT = this);
			if (parentT != null)
			{
				parentT.children[parentT.children.IndexOf(t)] = this;
			}
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		/// <summary>
		/// TransformPoint and InverseTransformPoint are internal in this stub, unlike Unity, where
		/// both are public.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? q : parentT.TransformPoint(q);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(lr) * (q - lp), ls);
		}

		// A zero scale can't be undone: that axis is left as it is.
		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
		}

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == (object)parentT)
			{
				return;
			}
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			Detach();
			Attach(p);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = p == null ? ws : Divide(ws, p.lossyScale);
			}
			Engine.Refresh(gameObject);
		}

		internal void Detach()
		{
			if (parentT == null)
			{
				Engine.roots.Remove(gameObject);
			}
			else
			{
				parentT.children.Remove(this);
			}
			parentT = null;
		}

		internal void Attach(Transform p)
		{
			parentT = p;
			if (p == null)
			{
				Engine.roots.Add(gameObject);
			}
			else
			{
				p.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index outside 0 to childCount - 1 throws the List's ArgumentOutOfRangeException in
		/// this stub, while Unity throws a UnityException ("Transform child out of bounds").
		/// </summary>
		public Transform GetChild(int index)
		{
			return children[index];
		}

		// A direct child by name, or a path of names joined by '/'; active or not.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	// anchoredPosition is the local x/y (anchors taken at the parent's centre); rect has the size (sizeDelta).
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// The returned rect keeps x and y at zero here, while Unity gives the corner offset from
		/// the pivot, which is -width/2 and -height/2 for a centred pivot.
		/// </summary>
		public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
	}
}
