// Stand-in for the Unity engine: Transform (hierarchy and TRS composed through the parents) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component, IEnumerable {
	internal Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	internal Vector3 localPos = Vector3.zero;
	internal Quaternion localRot = Quaternion.identity;
	internal Vector3 localScl = Vector3.one;

	internal Transform() { }

	// ---- hierarchy ----
	public Transform parent {
		get { return parentTransform; }
		set { SetParent(value, true); }
	}

	public void SetParent(Transform p) { SetParent(p, true); }

	public void SetParent(Transform p, bool worldPositionStays) {
		if (p == this || (p != null && p.IsChildOf(this)))
			return;
		Vector3 pos = position;
		Quaternion rot = rotation;
		Vector3 scl = lossyScale;
		if (parentTransform != null)
			parentTransform.children.Remove(this);
		parentTransform = p;
		if (p != null)
			p.children.Add(this);
		if (worldPositionStays) {
			position = pos;
			rotation = rot;
			Vector3 ps = p != null ? p.lossyScale : Vector3.one;
			localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
		}
		World.SyncHierarchy(owner);
	}

	static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

	public Transform root {
		get {
			Transform t = this;
			while (t.parentTransform != null)
				t = t.parentTransform;
			return t;
		}
	}

	public int childCount { get { return children.Count; } }
	public Transform GetChild(int index) { return children[index]; }
	public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

	public bool IsChildOf(Transform p) {
		for (Transform t = this; t != null; t = t.parentTransform)
			if (t == p)
				return true;
		return false;
	}

	public Transform Find(string name) {
		Transform t = this;
		foreach (string part in name.Split('/')) {
			Transform found = null;
			foreach (Transform c in t.children)
				if (c.owner.name == part) {
					found = c;
					break;
				}
			if (found == null)
				return null;
			t = found;
		}
		return t;
	}
	public Transform FindChild(string name) { return Find(name); }

	/// <summary>
	/// A root always reports 0 here, and SetSiblingIndex leaves a root where it is; Unity also
	/// orders root objects within their scene.
	/// </summary>
	public int GetSiblingIndex() { return parentTransform != null ? parentTransform.children.IndexOf(this) : 0; }
	public void SetSiblingIndex(int index) {
		if (parentTransform == null)
			return;
		List<Transform> list = parentTransform.children;
		list.Remove(this);
		list.Insert(Mathf.Clamp(index, 0, list.Count), this);
	}
	public void SetAsFirstSibling() { SetSiblingIndex(0); }
	public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

	// ---- local values ----
	public Vector3 localPosition {
		get { return localPos; }
		set { localPos = value; }
	}
	public Quaternion localRotation {
		get { return localRot; }
		set { localRot = value.normalized; }
	}
	public Vector3 localScale {
		get { return localScl; }
		set { localScl = value; }
	}

	// ---- world values ----
	public Vector3 position {
		get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
		set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
	}
	public Quaternion rotation {
		get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
		set { localRot = (parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value).normalized; }
	}
	public Vector3 eulerAngles {
		get { return rotation.eulerAngles; }
		set { rotation = Quaternion.Euler(value); }
	}
	public Vector3 lossyScale {
		get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
	}

	public Vector3 right {
		get { return rotation * Vector3.right; }
		set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
	}
	public Vector3 up {
		get { return rotation * Vector3.up; }
		set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
	}
	public Vector3 forward {
		get { return rotation * Vector3.forward; }
		set { rotation = Quaternion.LookRotation(value); }
	}

	// world = parent.TRS * local.TRS
	public Vector3 TransformPoint(Vector3 p) {
		Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
		return parentTransform == null ? v : parentTransform.TransformPoint(v);
	}

	public Vector3 InverseTransformPoint(Vector3 p) {
		Vector3 v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
		v = Quaternion.Inverse(localRot) * (v - localPos);
		return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
	}

	public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

	// ---- motion ----
	// Both in the transform's own space, as Unity's default (Space.Self).
	public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }

	public void Rotate(Vector3 eulers) { localRotation = localRot * Quaternion.Euler(eulers); }
	public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

	internal void CopyFrom(Transform t) {
		localPos = t.localPos;
		localRot = t.localRot;
		localScl = t.localScl;
	}
}

public sealed class RectTransform : Transform {
	public Vector2 sizeDelta;

	internal RectTransform() { }

	// Anchors are not laid out: the anchored position is the local position.
	public Vector2 anchoredPosition {
		get { return new Vector2(localPos.x, localPos.y); }
		set { localPos = new Vector3(value.x, value.y, localPos.z); }
	}
}
}
