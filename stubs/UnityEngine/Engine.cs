// Stand-in for the Unity engine's player loop and scene manager, plus the host-facing calls (Engine) that the example and the tests use to play the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in: scenes, prefabs, frames, touches, clicks, the screen.</summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<long> s_Contacts = new HashSet<long>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static readonly List<Touch> s_Touches = new List<Touch>();
		internal static readonly List<string> s_GuiLabels = new List<string>();
		static int s_Building;
		static string s_PendingLevel;
		internal static AsyncOperation s_Async;
		internal static float s_Time, s_FixedTime, s_DeltaTime, s_LevelStart, s_RealTime, s_TimeScale = 1f;
		internal static bool s_InFixed;
		internal static int s_FrameCount;
		internal static string s_LevelName = "";
		internal static int s_ScreenWidth = 1280, s_ScreenHeight = 720;

		/// <summary>Every error the game logged, exceptions included.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Receives every Debug line ("error: ..." for errors); null prints errors to stderr.</summary>
		public static Action<string> LogHandler;
		/// <summary>Raised after a scene has been built and awakened.</summary>
		public static event Action<string> SceneOpened;
		/// <summary>Labels drawn by OnGUI in the last frame.</summary>
		public static IList<string> GuiLabels { get { return s_GuiLabels; } }

		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToList()) Kill(go, false);
			s_Objects.Clear(); s_Scenes.Clear(); s_Prefabs.Clear(); s_Destroys.Clear(); s_Contacts.Clear();
			s_Touches.Clear(); s_GuiLabels.Clear(); Errors.Clear();
			s_Building = 0; s_PendingLevel = null; s_Async = null; s_LevelName = "";
			s_Time = s_FixedTime = s_DeltaTime = s_LevelStart = s_RealTime = 0f; s_TimeScale = 1f; s_FrameCount = 0;
			SetScreen(1280, 720);
			PlayerPrefs.Reset();
			Random.seed = 1;
		}

		public static void RegisterScene(string name, Action builder) { s_Scenes[name] = builder; }
		public static GameObject RegisterPrefab(string name, GameObject prefab) { s_Prefabs[name] = MakeAsset(prefab); return prefab; }
		internal static GameObject Prefab(string name) { GameObject go; return s_Prefabs.TryGetValue(name, out go) ? go : null; }

		/// <summary>Makes the tree an asset (a prefab): never awakened, updated or found.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			foreach (GameObject g in Subtree(go)) { g.m_IsAsset = true; s_Objects.Remove(g); }
			return go;
		}

		/// <summary>Runs a builder with Awake held back until it returns, as a scene's objects are set up before they wake.</summary>
		public static void Build(Action builder)
		{
			s_Building++;
			try { builder(); }
			finally { if (--s_Building == 0) foreach (GameObject go in s_Objects.ToList()) Awaken(go, false); }
		}

		/// <summary>Opens a scene now, as the player does at start.</summary>
		public static void LoadScene(string name) { s_PendingLevel = name; SwitchLevel(); }

		public static void SetScreen(int width, int height) { s_ScreenWidth = width; s_ScreenHeight = height; }

		/// <summary>Sets one finger's touch (screen pixels); Began and Moved become Stationary after a frame, Ended goes away.</summary>
		public static void SetTouch(int fingerId, float x, float y, TouchPhase phase)
		{
			s_Touches.RemoveAll(t => t.fingerId == fingerId);
			s_Touches.Add(new Touch(fingerId, new Vector2(x, y), phase));
		}

		/// <summary>A tap on the object's collider: OnMouseDown then OnMouseUpAsButton to its scripts.</summary>
		public static bool Click(GameObject go)
		{
			RunStarts();
			if (!go || !go.m_Active || go.m_IsAsset || !go.m_Components.OfType<Collider>().Any(c => c.enabled)) return false;
			// No ray is cast from a camera, so the object gets the tap even when another collider
			// lies in front of it, unlike Unity's mouse messages.
			Send(go, "OnMouseDown", null, false, false);
			Send(go, "OnMouseUpAsButton", null, false, false);
			return true;
		}

		public static void Run(float seconds) { Step((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

		public static void Step(int frames = 1)
		{
			for (int f = 0; f < frames; f++) Frame();
		}

		static void Frame()
		{
			s_FrameCount++;
			// Real time advances by exactly one frame time per frame, so realtimeSinceStartup
			// follows this simulated clock rather than the wall clock as in Unity.
			s_RealTime += FrameTime;
			s_DeltaTime = FrameTime * s_TimeScale;
			s_Time += s_DeltaTime;
			if (s_TimeScale > 0)
			{
				while (s_FixedTime + Time.fixedDeltaTime <= s_Time + 1e-5f)
				{
					s_FixedTime += Time.fixedDeltaTime;
					s_InFixed = true;
					try
					{
						RunStarts();
						Call("FixedUpdate");
						Physics();
					}
					finally { s_InFixed = false; }
				}
			}
			RunStarts();
			Call("Update");
			foreach (MonoBehaviour mb in Live<MonoBehaviour>().ToList())
				foreach (Coroutine co in mb.m_Coroutines.ToList())
					if (!mb.m_GameObject.m_Active || !mb) { mb.m_Coroutines.Remove(co); co.m_Done = true; }
					else if (co.m_Frame != s_FrameCount && co.Ready()) Guard(co.Step);
			foreach (Animation anim in Live<Animation>().ToList())
				if (anim.enabled && anim.m_GameObject.m_Active) Guard(() => anim.Tick(s_DeltaTime));
			Call("LateUpdate");
			s_GuiLabels.Clear();
			// OnGUI runs once per frame here, while Unity's immediate-mode GUI calls it at least
			// twice per frame, for layout and repaint, plus once per input event.
			Call("OnGUI");
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			for (int i = 0; i < s_Destroys.Count; i++)
				if (s_Destroys[i].Value <= s_Time + 1e-5f) { Object o = s_Destroys[i].Key; s_Destroys.RemoveAt(i--); DestroyNow(o); }
			if (s_Async != null && !s_Async.isDone)
			{
				// A pending async load completes after ten frames, its progress rising by 0.1 each
				// frame, whereas Unity's progress follows the actual loading work.
				s_Async.m_Progress = Math.Min(1f, s_Async.m_Progress + 0.1f);
				if (s_Async.m_Progress >= 1f - 1e-4f) { s_Async.m_Progress = 1f; s_Async.m_Done = true; s_PendingLevel = s_Async.m_Level; }
			}
			if (s_PendingLevel != null) SwitchLevel();
			for (int i = 0; i < s_Touches.Count; i++)
			{
				Touch t = s_Touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) s_Touches.RemoveAt(i--);
				else s_Touches[i] = new Touch(t.fingerId, t.position, TouchPhase.Stationary);
			}
		}

		internal static void RequestLevel(string name) { s_PendingLevel = name; }
		internal static AsyncOperation RequestLevelAsync(string name)
		{
			s_Async = new AsyncOperation { m_Level = name };
			return s_Async;
		}

		static void SwitchLevel()
		{
			string name = s_PendingLevel;
			s_PendingLevel = null;
			s_Async = null;
			Action builder;
			if (!s_Scenes.TryGetValue(name, out builder)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered"); return; }
			foreach (GameObject go in s_Objects.Where(g => g.transform.m_Parent == null && !g.m_DontDestroy).ToList()) Kill(go, true);
			s_Destroys.RemoveAll(d => Object.IsNull(d.Key));
			s_Contacts.Clear();
			s_LevelName = name;
			s_LevelStart = s_Time;
			Build(builder);
			SceneOpened?.Invoke(name);
		}

		// ---- object registry ----

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static IEnumerable<GameObject> Objects() { return s_Objects; }

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.m_Children.ToList())
				foreach (GameObject go in Subtree(child.gameObject)) yield return go;
		}

		static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in s_Objects.ToList())
				if (go.m_Active && !go.m_Destroyed)
					foreach (Component c in go.m_Components.ToList())
						if (c is T t && !c.m_Destroyed) yield return t;
		}

		internal static Object[] FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_Objects)
			{
				if (!go.m_Active) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		internal static Type TypeByName(string name)
		{
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types) if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			throw new ArgumentException("AddComponent: no component named " + name);
		}

		// ---- awake / start / messages ----

		internal static void Awaken(GameObject root, bool recursive)
		{
			if (s_Building > 0 || root.m_IsAsset || root.m_Destroyed) return;
			foreach (GameObject go in recursive ? Subtree(root).ToList() : new List<GameObject> { root })
			{
				if (!go.m_Active || go.m_IsAsset) continue;
				foreach (Component c in go.m_Components.ToList())
				{
					if (c.m_Awoken || c.m_Destroyed) continue;
					c.m_Awoken = true;
					// Only Awake is sent here; Unity follows Awake with OnEnable for each enabled
					// script, which this loop does not call.
					if (c is MonoBehaviour) Invoke(c, "Awake", null, false);
				}
			}
		}

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				{
					if (mb.m_Started || !mb.m_Awoken || !mb.enabled) continue;
					mb.m_Started = true;
					again = true;
					MethodInfo m = Method(mb.GetType(), "Start", false);
					if (m == null) continue;
					object result = Invoke(mb, "Start", null, false);
					if (result is IEnumerator routine) mb.StartCoroutine(routine);
				}
			}
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>().ToList())
				if (mb.enabled && mb.m_Started && mb.m_GameObject.m_Active && !mb.m_Destroyed) Invoke(mb, message, null, false);
		}

		static MethodInfo Method(Type type, string name, bool withArg)
		{
			var key = (type, name);
			MethodInfo[] found;
			if (!s_Methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[0];
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod).ToArray();
					if (found.Length > 0) break;
				}
				s_Methods[key] = found;
			}
			return found.FirstOrDefault(mi => mi.GetParameters().Length == (withArg ? 1 : 0)) ?? found.FirstOrDefault();
		}

		/// <summary>Calls a message method on one component; an exception is logged, as the player does, and the frame goes on.</summary>
		internal static object Invoke(Component c, string name, object value, bool hasValue)
		{
			MethodInfo m = Method(c.GetType(), name, hasValue);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); return null; }
		}

		static object Convert(object value, Type type)
		{
			if (value is AnimationEvent evt && type != typeof(AnimationEvent))
			{
				if (type == typeof(int)) return evt.intParameter;
				if (type == typeof(float)) return evt.floatParameter;
				if (type == typeof(string)) return evt.stringParameter;
				return evt.objectReferenceParameter;
			}
			if (value == null && type.IsValueType) return Activator.CreateInstance(type);
			return value;
		}

		internal static bool Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
		{
			bool any = false;
			if (go.m_Active && !go.m_IsAsset)
				foreach (Component c in go.m_Components.ToList())
					if (c is MonoBehaviour && !c.m_Destroyed && Method(c.GetType(), name, hasValue) != null) { any = true; Invoke(c, name, value, hasValue); }
			if (!any && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
			return any;
		}

		internal static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		static void Guard(Action a) { try { a(); } catch (Exception e) { LogException(e); } }

		// ---- physics: rigidbodies and trigger contacts, each fixed step ----

		static void Physics()
		{
			foreach (Rigidbody rb in Live<Rigidbody>().ToList()) rb.Integrate(Time.fixedDeltaTime);
			// Every pair of enabled colliders on different objects whose bounds overlap counts as
			// a trigger contact: unlike Unity, neither needs isTrigger or a Rigidbody, only
			// axis-aligned bounds are compared rather than the shapes, and only OnTriggerEnter is
			// sent, with no stay, exit or collision messages.
			List<Collider> cols = Live<Collider>().Where(c => c.enabled).ToList();
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			Bounds[] b = cols.Select(c => c.bounds).ToArray();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (cols[i].m_GameObject == cols[j].m_GameObject || !b[i].Intersects(b[j])) continue;
					int x = cols[i].GetInstanceID(), y = cols[j].GetInstanceID();
					long key = ((long)Math.Min(x, y) << 32) | (uint)Math.Max(x, y);
					now.Add(key);
					if (!s_Contacts.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(cols[i], cols[j]));
				}
			s_Contacts.Clear();
			s_Contacts.UnionWith(now);
			foreach (var pair in entered)
			{
				if (pair.Key && pair.Value && pair.Key.enabled && pair.Value.enabled) Send(pair.Key.m_GameObject, "OnTriggerEnter", pair.Value, true, false);
				if (pair.Key && pair.Value && pair.Key.enabled && pair.Value.enabled) Send(pair.Value.m_GameObject, "OnTriggerEnter", pair.Key, true, false);
			}
		}

		// ---- instantiate and destroy ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CloneObjects(src, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			clone.name = src.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			Awaken(clone, true);
			return original is Component ? (Object)map[original] : clone;
		}

		static GameObject CloneObjects(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag };
			go.m_Active = src.m_Active;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject cc = CloneObjects(child.gameObject, map);
				cc.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array arr)
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (!value.GetType().IsValueType && Attribute.IsDefined(value.GetType(), typeof(SerializableAttribute)))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			// Any other reference, such as a Dictionary or an instance of a class without
			// [Serializable], is shared by the original and the clone, whereas Unity's Instantiate
			// copies only what it serializes and leaves such a field as the new object's
			// constructor sets it.
			return value;
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, s_Time + Math.Max(0f, t)));
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go) Kill(go, true);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c)
			{
				if (c.m_Awoken && c is MonoBehaviour) Invoke(c, "OnDestroy", null, false);
				c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else obj.m_Destroyed = true;
		}

		static void Kill(GameObject go, bool notify)
		{
			if (go.m_Destroyed) return;
			foreach (Transform child in go.transform.m_Children.ToList()) Kill(child.gameObject, notify);
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components.ToList())
			{
				// Only OnDestroy is sent; Unity first sends OnDisable to each enabled script on an
				// active object.
				if (notify && c.m_Awoken && c is MonoBehaviour) Invoke(c, "OnDestroy", null, false);
				c.m_Destroyed = true;
			}
			if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
			s_Objects.Remove(go);
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.s_InFixed ? Engine.s_FixedTime : Engine.s_Time; } }
		public static float deltaTime { get { return Engine.s_InFixed ? fixedDeltaTime : Engine.s_DeltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return Engine.s_TimeScale; } set { Engine.s_TimeScale = Math.Max(0f, value); } }
		public static float timeSinceLevelLoad { get { return time - Engine.s_LevelStart; } }
		public static float realtimeSinceStartup { get { return Engine.s_RealTime; } }
		public static int frameCount { get { return Engine.s_FrameCount; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.s_LevelName; } }
		/// <summary>
		/// Always reports LinuxPlayer whatever the host is, whereas Unity reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLevelAsync(levelName); }
	}

	public static class Resources
	{
		/// <summary>
		/// Looks up a prefab registered by name through Engine.RegisterPrefab rather than an asset
		/// under a Resources folder, and returns that asset itself.
		/// </summary>
		public static Object Load(string path) { return Engine.Prefab(path); }
	}

	public static class Debug
	{
		/// <summary>
		/// With no LogHandler set, Log and LogWarning lines go nowhere, whereas Unity always writes
		/// them to its log.
		/// </summary>
		public static void Log(object message) { Write(message + ""); }
		public static void LogWarning(object message) { Write("warning: " + message); }
		public static void LogError(object message)
		{
			Engine.Errors.Add(message + "");
			if (Engine.LogHandler == null) Console.Error.WriteLine("error: " + message);
			else Write("error: " + message);
		}
		static void Write(string line) { Engine.LogHandler?.Invoke(line); }
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.s_Touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.s_Touches[index]; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) : this() { this.fingerId = fingerId; this.position = position; this.phase = phase; }
		public int fingerId { get; private set; }
		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public static class Screen
	{
		public static int width { get { return Engine.s_ScreenWidth; } }
		public static int height { get { return Engine.s_ScreenHeight; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		/// <summary>
		/// The new size applies at once and the fullscreen flag is ignored; Unity applies a
		/// resolution change when the current frame has finished.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Engine.SetScreen(width, height); }
	}

	public static class QualitySettings
	{
		/// <summary>Nothing is drawn here, so the quality level changes nothing.</summary>
		public static void SetQualityLevel(int index) { }
	}

	public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

	public class YieldInstruction { internal virtual bool Ready() { return true; } }

	public class AsyncOperation : YieldInstruction
	{
		internal float m_Progress;
		internal bool m_Done;
		internal string m_Level;
		public float progress { get { return m_Progress; } }
		public bool isDone { get { return m_Done; } }
		internal override bool Ready() { return m_Done; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		readonly float m_Until;
		/// <summary>
		/// The deadline is fixed when the instruction is created, so an instance kept and yielded
		/// again is already due, whereas in Unity the wait starts each time it is yielded.
		/// </summary>
		public WaitForSeconds(float seconds) { m_Until = Time.time + seconds; }
		internal override bool Ready() { return Time.time >= m_Until - 1e-5f; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Waiting;
		internal bool m_Done;
		internal int m_Frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }
		internal override bool Ready()
		{
			return m_Done || (m_Waiting is YieldInstruction y ? y.Ready() : true);
		}
		internal void Step()
		{
			m_Frame = Engine.s_FrameCount;
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				if (!top.MoveNext())
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) { m_Done = true; m_Owner.m_Coroutines.Remove(this); }
					continue;
				}
				if (top.Current is IEnumerator nested) { m_Stack.Push(nested); continue; }
				m_Waiting = top.Current;
				return;
			}
		}
	}

	public sealed class AssetBundle : Object
	{
		public static AssetBundle CreateFromFile(string path) { return new AssetBundle { name = path }; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_Path;

		/// <summary>Host setting: the file the prefs live in (null keeps them in memory). Setting it loads the file.</summary>
		public static string FilePath
		{
			get { return s_Path; }
			set
			{
				s_Values.Clear();
				s_Path = value;
				if (value == null || !System.IO.File.Exists(value)) return;
				foreach (string line in System.IO.File.ReadAllLines(value))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Unescape(p[1]), v = Unescape(p[2]);
					s_Values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
				}
			}
		}
		internal static void Reset() { s_Path = null; s_Values.Clear(); }

		public static int GetInt(string key, int defaultValue = 0) { object v; return s_Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return s_Values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return s_Values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		/// <summary>
		/// When FilePath is set, each Set, DeleteKey and DeleteAll rewrites the whole file at once,
		/// whereas Unity writes prefs to disk on Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { s_Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { s_Values[key] = value; Save(); }
		public static void SetString(string key, string value) { s_Values[key] = value ?? ""; Save(); }
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Values.Remove(key); Save(); }
		public static void DeleteAll() { s_Values.Clear(); Save(); }
		public static void Save()
		{
			if (s_Path == null) return;
			System.IO.File.WriteAllLines(s_Path, s_Values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
				Escape(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
				if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c); }
				else sb.Append(s[i]);
			return sb.ToString();
		}
	}

	public class GUIStyle { }

	public static class GUI
	{
		/// <summary>
		/// Only the text is recorded; position and style are ignored and nothing is drawn, unlike
		/// Unity's GUI.Label.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Engine.s_GuiLabels.Add(text); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;
		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	/// <summary>Android's Java bridge does not exist here; AndroidVersion never reaches it off Android.</summary>
	public class AndroidJavaObject
	{
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw new NotSupportedException("no Java VM"); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { throw new NotSupportedException("no Java VM"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { throw new NotSupportedException("no Java VM"); }
	}
}
