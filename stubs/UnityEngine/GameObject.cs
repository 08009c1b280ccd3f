// Stand-in for the Unity engine: GameObject (Unity 3.x: `active` is the object's own flag,
// SetActiveRecursively sets it on the whole hierarchy).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal bool m_active = true;
		internal List<Component> components = new List<Component>();
		Transform m_transform;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false) {
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool unused) {
			this.name = name;
			m_transform = new Transform();
			m_transform.go = this;
			components.Add(m_transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is stored as the tag in this stub, while Unity throws when the tag is not
		/// defined in the tag manager.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool active {
			get { return m_active; }
			set {
				if (m_active == value || destroyed) return;
				m_active = value;
				if (value) Engine.Activate(this, false);
				else Engine.Deactivate(this);
			}
		}

		// Sets every flag first, then sends Awake/OnEnable or OnDisable, parents before children.
		public void SetActiveRecursively(bool state) {
			List<GameObject> changed = new List<GameObject>();
			Gather(state, changed);
			foreach (GameObject go in changed) go.m_active = state;
			foreach (GameObject go in changed) if (state) Engine.Activate(go, false); else Engine.Deactivate(go);
		}

		void Gather(bool state, List<GameObject> changed) {
			if (destroyed) return;
			if (m_active != state) changed.Add(this);
			foreach (Transform c in m_transform.children) c.gameObject.Gather(state, changed);
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.Register(c);
			if (m_active) Engine.Wake(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) {
			Type found = null;
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
				if (found != null) break;
			}
			if (found == null) {
				Debug.LogError("AddComponent: class '" + className + "' not found");
				return null;
			}
			return AddComponent(found);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type type) {
			if (m_active) {
				Component c = GetComponent(type);
				if (c != null) return c;
			}
			foreach (Transform t in m_transform.children) {
				Component c = t.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}

		void Collect(Type type, bool includeInactive, List<Component> found) {
			if (m_active || includeInactive)
				foreach (Component c in components) if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform t in m_transform.children) t.gameObject.Collect(type, includeInactive, found);
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
			T[] result = new T[all.Length];
			Array.Copy(all, result, all.Length);
			return result;
		}

		// Finds an active object by name, or by a path of names ("a/b/c", "/root/child").
		public static GameObject Find(string name) {
			string[] parts = name.TrimStart('/').Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in Engine.objects) {
				if (!go || !go.m_active || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--) {
					t = t.parent;
					if (t == null || t.name != parts[i]) break;
				}
				if (i < 0 && (!rooted || t.parent == null)) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that no object carries, defined or not, gives an empty array in this stub, while
		/// Unity throws for a tag that is not defined in the tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects) if (go && go.m_active && go.m_tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}
