// Stand-in for the Unity engine: Object (destroyed objects equal null), Destroy, Instantiate and the
// object look-ups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Instantiate in this stub copies only the public fields of the project's own components,
	/// while Unity also copies private fields marked SerializeField, so such a field keeps its
	/// default value in the clone. The engine's own component types get every field copied except
	/// readonly and NonSerialized ones.
	/// </summary>
	public class Object {
		internal bool destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) {
			if (obj) Engine.toDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) {
			if (obj) Engine.Kill(obj);
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the target alive when a new scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go || !go.active) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (c && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		// Clones a GameObject hierarchy (or a component's GameObject, returning the matching
		// component). Public fields are copied; references into the cloned hierarchy are remapped.
		public static Object Instantiate(Object original) {
			if (!original) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (src == null) {
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();
			GameObject root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			Engine.Activate(root, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs) {
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.m_active = src.m_active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParentRaw(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform || !c) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				go.components.Add(n);
				Engine.Register(n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		// Public fields of the project's components (all fields of the engine's own ones).
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Behaviour) ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (engine ? BindingFlags.NonPublic : 0))) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					object v = f.GetValue(from);
					Type ft = f.FieldType;
					if (v is Object) v = Remap((Object)v, map);
					else if (v is Array) {
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object) a.SetValue(Remap((Object)a.GetValue(i), map), i);
						v = a;
					} else if (v is IList && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
						IList l = (IList)Activator.CreateInstance(ft);
						foreach (object o in (IList)v) l.Add(o is Object ? Remap((Object)o, map) : o);
						v = l;
					} else if (v is IDictionary && engine) v = Activator.CreateInstance(ft, v);
					else if (v is ICollection) continue;
					f.SetValue(to, v);
				}
			}
		}

		static Object Remap(Object o, Dictionary<Object, Object> map) {
			Object r;
			return map.TryGetValue(o, out r) ? r : o;
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Animation animation { get { return go.animation; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component {
		internal bool m_enabled = true;

		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.m_active) Engine.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Coroutine.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? -1 : 1);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return new Coroutine();
			}
			IEnumerator e = (IEnumerator)m.Invoke(this, value == null && m.GetParameters().Length == 0 ? null : new object[] { value });
			return Coroutine.Start(this, e, methodName);
		}

		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, frame = Engine.frame, phase = Engine.phase });
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
