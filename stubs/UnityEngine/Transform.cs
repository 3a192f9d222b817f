// Stands in for the Unity engine: Transform (a plain working replacement, written from the game's calls).
// World values follow a plain parent chain: world = parent(localPosition + localRotation * (localScale * p)).
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component
	{
		internal Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentTr is null ? localPosition : parentTr.TransformPoint(localPosition); }
			set { localPosition = parentTr is null ? value : parentTr.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTr is null ? localRotation : parentTr.rotation * localRotation; }
			set { localRotation = parentTr is null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return parentTr is null ? localScale : Vector3.Scale(parentTr.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTr is null ? local : parentTr.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(parentTr is null)) p = parentTr.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		// Both in the object's own space, as Unity's default.
		public void Translate(Vector3 v) { position += TransformDirection(v); }
		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }

		public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
		public Transform root { get { return parentTr is null ? this : parentTr.root; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, whereas Unity
		/// throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int i) { return children[i]; }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, parentTr)) return;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			bool wasActive = go.activeInHierarchy;
			if (parentTr is null) Engine.roots.Remove(go); else parentTr.children.Remove(this);
			parentTr = parent;
			if (parent is null) { if (!go.isAsset) Engine.roots.Add(go); } else parent.children.Add(this);
			if (worldPositionStays)
			{
				rotation = rot; position = pos;
				Vector3 parentScale = parent is null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
			}
			if (wasActive != go.activeInHierarchy) Engine.ActiveChanged(go, !wasActive);
		}

		// Direct children by name, or a relative path "a/b"; inactive children too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.name == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}
}
