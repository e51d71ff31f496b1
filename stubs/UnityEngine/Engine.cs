// Stand-in for the Unity 4 engine: the host's entry (frames, input, assets, scene loading) and the
// life cycle that Unity runs on the scripts, found by name with reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds the named scene after Application.LoadLevel cleared the old one.</summary>
		public static Action<string> LevelLoader;

		/// <summary>Exceptions thrown by the scripts, logged and passed over as Unity does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static bool QuitRequested { get; private set; }

		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static string pendingLevel;
		static bool inFrame;

		internal static bool mouseDown, mouseHeld, mouseUp;
		internal static Vector3 mousePosition, acceleration;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		// ---- the host's calls ----

		/// <summary>Runs one frame: Start where due, Update, coroutines, then pending loads; input clears after it.</summary>
		public static void RunFrame(float deltaTime)
		{
			inFrame = true;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Live())
				if (mb.started && Runs(mb)) Call(mb, "Update");
			foreach (MonoBehaviour mb in Live())
				foreach (Routine r in mb.routines.ToArray())
					if (r.frame != Time.frameCount && !r.stopped && mb.gameObject.activeInHierarchy) Step(mb, r);
			foreach (AsyncOperation op in loading.ToArray())
			{
				// Progress here grows with time, by deltaTime a frame up to 0.9 (about 27 frames
				// of 1/30 s), and the scene comes in on the next frame once allowSceneActivation
				// is set; in Unity it follows the real load.
				if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + deltaTime);
				else if (op.allowSceneActivation) { loading.Remove(op); op.progress = 1f; op.isDone = true; pendingLevel = op.levelName; }
			}
			inFrame = false;
			mouseDown = mouseHeld = mouseUp = false;
			acceleration = Vector3.zero;
			keysDown.Clear();
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		/// <summary>Makes a prefab or asset that Resources.Load(path) gives; it runs no life cycle itself.</summary>
		public static GameObject Asset(string path)
		{
			GameObject go = new GameObject(path) { isAsset = true };
			assets[path] = go;
			return go;
		}

		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static void MouseDown(Vector2 pos) { mouseDown = mouseHeld = true; mousePosition = pos; }
		public static void MouseHeld(Vector2 pos) { mouseHeld = true; mousePosition = pos; }
		public static void MouseUp(Vector2 pos) { mouseUp = true; mousePosition = pos; }
		public static void KeyDown(KeyCode key) { keysDown.Add(key); }
		public static void Accelerate(Vector3 value) { acceleration = value; }

		/// <summary>Reports a trigger contact to both sides, as physics would: OnTriggerEnter, or OnTriggerExit.</summary>
		public static void Contact(Collider a, Collider b, bool enter = true)
		{
			string method = enter ? "OnTriggerEnter" : "OnTriggerExit";
			if (!a.enabled || !b.enabled) return;
			// Triggers fire here with no Rigidbody on either side; Unity sends trigger messages
			// only when at least one of the two has one.
			Deliver(a.gameObject, method, b);
			Deliver(b.gameObject, method, a);
		}

		/// <summary>Delivers OnApplicationPause(paused) to every script, as a device does.</summary>
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		/// <summary>Ends the program's run: every object goes, assets and loads are forgotten, time starts again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null) DestroyObject(go);
			GameObject.all.Clear();
			assets.Clear();
			loading.Clear();
			Errors.Clear();
			pendingLevel = null;
			QuitRequested = false;
			Time.time = 0;
			Time.frameCount = 0;
			AudioListener.volume = 1f;
			Application.loadedLevelName = string.Empty;
			PlayerPrefs.Forget();
		}

		// ---- scene loading ----

		internal static void LoadLevel(string name)
		{
			if (inFrame) { pendingLevel = name; return; }
			pendingLevel = null;
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset) DestroyObject(go);
			Application.loadedLevelName = name;
			if (LevelLoader != null) LevelLoader(name);
		}

		internal static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			QuitRequested = true;
		}

		// ---- life cycle ----

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy; }

		static void Broadcast(string method, object arg)
		{
			foreach (MonoBehaviour mb in Live()) if (!mb.destroyed) Call(mb, method, arg);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActivityChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken)
				{
					mb.StopAllCoroutines();
					if (mb.enabled) Call(mb, "OnDisable");
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void DestroyObject(GameObject go)
		{
			if (!go) return;
			if (go.activeInHierarchy) Deactivate(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			Bury(go);
		}

		static void Bury(GameObject go)
		{
			go.destroyed = true;
			GameObject.all.Remove(go);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c, false);
			foreach (Transform child in go.transform.children.ToArray()) Bury(child.gameObject);
		}

		internal static void DestroyComponent(Component c, bool disable = true)
		{
			if (c.destroyed || c is Transform && disable) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (disable && mb != null && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
			c.destroyed = true;
			if (disable) c.gameObject.components.Remove(c);
			if (!ReferenceEquals(mb, null))
			{
				mb.StopAllCoroutines();
				if (mb.awoken) Call(mb, "OnDestroy");
			}
		}

		// ---- calls by name ----

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try
			{
				object result = m.Invoke(mb, args);
				if (name == "Start" && result is IEnumerator routine) StartRoutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(mb.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, object arg)
		{
			if (go.activeInHierarchy && !Deliver(go, name, arg)) Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
		}

		/// <summary>Calls the method on each script of an active object; false where none has it.</summary>
		static bool Deliver(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) received |= Call(mb, name, arg);
			return received;
		}

		// ---- coroutines ----

		public class Routine
		{
			internal IEnumerator body;
			internal Routine inner;
			internal float resumeAt;
			internal AsyncOperation waitFor;
			internal int frame;
			internal bool stopped, done;
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator body)
		{
			Routine r = new Routine { body = body };
			mb.routines.Add(r);
			Step(mb, r);
			return new Coroutine(r);
		}

		static void Step(MonoBehaviour mb, Routine r)
		{
			if (Time.time < r.resumeAt || r.inner != null && !r.inner.done || r.waitFor != null && !r.waitFor.isDone) return;
			r.frame = Time.frameCount;
			r.inner = null;
			r.waitFor = null;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Errors.Add(e); Console.Error.WriteLine(mb.GetType().Name + " coroutine: " + e); more = false; }
			if (r.stopped) return;
			if (!more) { r.done = true; mb.routines.Remove(r); return; }
			object y = r.body.Current;
			// Any other yielded value resumes on the next frame here, while Unity resumes
			// WaitForEndOfFrame later in the same frame.
			if (y is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
			else if (y is Coroutine c) r.inner = c.routine;
			else if (y is AsyncOperation op) r.waitFor = op;
		}

		// ---- Instantiate ----

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			copy.isAsset = false;
			if (copy.activeInHierarchy) Activate(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, isAsset = true };
			copy.SetActiveRaw(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			Transform from = original.transform, to = copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.forward = from.forward;
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				// MemberwiseClone copies every field, private and non-serialized ones included,
				// and keeps sharing any class or array that Remap leaves alone; Unity copies only
				// serialized fields, so the rest start from their initializers there.
				Component cc = (Component)c.CloneMembers();
				if (cc is MonoBehaviour mb) { mb.awoken = mb.started = false; mb.routines = new List<Routine>(); }
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in from.children)
			{
				GameObject childCopy = Copy(child.gameObject, map);
				childCopy.transform.parent = to;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.isAsset = false;
			}
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.ContainsKey(o)) f.SetValue(c, map[o]);
					else if (v is IList list && !(v is Array) && f.FieldType.IsGenericType)
					{
						IList copy = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object item in list) copy.Add(item is Object io && map.ContainsKey(io) ? map[io] : item);
						f.SetValue(c, copy);
					}
					else if (v is Object[] array)
					{
						Array copy = Array.CreateInstance(f.FieldType.GetElementType(), array.Length);
						for (int i = 0; i < array.Length; i++) copy.SetValue(array[i] != null && map.ContainsKey(array[i]) ? map[array[i]] : array[i], i);
						f.SetValue(c, copy);
					}
				}
		}
	}
}
