// Stand-in for UnityEngine.Transform: parent, children, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
		public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
		public void SetAsLastSibling() { if (parentValue != null) { parentValue.children.Remove(this); parentValue.children.Add(this); } }
		public bool IsChildOf(Transform t) { for (Transform p = this; p != null; p = p.parentValue) if (p == t) return true; return false; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			parentValue?.children.Remove(this);
			parentValue = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			if (wasActive != gameObject.activeInHierarchy) EngineHost.activeChanged(gameObject, !wasActive);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => !c.destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentValue == null ? v : parentValue.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentValue != null) p = parentValue.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(div(v.x, localScale.x), div(v.y, localScale.y), div(v.z, localScale.z));
		}
		static float div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space space) { position += space == Space.Self ? rotation * t : t; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(float x, float y, float z, Space space) { Translate(new Vector3(x, y, z), space); }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
	}
}
