// Stand-in for the Unity engine (UnityEngine): the host API and the player loop (scenes, frames, lifecycle, messages, Invoke, coroutines, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal interface IEngineTick
	{
		void EngineTick(float deltaTime);
	}

	public static class Host
	{
		public static Action<int> SceneBuilder;
		public static string PlayerPrefsPath;
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool QuitRequested;
		public static bool LogEnabled = true;
		public static readonly Dictionary<int, string> SceneNames = new Dictionary<int, string>();

		static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Component> tickers = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Component> pending = new List<Component>();
		static int deferDepth;
		static int pendingLevel = -1;
		static AsyncOperation pendingLevelOp;
		static float fixedAccumulator;

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string name;
			public float time;
			public float repeat;
		}

		// ---- host API ----

		public static void LoadFirstScene(int index = 0) { LoadSceneNow(index); }

		public static void RunFrame(float dt = 1f / 30f)
		{
			Input.BeginFrame();
			Time.Advance(dt);
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.m_Live && !b.m_Started && !b.m_Destroyed && !b.m_Pending)
				{
					b.m_Started = true;
					CallLifecycle(b, "Start");
				}
			}
			RunFixedSteps();
			int n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.m_Live && b.m_Started && !b.m_Destroyed) CallLifecycle(b, "Update");
			}
			RunInvokes();
			RunCoroutines(0);
			foreach (Component c in tickers.ToArray())
			{
				if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) continue;
				Behaviour b = c as Behaviour;
				if (b != null && !b.enabled) continue;
				try { ((IEngineTick)c).EngineTick(Time.deltaTime); }
				catch (Exception e) { Debug.LogException(e); }
			}
			n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.m_Live && b.m_Started && !b.m_Destroyed) CallLifecycle(b, "LateUpdate");
			}
			SendVisibility();
			n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = behaviours[i];
				// OnGUI runs once per frame here, after LateUpdate and the visibility pass. Unity
				// calls OnGUI once for each GUI event, which means at least a layout and a repaint
				// call every frame, plus one call per input event.
				if (b.m_Live && b.m_Started && !b.m_Destroyed) CallLifecycle(b, "OnGUI");
			}
			RunCoroutines(1);
			RunDestroys();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				AsyncOperation op = pendingLevelOp;
				pendingLevel = -1;
				pendingLevelOp = null;
				LoadSceneNow(level);
				if (op != null) op.m_Done = true;
			}
			Cleanup();
			PlayerPrefs.SaveChanges();
		}

		public static void RunSeconds(float seconds, float dt = 1f / 30f)
		{
			float end = Time.realtimeSinceStartup + seconds - dt * 0.001f;
			while (Time.realtimeSinceStartup < end) RunFrame(dt);
		}

		public static void Reset()
		{
			foreach (GameObject go in sceneObjects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
			foreach (GameObject go in sceneObjects) MarkDestroyed(go);
			sceneObjects.Clear();
			behaviours.Clear();
			tickers.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			pending.Clear();
			deferDepth = 0;
			pendingLevel = -1;
			pendingLevelOp = null;
			fixedAccumulator = 0f;
			QuitRequested = false;
			Time.ResetAll();
			Input.ResetAll();
			PlayerPrefs.SaveChanges();
			PlayerPrefs.ClearCache();
			Resources.ClearCache();
			Application.s_LoadedLevel = 0;
			Application.s_LoadedLevelName = "";
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
		}

		public static void PressKey(KeyCode key) { Input.s_PendingPresses.Add(key); }
		public static void SetMouse(Vector3 position, bool buttonHeld)
		{
			Input.s_MousePosition = position;
			Input.s_MouseWanted = buttonHeld;
		}
		public static void SetTouches(params Touch[] touches) { Input.s_Touches = new List<Touch>(touches ?? new Touch[0]); Input.s_TouchesFresh = true; }
		public static void SetAcceleration(Vector3 acceleration) { Input.s_Acceleration = acceleration; }
		public static void SetAxis(string axisName, float value) { Input.s_Axes[axisName] = value; }

		// ---- scene bookkeeping ----

		internal static void RegisterObject(GameObject go) { sceneObjects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < sceneObjects.Count; i++)
				if (!sceneObjects[i].m_Destroyed) yield return sceneObjects[i];
		}

		static void Cleanup()
		{
			sceneObjects.RemoveAll(g => g.m_Destroyed);
			behaviours.RemoveAll(b => b.m_Destroyed);
			tickers.RemoveAll(c => c.m_Destroyed);
			coroutines.RemoveAll(c => c.m_Done);
		}

		static void LoadSceneNow(int level)
		{
			foreach (GameObject go in sceneObjects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			Cleanup();
			Application.s_LoadedLevel = level;
			string levelName;
			Application.s_LoadedLevelName = SceneNames.TryGetValue(level, out levelName) ? levelName : "";
			BeginDefer();
			try
			{
				if (SceneBuilder != null) SceneBuilder(level);
			}
			finally
			{
				EndDefer();
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.m_Live && !b.m_Destroyed) CallIfExists(b, "OnLevelWasLoaded", level);
		}

		internal static void RequestLevel(int level, AsyncOperation op)
		{
			pendingLevel = level;
			pendingLevelOp = op;
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			deferDepth = 0;
			Component[] list = pending.ToArray();
			pending.Clear();
			foreach (Component c in list) c.m_Pending = false;
			foreach (Component c in list)
				if (!c.m_Destroyed && c.m_GameObject.activeInHierarchy) AwakeEnable(c);
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		static int referencesLoadedFor = -1;

		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			Type found;
			if (typeCache.TryGetValue(name, out found)) return found;
			found = SearchType(name);
			Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
			if (found == null && referencesLoadedFor != loaded.Length)
			{
				foreach (Assembly a in loaded)
					foreach (AssemblyName r in a.GetReferencedAssemblies())
					{
						try { Assembly.Load(r); }
						catch (Exception) { }
					}
				referencesLoadedFor = AppDomain.CurrentDomain.GetAssemblies().Length;
				found = SearchType(name);
			}
			if (found != null) typeCache[name] = found;
			return found;
		}

		static Type SearchType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a == typeof(Host).Assembly) continue;
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return typeof(Host).Assembly.GetType("UnityEngine." + name, false) ?? Type.GetType(name, false);
		}

		internal static Component CreateComponent(Type type, GameObject go)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			return c;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.m_GameObject.m_IsAsset) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) behaviours.Add(mb);
			if (c is IEngineTick) tickers.Add(c);
			if (deferDepth > 0)
			{
				c.m_Pending = true;
				pending.Add(c);
				return;
			}
			if (c.m_GameObject.activeInHierarchy) AwakeEnable(c);
		}

		// ---- lifecycle ----

		static void AwakeEnable(Component c)
		{
			if (c.m_Destroyed || c.m_Pending || c.m_GameObject.m_IsAsset) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (!mb.m_Awoken)
				{
					mb.m_Awoken = true;
					CallLifecycle(mb, "Awake");
				}
				if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
				if (mb.enabled && !mb.m_Live)
				{
					mb.m_Live = true;
					CallLifecycle(mb, "OnEnable");
				}
				return;
			}
			Behaviour b = c as Behaviour;
			if (!c.m_EngineLive && (b == null || b.enabled))
			{
				c.m_EngineLive = true;
				try { c.OnEngineEnable(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		static void Disable(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Live)
				{
					mb.m_Live = false;
					CallLifecycle(mb, "OnDisable");
				}
				return;
			}
			if (c.m_EngineLive)
			{
				c.m_EngineLive = false;
				try { c.OnEngineDisable(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void PropagateActive(GameObject go, bool active)
		{
			if (go.m_IsAsset || go.m_Destroyed) return;
			if (active)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					AwakeEnable(c);
					if (!go.activeInHierarchy) return;
				}
				foreach (Transform t in go.m_Transform.m_Children.ToArray())
					if (t.m_GameObject.activeInHierarchy) PropagateActive(t.m_GameObject, true);
			}
			else
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					Disable(c);
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) StopCoroutines(mb, null, null, null);
				}
				foreach (Transform t in go.m_Transform.m_Children.ToArray())
					if (t.m_GameObject.m_ActiveSelf) PropagateActive(t.m_GameObject, false);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_GameObject == null || b.m_GameObject.m_IsAsset || b.m_Pending || b.m_Destroyed) return;
			if (!b.m_GameObject.activeInHierarchy) return;
			if (b.enabled) AwakeEnable(b);
			else Disable(b);
		}

		// Rendering's part: a renderer that a camera starts or stops seeing tells the scripts on its object.
		static void SendVisibility()
		{
			Camera[] cameras = null;
			int n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (!b.m_Live || b.m_Destroyed) continue;
				Type type = b.GetType();
				if (Methods(type, "OnBecameVisible").Length == 0 && Methods(type, "OnBecameInvisible").Length == 0) continue;
				Renderer r = b.m_GameObject.GetComponent<Renderer>();
				if (r == null) continue;
				if (cameras == null) cameras = Camera.allCameras;
				bool seen = r.SeenBy(cameras);
				if (seen == r.m_Seen) continue;
				r.m_Seen = seen;
				Deliver(b.m_GameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}

		static void RunFixedSteps()
		{
			float step = Time.fixedDeltaTime;
			if (step <= 0f) return;
			fixedAccumulator += Time.deltaTime;
			int steps = 0;
			float saved = Time.s_DeltaTime;
			// This loop runs at most eight fixed steps per frame. If it hits that limit, it drops
			// the leftover accumulated time. Unity instead limits catch-up through
			// Time.maximumDeltaTime, not through a fixed count of steps.
			while (fixedAccumulator >= step && steps < 8)
			{
				fixedAccumulator -= step;
				steps++;
				Time.s_DeltaTime = step;
				int n = behaviours.Count;
				for (int i = 0; i < n; i++)
				{
					MonoBehaviour b = behaviours[i];
					if (b.m_Live && b.m_Started && !b.m_Destroyed) CallLifecycle(b, "FixedUpdate");
				}
				RunCoroutines(2);
			}
			if (steps == 8) fixedAccumulator = 0f;
			Time.s_DeltaTime = saved;
		}

		// ---- reflection calls ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				methodCache[type] = byName;
			}
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			HashSet<string> seen = new HashSet<string>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.IsAbstract) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1) continue;
					string sig = ps.Length == 0 ? "" : ps[0].ParameterType.FullName;
					if (!seen.Add(sig)) continue;
					list.Add(m);
				}
			}
			found = list.ToArray();
			byName[name] = found;
			return found;
		}

		static MethodInfo Pick(MethodInfo[] ms, object value, out object[] args)
		{
			args = null;
			MethodInfo zero = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (zero == null) zero = m; continue; }
				Type pt = ps[0].ParameterType;
				if (value == null)
				{
					if (zero != null) continue;
					args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
					return m;
				}
				if (pt.IsInstanceOfType(value)) { args = new object[] { value }; return m; }
			}
			if (zero != null) { args = new object[0]; return zero; }
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != 1 || value == null) continue;
				try
				{
					object converted = Convert.ChangeType(value, ps[0].ParameterType);
					args = new object[] { converted };
					return m;
				}
				catch (Exception) { }
			}
			return null;
		}

		static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(target, args);
				IEnumerator e = r as IEnumerator;
				if (e != null && !target.m_Destroyed) StartCoroutine(target, e, m.Name);
				return r;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		static void CallLifecycle(MonoBehaviour target, string name)
		{
			foreach (MethodInfo m in Methods(target.GetType(), name))
			{
				if (m.GetParameters().Length != 0) continue;
				Call(target, m, null);
				return;
			}
		}

		static bool CallIfExists(MonoBehaviour target, string name, object value)
		{
			object[] args;
			MethodInfo m = Pick(Methods(target.GetType(), name), value, out args);
			if (m == null) return false;
			Call(target, m, args);
			return true;
		}

		internal static bool Deliver(GameObject go, string methodName, object value)
		{
			if (go == null || go.m_IsAsset || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				any |= CallIfExists(mb, methodName, value);
			}
			return any;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
		{
			if (Methods(target.GetType(), name).Length == 0)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new InvokeEntry { target = target, name = name, time = Time.time + Mathf.Max(0f, time), repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string name)
		{
			invokes.RemoveAll(e => e.target == (object)target && (name == null || e.name == name));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.target.m_Destroyed) { invokes.Remove(e); continue; }
				if (Time.time < e.time) continue;
				if (e.repeat > 0f) e.time += e.repeat;
				else invokes.Remove(e);
				CallLifecycle(e.target, e.name);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy || owner.m_GameObject.m_IsAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_MethodName = methodName;
			co.m_Root = routine;
			co.m_Stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine, Coroutine which)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.m_Owner != (object)owner || co.m_Done) continue;
				if (methodName != null && co.m_MethodName != methodName) continue;
				if (routine != null && co.m_Root != routine) continue;
				if (which != null && co != which) continue;
				co.m_Done = true;
			}
		}

		static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_Done = true;
					return;
				}
				if (co.m_Done) return;
				if (!more) { co.m_Stack.Pop(); continue; }
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.m_Stack.Push(nested); continue; }
				co.m_Wait = y;
				co.m_ResumeFrame = y is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) co.m_ResumeTime = Time.time + w.m_Seconds;
				return;
			}
		}

		static void RunCoroutines(int phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed) { co.m_Done = true; continue; }
				object w = co.m_Wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = phase == 1 && Time.frameCount >= co.m_ResumeFrame;
				else if (w is WaitForFixedUpdate) ready = phase == 2 || (phase == 0 && Time.frameCount > co.m_ResumeFrame);
				else if (phase != 0) ready = false;
				else if (w is WaitForSeconds) ready = Time.frameCount >= co.m_ResumeFrame && Time.time >= co.m_ResumeTime;
				else if (w is Coroutine) ready = ((Coroutine)w).m_Done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).m_Done;
				else ready = Time.frameCount >= co.m_ResumeFrame;
				if (ready) Step(co);
			}
			if (phase != 0) return;
			bool resumed = true;
			for (int pass = 0; resumed && pass < 8; pass++)
			{
				resumed = false;
				foreach (Coroutine co in coroutines.ToArray())
				{
					Coroutine waited = co.m_Wait as Coroutine;
					if (co.m_Done || waited == null || !waited.m_Done || co.m_ResumeFrame > Time.frameCount) continue;
					Step(co);
					resumed = true;
				}
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (IsAsset(obj))
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Mathf.Max(0f, t)));
		}

		static bool IsAsset(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) return go.m_IsAsset;
			Component c = obj as Component;
			return c != null && c.m_GameObject != null && c.m_GameObject.m_IsAsset;
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (Time.time < d.Value) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) PropagateActive(go, false);
				CallOnDestroy(go);
				MarkDestroyed(go);
				Transform p = go.m_Transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.m_Transform);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				// Destroying a Transform is ignored here without any message. Unity logs an error
				// that a Transform cannot be destroyed and that Destroy should be called on the
				// game object, and leaves the component in place.
				if (c is Transform) return;
				Disable(c);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb, null, null, null);
					CancelInvoke(mb, null);
					if (mb.m_Awoken) CallLifecycle(mb, "OnDestroy");
				}
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		// Children go first, so a child's OnDestroy still finds the parts of its parent it unhooks from.
		static void CallOnDestroy(GameObject go)
		{
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) CallOnDestroy(t.m_GameObject);
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				StopCoroutines(mb, null, null, null);
				CancelInvoke(mb, null);
				if (mb.m_Awoken) CallLifecycle(mb, "OnDestroy");
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			foreach (Transform t in go.m_Transform.m_Children) MarkDestroyed(t.m_GameObject);
		}
	}
}
