// Stand-in for the Unity player loop: the scene and prefab registries that the host fills, the frames
// (1/60 s of game time each), lifecycle messages, coroutines, timers and end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Player {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Timer> timers = new List<Timer>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static int pendingLevel = -1;

		public static string sceneName = "";
		public static int sceneIndex = -1;
		public static bool quit;
		// exceptions the scripts threw: logged, as Unity does, and kept for the tests
		public static readonly List<Exception> errors = new List<Exception>();

		class Timer { public float at; public Object owner; public Action action; public bool endOfFrame; }

		internal static bool Building { get { return building > 0; } }

		// ---- the host's registries
		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void RegisterPrefab(string name, Func<GameObject> build) { prefabs[name] = build; }
		public static bool HasPrefab(string name) { return prefabs.ContainsKey(name); }

		// the inactive template of a prefab; Instantiate of it runs its builder again
		public static GameObject Prefab(string name) {
			GameObject t;
			if (templates.TryGetValue(name, out t) && t) return t;
			Func<GameObject> build;
			if (!prefabs.TryGetValue(name, out build)) return null;
			building++;
			try { t = build(); } finally { building--; }
			t.template = true;
			t.builder = build;
			t.name = name;
			templates[name] = t;
			return t;
		}

		// a clean player for a new start: everything gone, time at 0
		public static void Reset() {
			// as at the app's end: every live script gets OnDisable and OnDestroy
			foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(root);
			foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear();
			templates.Clear();
			coroutines.Clear();
			timers.Clear();
			errors.Clear();
			pendingLevel = -1;
			sceneName = "";
			sceneIndex = -1;
			quit = false;
			Time.Reset();
			Input.Clear();
			PlayerPrefs.Reset();
			AudioListener.volume = 1f;
		}

		// ---- frames
		public static void Frame() {
			Time.Advance();
			RunStarts();
			// Only Update is sent; FixedUpdate and LateUpdate, which Unity also calls during its
			// frames, are never called here.
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList()) {
				if (b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
			}
			RunStarts();
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.done || c.lastFrame == Time.frameCount) continue;
				if (c.waitingFor != null && !c.waitingFor.done) continue;
				if (c.waitingFor == null && c.wakeAt >= 0 && Time.time < c.wakeAt) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			RunTimers(false);
			RunTimers(true);
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				LoadNow(level);
			}
			Input.Clear();
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		// ---- scenes
		public static int SceneCount { get { return scenes.Count; } }
		public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static void RequestLevel(int index) {
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " is not in the scene list"); return; }
			pendingLevel = index;
		}

		public static void LoadNow(int index) {
			foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.persistent && !g.template).ToList()) DestroyNow(root);
			sceneIndex = index;
			sceneName = scenes[index].Key;
			print("Loaded scene " + sceneName);
			Build(() => { scenes[index].Value(); return null; });
		}

		static GameObject Build(Func<GameObject> build) {
			int before = objects.Count;
			GameObject made;
			building++;
			try { made = build(); } finally { building--; }
			if (!Building) {
				foreach (GameObject g in objects.Skip(before).ToList()) WakeOne(g);
			}
			return made;
		}

		// ---- Instantiate
		internal static Object Copy(Object original) {
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.CloneShallow();
			GameObject copy = Build(() => {
				// A prefab instance is rebuilt by its builder, so changes made to the source at
				// run time are not carried over, unlike Unity, which clones the object's current
				// state.
				GameObject made = source.builder != null ? source.builder() : Clone(source);
				made.name = source.name + "(Clone)";
				return made;
			});
			if (original is Component) return copy.components[source.components.IndexOf((Component)original)];
			return copy;
		}

		static GameObject Clone(GameObject source) {
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(source, map);
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map) {
			GameObject g = new GameObject(source.name);
			g.tag = source.tag;
			g.active = source.active;
			RectTransform from = (RectTransform)source.transform, to = (RectTransform)g.transform;
			to.localPosition = from.localPosition; to.localScale = from.localScale; to.localRotation = from.localRotation;
			to.sizeDelta = from.sizeDelta; to.pivot = from.pivot;
			map[source] = g;
			map[from] = to;
			foreach (Component c in source.components.Skip(1)) {
				// A memberwise copy: private and non-serialized fields are copied too, and
				// reference fields such as lists stay shared with the source, whereas Unity gives
				// the clone its own copies of serialized fields only.
				Component cc = (Component)c.CloneShallow();
				if (cc is Behaviour b) { b.awoken = false; b.started = false; b.enabledCalled = false; }
				g.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in from.children.ToList()) CloneTree(child.gameObject, map).transform.SetParent(to, false);
			return g;
		}

		static void Remap(Component c, Dictionary<object, object> map) {
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					object mapped;
					if (v is Events.UnityEventBase e) f.SetValue(c, e.CloneFor(map));
					else if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
				}
			}
		}

		// ---- lifecycle
		internal static IEnumerable<GameObject> Tree(GameObject root) {
			yield return root;
			foreach (Transform child in root.transform.children.ToList()) {
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours() {
			return objects.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();
		}

		internal static void Wake(GameObject root) {
			foreach (GameObject g in Tree(root).ToList()) WakeOne(g);
		}

		static void WakeOne(GameObject g) {
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) {
				if (!g.activeInHierarchy || b.destroyed) return;
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabled && !b.enabledCalled && g.activeInHierarchy && !b.destroyed) { b.enabledCalled = true; Call(b, "OnEnable"); }
			}
		}

		static void Sleep(GameObject root) {
			foreach (GameObject g in Tree(root).ToList()) {
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Disable(b);
			}
		}

		static void Disable(Behaviour b) {
			if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
			if (b is MonoBehaviour m) StopCoroutines(m, c => true);
		}

		internal static void ActiveChanged(GameObject g, bool wasActive) {
			if (Building) return;
			bool now = g.activeInHierarchy;
			if (now && !wasActive) Wake(g);
			else if (!now && wasActive) Sleep(g);
		}

		internal static void EnableChanged(Behaviour b) {
			if (b.enabled && !b.enabledCalled) { b.enabledCalled = true; Call(b, "OnEnable"); }
			else if (!b.enabled && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
		}

		static void RunStarts() {
			while (true) {
				List<MonoBehaviour> due = Behaviours().Where(b => b.awoken && !b.started && b.isActiveAndEnabled && !b.destroyed).ToList();
				if (due.Count == 0) return;
				foreach (MonoBehaviour b in due) {
					if (b.started) continue;
					b.started = true;
					object r = Call(b, "Start");
					if (r is IEnumerator routine) StartCoroutine(b, routine, "Start");
				}
			}
		}

		internal static void DestroyNow(Object obj) {
			if (!Object.Alive(obj)) return;
			if (obj is GameObject g) {
				List<GameObject> tree = Tree(g).ToList();
				foreach (GameObject sub in tree) {
					foreach (Behaviour b in sub.components.OfType<Behaviour>().ToList()) {
						Disable(b);
						if (b.awoken) Call(b, "OnDestroy");
					}
				}
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				foreach (GameObject sub in tree) {
					sub.destroyed = true;
					foreach (Component c in sub.components) c.destroyed = true;
					objects.Remove(sub);
				}
			}
			else if (obj is Component c) {
				if (c is Behaviour b) { Disable(b); if (b.awoken) Call(b, "OnDestroy"); }
				if (c.go != null) c.go.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// a Unity message: the method of that name, public or not, if the script has one
		internal static object Call(object target, string name, params object[] args) {
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return null;
			try {
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e) {
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Report(Exception e) {
			errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static MethodInfo Method(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			}
			methods[key] = m;
			return m;
		}

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.methodName = methodName;
			if (routine == null || owner.gameObject == null || !owner.gameObject.activeInHierarchy) {
				print("Coroutine '" + methodName + "' couldn't be started: the game object is inactive");
				c.done = true;
				return c;
			}
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c) {
			c.lastFrame = Time.frameCount;
			c.waitingFor = null;
			c.wakeAt = -1;
			while (!c.done) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (!moved) {
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) c.wakeAt = Time.time + w.seconds;
				else if (y is Coroutine other && !other.done) c.waitingFor = other;
				return;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which) {
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c))) c.done = true;
		}

		// ---- timers: Invoke, delayed Destroy, the actions a layout registers on Animator parameters
		internal static void Later(float seconds, Object owner, Action action, bool endOfFrame) {
			timers.Add(new Timer { at = Time.time + seconds, owner = owner, action = action, endOfFrame = endOfFrame });
		}

		static void RunTimers(bool endOfFrame) {
			foreach (Timer t in timers.Where(t => t.endOfFrame == endOfFrame && t.at <= Time.time + 1e-4f).ToList()) {
				timers.Remove(t);
				if (!ReferenceEquals(t.owner, null) && !t.owner) continue;
				try { t.action(); }
				catch (TargetInvocationException e) { Report(e.InnerException); }
				catch (Exception e) { Report(e); }
			}
		}

		internal static Transform TransformOf(Object o) {
			return o is GameObject g ? g.transform : (o as Component)?.transform;
		}

		static void print(string s) { Debug.Log(s); }
	}
}
