// Stand-in for the Unity engine: the frame loop the host drives (Engine), messages by reflection,
// coroutines, Invoke timers, trigger overlaps and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal const int PRE = -1, START = 0, FIXED = 1, TRIGGER = 2, FIXED_WAIT = 3, UPDATE = 4, COROUTINES = 5, INVOKE = 6, END_OF_FRAME = 7, DESTROY = 8, POST = 100;
		internal const float DELTA = 0.02f;

		internal class Timer { public MonoBehaviour owner; public string method; public double due; public int frame, phase; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Collider> colliders = new List<Collider>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Timer> invokes = new List<Timer>();
		internal static List<Object> toDestroy = new List<Object>();
		static HashSet<long> overlaps = new HashSet<long>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int frame, phase = PRE;
		internal static double time;
		static List<string> log = new List<string>();

		public static bool QuitRequested { get; internal set; }
		public static List<string> Log { get { return log; } }

		// Drops every object without messages; time 0, input cleared, quit flag off, log cleared.
		public static void Reset() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); colliders.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); overlaps.Clear();
			frame = 0; phase = PRE; time = 0;
			Input.Clear();
			QuitRequested = false;
			log.Clear();
			Random.rng = new System.Random(0);
		}

		public static void Step() {
			frame++;
			Input.BeginFrame();
			phase = START;
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b)) Begin(b);
			phase = FIXED;
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b)) { Begin(b); if (Runs(b)) Send(b, "FixedUpdate"); }
			phase = TRIGGER;
			Triggers();
			phase = FIXED_WAIT;
			Resume();
			phase = UPDATE;
			// FixedUpdate runs exactly once per frame and LateUpdate is never sent. Unity runs
			// FixedUpdate once for each elapsed fixed step (possibly zero or several times a
			// frame) and calls LateUpdate after Update every frame.
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b)) { Begin(b); if (Runs(b)) Send(b, "Update"); }
			phase = COROUTINES;
			Resume();
			phase = INVOKE;
			foreach (Timer t in invokes.ToArray()) {
				if (time < t.due - 1e-5 || !Before(t.frame, t.phase)) continue;
				invokes.Remove(t);
				if (!t.owner) continue;
				MethodInfo m = FindMethod(t.owner.GetType(), t.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
				else Call(t.owner, m, null);
			}
			phase = END_OF_FRAME;
			Resume();
			phase = DESTROY;
			while (toDestroy.Count > 0) {
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				Kill(o);
			}
			coroutines.RemoveAll(c => c.done);
			time = frame * (double)DELTA;
			Input.EndFrame();
			phase = POST;
		}

		public static void Run(int frames) {
			for (int i = 0; i < frames; i++) Step();
		}

		public static bool RunUntil(Func<bool> done, int maxFrames = 2000) {
			for (int i = 0; i < maxFrames; i++) {
				if (done()) return true;
				Step();
			}
			return done();
		}

		public static void Press(string button) { Input.pressed.Add(button); }
		public static void Hold(string button, bool held) { if (held) Input.held.Add(button); else Input.held.Remove(button); }
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

		internal static void Print(string line) {
			Console.Out.WriteLine(line);
			log.Add(line);
		}

		// True if (f, p) comes before the current point of the frame.
		internal static bool Before(int f, int p) { return f < frame || (f == frame && p < phase); }

		static bool Runs(MonoBehaviour b) { return b && b.awoken && b.m_enabled && b.go.m_active; }

		static void Begin(MonoBehaviour b) {
			if (b.started) return;
			b.started = true;
			Send(b, "Start");
		}

		internal static MethodInfo FindMethod(Type type, string name, int args) {
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && (args < 0 ? mi.GetParameters().Length <= 1 : mi.GetParameters().Length == args)) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static void Send(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = FindMethod(b.GetType(), message, args.Length);
			if (m != null) Call(b, m, args.Length == 0 ? null : args);
		}

		static void Call(MonoBehaviour b, MethodInfo m, object[] args) {
			try {
				object r = m.Invoke(b, args);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			} catch (TargetInvocationException e) {
				Exception(e.InnerException);
			}
		}

		internal static void Exception(Exception e) { Print("Exception: " + e); }

		internal static void Register(Component c) {
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
		}

		// Awake (once) and OnEnable for a component of an active object.
		internal static void Wake(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b) return;
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b && b.m_enabled && b.go.m_active) Send(b, "OnEnable");
		}

		internal static void Activate(GameObject go, bool recursive) {
			if (go.m_active) foreach (Component c in go.components.ToArray()) Wake(c);
			if (recursive) foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject, true);
		}

		internal static void Deactivate(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
				if (b.awoken && b.m_enabled) Send(b, "OnDisable");
			}
		}

		internal static void Kill(Object o) {
			if (!o) return;
			GameObject go = o as GameObject;
			if (go != null) {
				if (go.m_active) Deactivate(go);
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.awoken) Send(b, "OnDestroy");
					c.destroyed = true;
				}
				go.destroyed = true;
				foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
				go.transform.SetParentRaw(null);
				objects.Remove(go);
				behaviours.RemoveAll(b => b.go == go);
				colliders.RemoveAll(c => c.go == go);
				return;
			}
			Component comp = o as Component;
			if (comp != null) {
				if (comp is Transform) { Kill(comp.go); return; }
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null) {
					foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
					if (b.awoken && b.m_enabled && b.go.m_active) Send(b, "OnDisable");
					if (b.awoken) Send(b, "OnDestroy");
					behaviours.Remove(b);
				}
				if (comp is Collider) colliders.Remove((Collider)comp);
				comp.go.components.Remove(comp);
			}
			o.destroyed = true;
		}

		static void Resume() {
			foreach (Coroutine c in coroutines.ToArray()) if (c.Due()) c.Next();
		}

		// Box overlaps between colliders on active objects where at least one has a Rigidbody.
		static void Triggers() {
			HashSet<long> now = new HashSet<long>();
			List<Collider> live = colliders.FindAll(c => c && c.go.m_active);
			bool[] body = live.ConvertAll(c => c.HasBody()).ToArray();
			for (int i = 0; i < live.Count; i++) {
				if (!body[i]) continue;
				Collider a = live[i];
				for (int j = 0; j < live.Count; j++) {
					Collider b = live[j];
					if (j == i || (body[j] && j < i) || a.go == b.go || !a.Overlaps(b)) continue;
					long key = Key(a, b);
					now.Add(key);
					if (!overlaps.Contains(key)) Trigger(a, b, "OnTriggerEnter");
				}
			}
			foreach (long key in overlaps) {
				if (now.Contains(key)) continue;
				Collider a = live.Find(c => c.id == (int)(key >> 32)), b = live.Find(c => c.id == (int)(key & 0xffffffff));
				if (a && b) Trigger(a, b, "OnTriggerExit");
			}
			overlaps = now;
		}

		static long Key(Collider a, Collider b) {
			return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
		}

		static void Trigger(Collider a, Collider b, string message) {
			foreach (Component c in a.go.components.ToArray()) if (c is MonoBehaviour && c && a && b) Send((MonoBehaviour)c, message, b);
			foreach (Component c in b.go.components.ToArray()) if (c is MonoBehaviour && c && a && b) Send((MonoBehaviour)c, message, a);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction {
		/// <summary>
		/// Always done with progress 1, because nothing is loaded. A Unity operation reports its
		/// progress over the frames the load takes.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
	}

	// A running coroutine. It resumes in the phase its yielded value asks for; any other value
	// waits one frame. Yielding an IEnumerator runs it as a nested coroutine and waits for it.
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done = true;
		internal object wait;
		internal double until;
		internal int frame, phase;
		List<Coroutine> waiters;

		internal Coroutine() { }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (routine == null) return c;
			if (owner.go == null || !owner.go.m_active) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return c;
			}
			c.done = false;
			Engine.coroutines.Add(c);
			c.Next();
			return c;
		}

		internal bool Due() {
			if (done) return false;
			if (!owner || !owner.go.m_active) { done = true; return false; }
			if (wait is WaitForFixedUpdate) return Engine.phase == Engine.FIXED_WAIT && Engine.Before(frame, phase);
			if (wait is WaitForEndOfFrame) return Engine.phase == Engine.END_OF_FRAME && Engine.Before(frame, phase);
			if (Engine.phase != Engine.COROUTINES || frame >= Engine.frame) return false;
			if (wait is WaitForSeconds) return Engine.time >= until - 1e-5;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return true;
		}

		internal void Next() {
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Engine.Exception(e);
				more = false;
			}
			if (done) return;
			if (!more) {
				done = true;
				if (waiters != null) foreach (Coroutine w in waiters) if (!w.done && w.wait == this && w.owner && w.owner.go.m_active) w.Next();
				return;
			}
			wait = routine.Current;
			frame = Engine.frame;
			phase = Engine.phase;
			if (wait is IEnumerator) wait = Start(owner, (IEnumerator)wait, null);
			if (wait is WaitForSeconds) until = Engine.time + ((WaitForSeconds)wait).seconds;
			Coroutine child = wait as Coroutine;
			if (child != null && !child.done) {
				if (child.waiters == null) child.waiters = new List<Coroutine>();
				child.waiters.Add(this);
			}
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 0.02 s, and nothing in this file reads timeScale, so
		/// deltaTime, time and WaitForSeconds ignore it. In Unity, deltaTime follows the real frame
		/// time, and both deltaTime and time scale with timeScale.
		/// </summary>
		public static float deltaTime { get { return Engine.DELTA; } }
		public static float fixedDeltaTime { get { return Engine.DELTA; } }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get { return Engine.frame; } }
	}

	// Virtual buttons and axes, set by the host through Engine.Press/Hold/SetAxis. No joysticks.
	public static class Input {
		internal static HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> now = new HashSet<string>(), last = new HashSet<string>(), down = new HashSet<string>();

		internal static void Clear() {
			held.Clear(); pressed.Clear(); axes.Clear(); now.Clear(); last.Clear(); down.Clear();
		}

		internal static void BeginFrame() {
			now = new HashSet<string>(held);
			now.UnionWith(pressed);
			down = new HashSet<string>(pressed);
			foreach (string b in now) if (!last.Contains(b)) down.Add(b);
			pressed.Clear();
		}

		internal static void EndFrame() {
			last = now;
			now = new HashSet<string>(held);
			down = new HashSet<string>();
		}

		/// <summary>
		/// Any name is accepted: an unset button reads false and an unset axis reads 0. Unity
		/// throws an ArgumentException for a name not defined in the Input Manager.
		/// </summary>
		public static bool GetButton(string name) { return now.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return last.Contains(name) && !now.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		/// <summary>
		/// GetAxis returns exactly what the host set, so it equals GetAxisRaw. Unity smooths
		/// GetAxis for keyboard and joystick input.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static string[] GetJoystickNames() { return new string[0]; }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings and errors go to the same log as Log, with nothing marking their level. Unity
		/// records each with its own log type.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	public static class Screen {
		/// <summary>
		/// Width and height are settable, defaulting to 1024 by 768. In Unity they are read-only
		/// and report the real screen or window size.
		/// </summary>
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static bool fullScreen { get; set; }
	}

	public static class Application {
		static string m_dataPath, m_persistentDataPath;

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;

		// The repo's root, the folder of Game.csproj (found from the program's folder or the current one), or GAME_DATA_PATH.
		public static string dataPath {
			get {
				if (m_dataPath != null) return m_dataPath;
				string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (!string.IsNullOrEmpty(env)) return env;
				foreach (string start in new[] { AppContext.BaseDirectory, Environment.CurrentDirectory })
					for (System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(start); d != null; d = d.Parent)
						if (System.IO.File.Exists(System.IO.Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
				return Environment.CurrentDirectory;
			}
			set { m_dataPath = value; }
		}

		public static string persistentDataPath {
			get {
				if (m_persistentDataPath != null) return m_persistentDataPath;
				string env = Environment.GetEnvironmentVariable("GAME_SAVE_PATH");
				if (!string.IsNullOrEmpty(env)) return env;
				return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TileGame");
			}
			set { m_persistentDataPath = value; }
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) {
			Engine.Print("LoadLevelAdditiveAsync: " + levelName);
			return new AsyncOperation();
		}

		public static void LoadLevel(string levelName) { Engine.Print("LoadLevel: " + levelName); }

		public static void Quit() {
			// OnApplicationQuit runs at once inside Quit for every awoken behaviour, and nothing
			// stops; the host has to read QuitRequested. In Unity, Quit shuts the player down.
			foreach (MonoBehaviour b in Engine.behaviours.ToArray()) if (b && b.awoken) Engine.Send(b, "OnApplicationQuit");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// The URL is only printed. Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
	}

	public class TextAsset : Object {
		internal string m_text = "";
		public string text { get { return m_text; } }
	}

	public static class Resources {
		// <dataPath>/Resources/<name>.txt as a TextAsset; otherwise a blank placeholder of the type.
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance) {
			string file = System.IO.Path.Combine(Application.dataPath, "Resources", path + ".txt");
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && System.IO.File.Exists(file))
				return new TextAsset { name = name, m_text = System.IO.File.ReadAllText(file) };
			if (typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(GameObject)) return null;
			// For any type that is not a Component or GameObject, a missing asset still gives a
			// new blank instance, such as a TextAsset with empty text. Unity returns null when
			// nothing is found at the path.
			Object o = (Object)Activator.CreateInstance(systemTypeInstance, true);
			o.name = name;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
