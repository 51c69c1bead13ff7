// Stand-in for the Unity player itself: the world of GameObjects, the frame loop, messages, coroutines,
// scenes and the input state. `Engine` is the face the start program, the tests and the other stand-ins use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal float resumeAt;
		internal int yieldFrame;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		internal int frame;
		/// <summary>
		/// Only 0 before the load and 1 after it here. Unity also reports values in between while
		/// the scene loads.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
	}

	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<string> sceneNames = new List<string>();
		static List<Action> sceneBuilders = new List<Action>();
		internal static int pendingLoad = -1;
		internal static AsyncOperation pendingAsync;
		static bool clickPending, quitSent;
		static Vector2 clickPoint;

		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static StringBuilder typed = new StringBuilder();

		public static event Action<string> SceneLoaded;
		public static event Action<string> Logged;
		public static List<string> LogLines = new List<string>();
		// Added: exceptions thrown by game code during messages and coroutines (also logged).
		public static List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested;
		// Added: the mouse position in Unity screen coordinates (origin bottom-left); Click sets it.
		public static Vector3 MousePosition;

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			sceneNames.Clear(); sceneBuilders.Clear();
			pendingLoad = -1; pendingAsync = null;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			Time.Reset();
			held.Clear(); down.Clear(); up.Clear(); axes.Clear(); typed.Clear(); inputResetFrame = -1;
			MousePosition = Vector3.zero; clickPending = false;
			UnityEngine.Screen.Reset();
			Application.targetFrameRate = -1; Application.systemLanguage = SystemLanguage.English;
			RenderSettings.Reset();
			AudioListener.volume = 1; AudioListener.pause = false;
			Resources.Clear();
			Random.Reset();
			lock (LogLines) LogLines.Clear();
			Exceptions.Clear();
			QuitRequested = false; quitSent = false;
			GUIHost.Reset();
			PhysicsHost.Reset();
		}

		// ---- scenes ----
		public static void RegisterScene(string name, Action build) { sceneNames.Add(name); sceneBuilders.Add(build); }
		internal static int SceneIndex(string name) { return sceneNames.IndexOf(name); }
		internal static int SceneCount { get { return sceneNames.Count; } }
		internal static void NotBuilt(string name) { Debug.Log("Scene '" + name + "' is not built yet"); }

		public static void LoadScene(string name)
		{
			int i = sceneNames.IndexOf(name);
			if (i < 0) { NotBuilt(name); return; }
			LoadScene(i);
		}
		public static void LoadScene(int index)
		{
			if (index < 0 || index >= sceneNames.Count) { NotBuilt("#" + index); return; }
			if (sceneBuilders[index] == null) { NotBuilt(sceneNames[index]); return; }
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
			destroyQueue.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneNames[index];
			Time.levelStart = Time.t;
			sceneBuilders[index]();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.destroyed) CallMessage(b, "OnLevelWasLoaded", index);
			if (SceneLoaded != null) SceneLoaded(sceneNames[index]);
		}

		// ---- frames ----
		public static void Step(int frames = 1) { for (int i = 0; i < frames && !QuitRequested; i++) Frame(); }
		public static void StepSeconds(float unscaledSeconds) { Step((int)Math.Round(unscaledSeconds * 60f)); }

		static void Frame()
		{
			Time.BeginFrame();
			RunStarts();
			ProcessDestroys();
			while (Time.timeScale > 0 && Time.fixedT + Time.fixedDeltaTime <= Time.t + 1e-6)
			{
				Time.fixedT += Time.fixedDeltaTime;
				Time.inFixed = true;
				try
				{
					Dispatch("FixedUpdate");
					PhysicsHost.FixedStep(Time.fixedDeltaTime);
				}
				finally { Time.inFixed = false; }
				ProcessDestroys();
			}
			Dispatch("Update");
			ProcessDestroys();
			RunInvokes();
			RunCoroutines();
			ProcessDestroys();
			Dispatch("LateUpdate");
			ProcessDestroys();
			if (clickPending)
			{
				clickPending = false;
				GuiPass(EventType.MouseDown, clickPoint);
				GuiPass(EventType.MouseUp, clickPoint);
			}
			Vector2 mouseGui = new Vector2(MousePosition.x, UnityEngine.Screen.height - MousePosition.y);
			GuiPass(EventType.Layout, mouseGui);
			GuiPass(EventType.Repaint, mouseGui);
			ProcessDestroys();
			down.Clear(); up.Clear(); typed.Clear();
			if (QuitRequested && !quitSent)
			{
				quitSent = true;
				foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed) CallMessage(b, "OnApplicationQuit");
			}
			if (pendingLoad >= 0 && (pendingAsync == null || Time.frameCount > pendingAsync.frame))
			{
				int i = pendingLoad;
				AsyncOperation op = pendingAsync;
				pendingLoad = -1; pendingAsync = null;
				LoadScene(i);
				if (op != null) op.done = true;
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.started || !b.live || b.destroyed) continue;
					b.started = true; any = true;
					CallMessage(b, "Start");
				}
				if (!any) break;
			}
		}

		static void Dispatch(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.live && !b.destroyed) CallMessage(b, message);
		}

		static void GuiPass(EventType type, Vector2 mouse)
		{
			GUIHost.BeginPass(type, mouse);
			try
			{
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (!b.started || !b.live || b.destroyed) continue;
					MethodInfo m = FindMessage(b.GetType(), "OnGUI", 0);
					if (m == null) continue;
					GUIHost.BeginBehaviour();
					Invoke(b, m, null);
				}
			}
			finally { GUIHost.EndPass(); }
		}

		// ---- messages ----
		static Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		// The method named so, declared on the type or a base class below MonoBehaviour, public or not;
		// with `parameters` parameters when there is such an overload, else with 0 or 1.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo found;
			lock (methodCache) if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				MethodInfo any = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == parameters) { found = m; break; }
					if (n <= 1 && any == null) any = m;
				}
				if (found == null) found = any;
				if (found != null) break;
			}
			lock (methodCache) methodCache[key] = found;
			return found;
		}
		static MethodInfo FindMessage(Type type, string name, int parameters)
		{
			MethodInfo m = FindMethod(type, name, parameters);
			return m != null && m.GetParameters().Length == parameters ? m : null;
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) args = new object[] { ConvertArg(arg, ps[0].ParameterType) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}

		static object ConvertArg(object arg, Type type)
		{
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg)) return arg;
			if (arg is IConvertible && (type.IsPrimitive || type == typeof(string) || type.IsEnum))
			{
				try { return type.IsEnum ? Enum.ToObject(type, arg) : Convert.ChangeType(arg, type); }
				catch (Exception) { }
			}
			return arg;
		}

		static void CallMessage(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo m = FindMessage(b.GetType(), message, arg == null ? 0 : 1);
			if (m == null) return;
			// Any message method that returns an IEnumerator becomes a coroutine here, Update
			// included. Unity runs only some messages, such as Start, as coroutines and reports an
			// Update that is one as a script error.
			IEnumerator e = Invoke(b, m, arg) as IEnumerator;
			if (e != null && !b.destroyed && b.go.activeInHierarchy) StartCoroutine(b, e, null);
		}

		// SendMessage: every MonoBehaviour on the object with a method of that name gets it.
		internal static bool Send(GameObject go, string name, object value)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool found = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), name, value != null ? 1 : 0);
				if (m == null) continue;
				found = true;
				IEnumerator e = Invoke(b, m, value) as IEnumerator;
				if (e != null && !b.destroyed && b.go.activeInHierarchy) StartCoroutine(b, e, name);
			}
			return found;
		}

		internal static void LogException(Exception e)
		{
			Exceptions.Add(e);
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Log("Exception: " + e.GetType().Name + ": " + e.Message + (where.Length > 0 ? " (" + where + ")" : ""));
		}

		internal static void Log(string line)
		{
			lock (LogLines) LogLines.Add(line);
			Action<string> h = Logged;
			if (h != null) h(line);
		}

		// ---- lifecycle ----
		// Brings a component's messages in line with its state: Awake once its object is active,
		// OnEnable/OnDisable as it goes live or not.
		internal static void Refresh(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			MonoBehaviour mb = b as MonoBehaviour;
			if (!b.awoken && !b.destroyed && b.go.activeInHierarchy)
			{
				b.awoken = true;
				if (mb != null) CallMessage(mb, "Awake");
			}
			bool shouldLive = b.awoken && !b.destroyed && b.enabledFlag && b.go.activeInHierarchy;
			if (shouldLive == b.live) return;
			b.live = shouldLive;
			if (mb != null) CallMessage(mb, shouldLive ? "OnEnable" : "OnDisable");
			else if (shouldLive) b.WentLive();
		}

		// Runs `change` (activation or parenting) and sends the messages of what went active or inactive.
		internal static void ChangeActivation(GameObject go, Action change)
		{
			List<Transform> subtree = go.transform.Descendants();
			bool[] before = new bool[subtree.Count];
			for (int i = 0; i < before.Length; i++) before[i] = subtree[i].go.activeInHierarchy;
			change();
			for (int i = 0; i < before.Length; i++)
			{
				GameObject g = subtree[i].go;
				if (g.destroyed || g.activeInHierarchy == before[i]) continue;
				if (!g.activeInHierarchy) coroutines.ForEach(c => { if (c.owner.go == g) c.done = true; });
				foreach (Component c in g.components.ToArray()) Refresh(c);
			}
		}

		internal static void QueueDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void ProcessDestroys()
		{
			if (destroyQueue.Count == 0) return;
			float now = Time.time + 1e-4f;
			List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(d => d.Value <= now);
			destroyQueue.RemoveAll(d => d.Value <= now);
			foreach (KeyValuePair<Object, float> d in due) if (!d.Key.destroyed) DestroyNow(d.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<Transform> subtree = go.transform.Descendants();
				foreach (Transform t in subtree)
					foreach (Component c in t.go.components.ToArray()) Disable(c);
				foreach (Transform t in subtree)
					foreach (Component c in t.go.components.ToArray()) Finish(c);
				foreach (Transform t in subtree) { t.go.destroyed = true; objects.Remove(t.go); }
				if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
			}
			else if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.go); return; }
				Disable(comp);
				Finish(comp);
				comp.go.components.Remove(comp);
			}
			else obj.destroyed = true;
			behaviours.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}
		static void Disable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !b.live || c.destroyed) return;
			b.live = false;
			if (b is MonoBehaviour) CallMessage((MonoBehaviour)b, "OnDisable");
		}
		static void Finish(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken) CallMessage(mb, "OnDestroy");
			c.destroyed = true;
			foreach (Coroutine k in coroutines) if (k.owner == c) k.done = true;
		}

		// Instantiate: clones a GameObject (components memberwise, children too; references inside the
		// cloned tree point to the clones), or a component's GameObject, or copies any other asset.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).go;
			if (srcGo == null)
			{
				Object copy = original.CloneMemberwise();
				copy.ClonedAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefComparer());
			List<Component> made = new List<Component>();
			GameObject root = CloneTree(srcGo, null, map, made);
			root.name = srcGo.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (Component c in made) Remap(c, map);
			foreach (Component c in made) c.Cloned();
			foreach (Component c in made) if (!c.destroyed) Refresh(c);
			return map[original];
		}

		class RefComparer : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.activeSelfFlag = src.activeSelfFlag;
			go.transform.CopyLocal(src.transform);
			if (parent != null) { go.transform.parentRef = parent; parent.children.Add(go.transform); }
			map[src] = go; map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component k = (Component)c.CloneMemberwise();
				k.go = go;
				Behaviour b = k as Behaviour;
				if (b != null) { b.awoken = false; b.live = false; }
				MonoBehaviour mb = k as MonoBehaviour;
				if (mb != null) { mb.started = false; behaviours.Add(mb); }
				go.components.Add(k);
				map[c] = k;
				made.Add(k);
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.go, go.transform, map, made);
			return go;
		}

		/// <summary>
		/// Only fields of an Object type, or arrays of one, are pointed at the clones here, and
		/// private non-serialized fields are walked too. Unity remaps serialized fields only,
		/// including Objects held in serialized lists and in nested serializable classes.
		/// </summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (typeof(Object).IsAssignableFrom(f.FieldType))
					{
						Object v = f.GetValue(c) as Object, to;
						if (!ReferenceEquals(v, null) && map.TryGetValue(v, out to) && f.FieldType.IsInstanceOfType(to)) f.SetValue(c, to);
					}
					else if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array a = f.GetValue(c) as Array;
						if (a == null) continue;
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							Object v = copy.GetValue(i) as Object, to;
							if (!ReferenceEquals(v, null) && map.TryGetValue(v, out to) && f.FieldType.GetElementType().IsInstanceOfType(to)) copy.SetValue(to, i);
						}
						f.SetValue(c, copy);
					}
				}
			}
		}

		internal static Component[] Typed(Type type, List<Component> list)
		{
			Array arr = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), list.Count);
			for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
			return (Component[])arr;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; LogException(e); return; }
			object y = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			if (y is IEnumerator) y = StartCoroutine(c.owner, (IEnumerator)y, null);
			c.wait = y;
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount <= c.yieldFrame) return false;
			object w = c.wait;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time + 1e-4f >= c.resumeAt;
			if (w is Coroutine) return ((Coroutine)w).done;
			PropertyInfo p = w.GetType().GetProperty("isDone");
			if (p != null && p.PropertyType == typeof(bool)) return (bool)p.GetValue(w, null);
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.time + 1e-4f < inv.time || !invokes.Contains(inv)) continue;
				if (inv.repeat < 0) invokes.Remove(inv);
				else inv.time += Math.Max(inv.repeat, 1e-4f);
				MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
				IEnumerator e = Invoke(inv.owner, m, null) as IEnumerator;
				if (e != null && !inv.owner.destroyed && inv.owner.go.activeInHierarchy) StartCoroutine(inv.owner, e, inv.method);
			}
		}

		// ---- input ----
		public static void Press(string id)
		{
			if (!held.Add(id)) return;
			down.Add(id);
			char ch = Input.CharOf(id);
			if (ch != '\0') typed.Append(ch);
		}
		public static void Release(string id) { if (held.Remove(id)) up.Add(id); }
		public static void SetAxis(string id, float v) { axes[id] = v; }
		public static bool Held(string id) { return held.Contains(id); }
		public static bool Down(string id) { return down.Contains(id); }
		public static bool Up(string id) { return up.Contains(id); }
		public static float Axis(string id) { float v; return axes.TryGetValue(id, out v) ? v : 0f; }
		// A controller reset (OuyaInput.ResetInput) lasts for the rest of the frame it was asked in.
		static int inputResetFrame = -1;
		public static void ResetInputThisFrame() { inputResetFrame = Time.frameCount; }
		public static bool InputResetThisFrame { get { return Time.frameCount == inputResetFrame; } }
		internal static bool AnyHeld { get { return held.Count > 0; } }
		internal static bool AnyDown { get { return down.Count > 0; } }

		public static void Click(float x, float y)
		{
			clickPending = true;
			clickPoint = new Vector2(x, y);
			MousePosition = new Vector3(x, UnityEngine.Screen.height - y, 0);
		}

		// What the last Repaint drew, then the visible TextMesh and GUIText texts.
		public static List<string> Screen()
		{
			List<string> lines = new List<string>(GUIHost.Lines);
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					string text = null;
					if (c is TextMesh) { Renderer r = go.renderer; if (r == null || r.enabled) text = ((TextMesh)c).text; }
					else if (c is GUIText && ((GUIText)c).enabled) text = ((GUIText)c).text;
					if (!string.IsNullOrEmpty(text)) lines.Add("text: " + text);
				}
			}
			return lines;
		}
	}
}
