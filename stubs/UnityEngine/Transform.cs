// Stand-in for the engine's UnityEngine.Transform: parent and children, local and world position,
// rotation and scale, child lookup and the point conversions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		internal List<Transform> ChildrenList() => children.FindAll(c => !c.destroyed && c.go != null && !c.go.destroyed);
		internal void ResetHierarchy() { parentTransform = null; children = new List<Transform>(); }
		internal void CopyPlacement(Transform t)
		{
			localPos = t.localPos; localRot = t.localRot; localScl = t.localScl;
			parentTransform = t.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(t)] = this;
			children = t.children;
			foreach (Transform c in children) c.parentTransform = this;
		}
		internal void SetParentRaw(Transform p) { parentTransform = p; p?.children.Add(this); }
		internal void DetachFromParent() { parentTransform?.children.Remove(this); parentTransform = null; }

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Scales are multiplied down the parent chain axis by axis, ignoring rotation. A child
		/// turned 90 degrees about z under a parent scaled (2, 1, 1) gives (2, 1, 1) here, where
		/// Unity, working from the world matrix, gives about (1, 2, 1).
		/// </summary>
		public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (local - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform parent { get => parentTransform; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
		public int childCount => ChildrenList().Count;

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = go != null && go.activeInHierarchy;
			DetachFromParent();
			SetParentRaw(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (go != null) World.ActiveChanged(go, wasActive);
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
		/// UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) => ChildrenList()[index];
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.ChildrenList()) if (c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public void SetSiblingIndex(int i) { if (parentTransform == null) return; List<Transform> l = parentTransform.children; l.Remove(this); l.Insert(Math.Min(Math.Max(i, 0), l.Count), this); }
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public IEnumerator GetEnumerator() => ChildrenList().GetEnumerator();

		public void Rotate(Vector3 euler, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) localRot = localRot * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	}
}
