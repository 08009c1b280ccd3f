// Stand-in for the Unity engine: Transform, a plain hierarchy. World position = parent position +
// parent rotation * (parent scale ⊙ local position); scale ignores rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Setting a parent in this stub sends no OnTransformParentChanged message, unlike Unity, which
	/// sends one whenever a transform's parent changes.
	/// </summary>
	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform m_parent;
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 lossyScale {
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 position {
			get { return m_parent == null ? m_localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, m_localPosition); }
			set {
				if (m_parent == null) { m_localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
				m_localPosition = Vector3.Unscale(v, m_parent.lossyScale);
			}
		}

		public Quaternion rotation {
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value.x, value.y, value.z); } }

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent {
			get { return m_parent; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				m_localScale = m_parent == null ? s : Vector3.Unscale(s, m_parent.lossyScale);
			}
		}

		internal void SetParentRaw(Transform p) {
			if (m_parent != null) m_parent.children.Remove(this);
			m_parent = p;
			if (p != null) p.children.Add(this);
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub, unlike
		/// Unity, which throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		// A child by name, or a path of names ("a/b").
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void Translate(Vector3 translation) { Translate(translation.x, translation.y, translation.z); }
		public void Rotate(Vector3 eulerAngles) { m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
	}
}
