// Stand-in for the Unity 4 engine's player loop: frames of fixed length stepped by the host, the
// lifecycle messages (Awake, OnEnable/OnDisable, Start, Update, LateUpdate, OnGUI,
// OnApplicationQuit), SendMessage by reflection, coroutines, InvokeRepeating, deferred Destroy,
// Instantiate, scene loading through builders that the host registers, and the placeholders that
// stand in for the scenes and prefabs the repo does not hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Marks a stand-in component class: a field of its type gets a placeholder of its own, never a
	// link to an existing instance, and its own fields are not filled.
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class StandInAttribute : Attribute { }

	public static class PlayerLoop
	{
		/// <summary>
		/// Every Step advances time by exactly this amount, however long the step really takes.
		/// Unity measures each frame's real length instead.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		// Placeholder arrays are long enough for the indexes the code uses.
		const int ArraySize = 10;

		// One builder a scene name; it creates the scene's root components.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		// Serialized references that a scene leaves empty, by "Type.field" (set by code at run time).
		public static readonly HashSet<string> Unset = new HashSet<string>();
		public static readonly List<string> LoadedScenes = new List<string>();
		public static bool QuitRequested { get; private set; }
		static int Frame;

		class Routine { public MonoBehaviour Owner; public string Name; public IEnumerator Body; public object Wait; public float Until; public int Frame; public bool Done; }
		class Repeat { public MonoBehaviour Owner; public string Name; public float Next, Rate; }
		class Pending { public string Scene; public bool Additive; public AsyncOperation Op; }

		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<Routine> sRoutines = new List<Routine>();
		static readonly List<Repeat> sRepeats = new List<Repeat>();
		static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Pending> sLoads = new List<Pending>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<KeyCode, float> sHeld = new Dictionary<KeyCode, float>();
		static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();
		static string sScene = string.Empty, sClick;
		static bool sBuilding;

		// Clears every object, scene and timer: a fresh player.
		public static void Reset()
		{
			foreach (GameObject go in sObjects.ToArray()) Kill(go);
			sObjects.Clear(); sRoutines.Clear(); sRepeats.Clear(); sDestroys.Clear(); sLoads.Clear();
			LoadedScenes.Clear(); sHeld.Clear(); sDown.Clear(); sUp.Clear();
			Resources.Clear();
			PlayerPrefs.Reload();
			Time.Reset();
			QuitRequested = false; Frame = 0; sClick = null; sScene = string.Empty;
		}

		public static IEnumerable<GameObject> Objects() { return sObjects.Where(go => !go.mDestroyed).ToArray(); }

		// The component of that type the object holds, without adding one.
		public static Component Find(GameObject go, Type type) { return go.Find(type); }

		// Builds a scene at once, as the player does with the first scene.
		public static void LoadScene(string scene) { Load(new Pending { Scene = scene, Op = new AsyncOperation() }); }

		public static void Hold(KeyCode key, float seconds) { sHeld[key] = seconds; sDown.Add(key); }
		public static void Click(string label) { sClick = label; }
		internal static void RequestQuit() { QuitRequested = true; }

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds && !QuitRequested; t += FrameTime) Step();
		}

		public static void Step()
		{
			Frame++;
			Time.Advance(FrameTime);
			foreach (Pending p in sLoads.ToArray()) { sLoads.Remove(p); Load(p); }

			MonoBehaviour[] live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.mStarted && Alive(b)) { b.mStarted = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live) if (b.mStarted && Alive(b)) Call(b, "Update");

			foreach (Repeat r in sRepeats.ToArray())
			{
				if (r.Next > Time.time || !Alive(r.Owner)) continue;
				r.Next += r.Rate;
				Call(r.Owner, r.Name);
			}
			foreach (Routine r in sRoutines.ToArray()) Resume(r);

			foreach (MonoBehaviour b in live) if (b.mStarted && Alive(b)) Call(b, "LateUpdate");
			// OnGUI is called once per frame here, and a Click is seen only during that call.
			// Unity calls OnGUI several times a frame, once per GUI event.
			foreach (MonoBehaviour b in live) if (b.mStarted && Alive(b)) Call(b, "OnGUI");
			sClick = null;

			foreach (KeyValuePair<Object, float> d in sDestroys.ToArray())
				if (d.Value <= Time.time) { sDestroys.Remove(d); DestroyNow(d.Key); }

			sDown.Clear(); sUp.Clear();
			foreach (KeyCode k in sHeld.Keys.ToArray())
				if ((sHeld[k] -= FrameTime) <= 0) { sHeld.Remove(k); sUp.Add(k); }
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
			QuitRequested = true;
		}

		internal static bool KeyDown(KeyCode k) { return sDown.Contains(k); }
		internal static bool KeyUp(KeyCode k) { return sUp.Contains(k); }
		internal static bool Clicked(string label) { return label == sClick; }

		static MonoBehaviour[] Behaviours()
		{
			return sObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.mComponents).OfType<MonoBehaviour>().ToArray();
		}

		static bool Alive(MonoBehaviour b) { return !b.mDestroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// ---- scenes

		internal static AsyncOperation QueueLoad(string scene, bool additive)
		{
			Pending p = new Pending { Scene = scene, Additive = additive, Op = new AsyncOperation() };
			sLoads.Add(p);
			return p.Op;
		}

		static void Load(Pending p)
		{
			Action builder;
			if (!Scenes.TryGetValue(p.Scene, out builder))
			{
				Debug.LogError("Level '" + p.Scene + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!p.Additive)
			{
				foreach (GameObject go in sObjects.ToArray())
					if (!go.mDestroyed && go.transform.parent == null && !go.mKeep) DestroyNow(go);
				LoadedScenes.RemoveAll(s => !sObjects.Any(go => go.mScene == s && go.mSceneRoot && go.transform.parent == null));
			}
			sScene = p.Scene;
			LoadedScenes.Add(p.Scene);
			sBuilding = true;
			builder();
			sBuilding = false;
			p.Op.isDone = true;
		}

		internal static void Register(GameObject go)
		{
			go.mScene = sScene;
			go.mSceneRoot = sBuilding;
			sObjects.Add(go);
		}

		// ---- lifecycle

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !c.gameObject.activeInHierarchy) return;
			b.mAwoken = true;
			Call(b, "Awake");
			if (Alive(b)) Call(b, "OnEnable");
		}

		internal static void Activate(GameObject go, bool active)
		{
			foreach (MonoBehaviour b in go.mComponents.OfType<MonoBehaviour>().ToArray())
			{
				if (b.mDestroyed) continue;
				if (active)
				{
					if (!b.mAwoken) { b.mAwoken = true; Call(b, "Awake"); }
					if (b.enabled) Call(b, "OnEnable");
				}
				else
				{
					if (b.enabled && b.mAwoken) Call(b, "OnDisable");
					sRoutines.RemoveAll(r => r.Owner == (object)b);
				}
			}
			foreach (Transform child in go.transform.mChildren.ToArray())
				if (child.gameObject.mActive) Activate(child.gameObject, active);
		}

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// No OnDestroy message is sent, either for a single component or for a whole object. Unity
		/// sends OnDestroy to each destroyed script that had been awoken. Only OnDisable is called
		/// here, and only while the object is active.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
				c.mDestroyed = true;
				c.gameObject.mComponents.Remove(c);
				return;
			}
			if (go.activeInHierarchy) Activate(go, false);
			if (go.transform.parent != null) go.transform.parent.mChildren.Remove(go.transform);
			Kill(go);
		}

		static void Kill(GameObject go)
		{
			go.mDestroyed = true;
			foreach (Component c in go.mComponents) c.mDestroyed = true;
			sObjects.Remove(go);
			foreach (Transform child in go.transform.mChildren) Kill(child.gameObject);
		}

		// ---- messages

		internal static MethodInfo Method(Type type, string name, object value = null)
		{
			string key = type.FullName + "." + name + (value == null ? "" : ":" + value.GetType().Name);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = ms.FirstOrDefault(m => value != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
					?? ms.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? ms.FirstOrDefault();
			}
			sMethods[key] = found;
			return found;
		}

		// Calls a method by name with 0 or 1 argument; an exception is logged, as the player does.
		internal static bool Call(Component target, string name, object value = null)
		{
			MethodInfo m = Method(target.GetType(), name, value);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				IEnumerator routine = m.Invoke(target, args) as IEnumerator;
				if (routine != null && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, routine, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		// ---- coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { Owner = owner, Name = name, Body = body };
			sRoutines.Add(r);
			Advance(r);
			return new Coroutine(() => r.Done);
		}

		static void Resume(Routine r)
		{
			if (r.Done) return;
			if (r.Owner.mDestroyed || !r.Owner.gameObject.activeInHierarchy) { Finish(r); return; }
			object w = r.Wait;
			bool ready = w is WaitForSeconds ? Time.time >= r.Until
				: w is AsyncOperation ? ((AsyncOperation)w).isDone
				: w is WWW ? ((WWW)w).isDone
				: w is Coroutine ? ((Coroutine)w).isDone
				: Frame > r.Frame;
			if (ready) Advance(r);
		}

		static void Advance(Routine r)
		{
			try
			{
				if (!r.Body.MoveNext()) { Finish(r); return; }
			}
			catch (Exception e) { Debug.LogException(e); Finish(r); return; }
			r.Wait = r.Body.Current;
			r.Frame = Frame;
			if (r.Wait is WaitForSeconds) r.Until = Time.time + ((WaitForSeconds)r.Wait).mSeconds;
		}

		static void Finish(Routine r) { r.Done = true; sRoutines.Remove(r); }

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Routine r in sRoutines.Where(r => r.Owner == (object)owner && r.Name == name).ToArray()) Finish(r);
		}

		internal static void Invoke(MonoBehaviour owner, string name, float time, float rate)
		{
			sRepeats.Add(new Repeat { Owner = owner, Name = name, Next = Time.time + time, Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			sRepeats.RemoveAll(r => r.Owner == (object)owner && r.Name == name);
		}

		// ---- placeholders

		static bool IsStandIn(Type t) { return t.IsDefined(typeof(StandInAttribute), false) || t.Namespace == "UnityEngine"; }
		static bool IsReference(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		// Fills each null serialized reference (public field of a GameObject or Component type, or an
		// array of them) of a game component with a placeholder child named after the field; a single
		// reference to a game component type points at the existing instance of that type.
		internal static void Fill(Component c)
		{
			Type type = c.GetType();
			if (IsStandIn(type)) return;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsInitOnly || f.GetValue(c) != null || Unset.Contains(type.Name + "." + f.Name)) continue;
				Type ft = f.FieldType;
				if (ft.IsArray && IsReference(ft.GetElementType()))
				{
					Array a = Array.CreateInstance(ft.GetElementType(), ArraySize);
					for (int i = 0; i < ArraySize; i++) a.SetValue(Placeholder(c, f.Name + i, ft.GetElementType(), true), i);
					f.SetValue(c, a);
				}
				else if (IsReference(ft))
				{
					object link = typeof(MonoBehaviour).IsAssignableFrom(ft) && !IsStandIn(ft) && !c.gameObject.mAsset ? Existing(ft) : null;
					f.SetValue(c, link ?? Placeholder(c, f.Name, ft, false));
				}
			}
		}

		/// <summary>
		/// A reference filled by Fill links to the first match here in creation order, skipping
		/// clones and array placeholders. When none exists yet, Fill makes a placeholder, and later
		/// fields of that type link to it. Unity never makes or links objects for a field that a
		/// scene leaves empty.
		/// </summary>
		static Component Existing(Type t)
		{
			foreach (GameObject go in sObjects)
				if (!go.mDestroyed && !go.mClone && !go.mElement)
				{
					Component found = go.Find(t);
					if (found != null) return found;
				}
			return null;
		}

		static object Placeholder(Component owner, string name, Type t, bool element)
		{
			GameObject go = new GameObject(name, owner.gameObject.mAsset);
			go.mElement = element;
			go.transform.parent = owner.transform;
			if (t == typeof(GameObject)) return go;
			return go.GetOrAdd(t);
		}

		// A prefab from Resources that the repo does not hold: a blank object, kept per path.
		internal static GameObject Prefab(string name) { return new GameObject(name, true); }

		// ---- Instantiate: a copy with the same components and field values

		internal static Object Clone(Object original)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(src, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			Spawn(copy);
			if (copy.activeInHierarchy) Activate(copy, true);
			return comp != null ? map[comp] : copy;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.mActive = src.mActive; go.mClone = true; go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.mChildren)
			{
				GameObject cc = Copy(child.gameObject, map);
				cc.transform.parent = go.transform;
			}
			return go;
		}

		static void Spawn(GameObject go)
		{
			go.mAsset = false;
			Register(go);
			foreach (Transform child in go.transform.mChildren) Spawn(child.gameObject);
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				BindingFlags flags = BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | (IsStandIn(t) ? BindingFlags.NonPublic : 0);
				foreach (FieldInfo f in t.GetFields(flags))
				{
					object v = f.GetValue(from);
					Object o = v as Object;
					Object mapped;
					if (o != null && map.TryGetValue(o, out mapped)) v = mapped;
					else if (v is Object[])
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue((Object)a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						v = a;
					}
					f.SetValue(to, v);
				}
			}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}
	}
}
