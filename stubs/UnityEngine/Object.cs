// Stand-in for the Unity 4 engine (UnityEngine): objects, components and the transform hierarchy.
// There is no Unity here and the repo holds no scene or prefab, so every GameObject stands in for
// one: a component that code asks for and the object lacks is added on the spot, and the null
// serialized references of a game component are filled with placeholders (see PlayerLoop.Fill).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName = string.Empty;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { PlayerLoop.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			for (Transform t = go.transform; t != null; t = t.parent) t.gameObject.mKeep = true;
		}

		public static Object Instantiate(Object original) { return PlayerLoop.Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = PlayerLoop.Clone(original);
			GameObject go = copy as GameObject;
			if (go != null) { go.transform.position = position; go.transform.localRotation = rotation; }
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in PlayerLoop.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActive = true, mKeep, mAsset, mClone, mElement, mSceneRoot;
		internal string mScene;
		readonly Transform mTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			mAsset = asset;
			mTransform = new Transform();
			Attach(mTransform);
			if (!asset) PlayerLoop.Register(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } }
		public int layer { get; set; }

		public bool activeInHierarchy
		{
			get
			{
				if (mDestroyed || mAsset) return false;
				for (Transform t = mTransform; t != null; t = t.parent) if (!t.gameObject.mActive) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			bool was = activeInHierarchy;
			mActive = value;
			bool now = activeInHierarchy;
			if (was != now) PlayerLoop.Activate(this, now);
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			PlayerLoop.Fill(c);
			PlayerLoop.Added(c);
			return c;
		}

		internal Component Find(Type type)
		{
			foreach (Component c in mComponents) if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		// A placeholder adds the component the first time code asks for one it lacks.
		internal Component GetOrAdd(Type type)
		{
			Component c = Find(type);
			if (c == null && !type.IsAbstract) c = AddComponent(type);
			return c;
		}

		/// <summary>
		/// A missing component is added and returned here, so this gives null only for an abstract
		/// type with no match. Unity returns null whenever the object lacks the component.
		/// </summary>
		public T GetComponent<T>() where T : Component { return (T)GetOrAdd(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = FindInChildren<T>(mTransform);
			// With no match on this object or its active children, this falls back to GetComponent
			// and so adds one to this object. Unity returns null instead.
			return found != null ? found : GetComponent<T>();
		}

		static T FindInChildren<T>(Transform t) where T : Component
		{
			Component c = t.gameObject.Find(typeof(T));
			if (c != null) return (T)c;
			foreach (Transform child in t.mChildren)
			{
				if (!child.gameObject.mActive) continue;
				T found = FindInChildren<T>(child);
				if (found != null) return found;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in PlayerLoop.Objects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in mComponents.ToArray())
					if (c is MonoBehaviour && !c.mDestroyed) received |= PlayerLoop.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		Transform mParent;

		public Transform parent
		{
			get { return mParent; }
			// The local position, rotation and scale stay as they are, so the world position moves
			// with the new parent. Setting parent in Unity keeps the world position instead.
			set
			{
				if (mParent != null) mParent.mChildren.Remove(this);
				bool was = gameObject.activeInHierarchy;
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				bool now = gameObject.activeInHierarchy;
				if (was != now) PlayerLoop.Activate(gameObject, now);
			}
		}

		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		/// <summary>
		/// The world position is just the sum of the local positions up the chain, ignoring the
		/// parents' rotation and scale, which Unity applies.
		/// </summary>
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public void Translate(Vector3 translation) { localPosition += translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation = Quaternion.Euler(localRotation.eulerAngles + eulerAngles); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing enabled calls neither OnEnable nor OnDisable here, as it does in Unity. The
		/// loop only skips disabled behaviours.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted;

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = PlayerLoop.Method(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			return PlayerLoop.StartCoroutine(this, (System.Collections.IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutine(this, methodName); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.Invoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
	}
}
