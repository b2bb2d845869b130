// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, coroutines): a small in-process scene that the player drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class MultilineAttribute : Attribute
	{
		public MultilineAttribute(int lines) { }
	}

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject go) return (T)(Object)SceneCloner.clone(go);
			Component c = original as Component;
			GameObject copy = SceneCloner.clone(c.gameObject, out Dictionary<Object, Object> map);
			return (T)map[c];
		}

		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) go.destroy();
			else if (obj is Component c) c.gameObject.removeComponent(c);
			else obj.destroyed = true;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			T so = new T();
			so.name = typeof(T).Name;
			return so;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		private Transform tr;
		private bool activeSelfFlag = true;
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			bool rect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
			tr = rect ? new RectTransform() : new Transform();
			tr.gameObject = this;
			components.Add(tr);
			Engine.register(this);
			foreach (Type t in types)
			{
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
			}
		}

		internal GameObject(string name, Transform transformCopy)
		{
			this.name = name;
			tr = transformCopy;
			tr.gameObject = this;
			components.Add(tr);
			Engine.register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get { return activeSelfFlag && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (was && !now) Engine.stopCoroutinesIn(this);
			if (!was && now) Engine.awakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			attach(c);
			if (activeInHierarchy) Engine.awakeTree(this);
			return c;
		}

		internal void attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.register(mb);
		}

		internal void removeComponent(Component c)
		{
			components.Remove(c);
			c.destroyed = true;
			if (c is MonoBehaviour mb) Engine.stopCoroutines(mb);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			collect(this, list, includeInactive);
			return list.ToArray();
		}

		private static void collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform) collect(child.gameObject, list, includeInactive);
		}

		internal void destroy()
		{
			if (destroyed) return;
			Engine.stopCoroutinesIn(this);
			foreach (Transform child in new List<Transform>(tr.children)) child.gameObject.destroy();
			if (tr.parent != null) tr.parent.children.Remove(tr);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
		}
	}

	public class Component : Object
	{
		[NonSerialized] private GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.startCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.stopCoroutines(this);
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal Coroutine waitFor;
		internal int lastStep;
	}

	/// Instantiate: clones a GameObject tree and its components' serialized fields, remapping references into the copy.
	internal static class SceneCloner
	{
		public static GameObject clone(GameObject original)
		{
			return clone(original, out Dictionary<Object, Object> map);
		}

		public static GameObject clone(GameObject original, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject copy = copyTree(original, original.name + "(Clone)", map, sources);
			copy.transform.localPosition = original.transform.position;
			copy.transform.localEulerAngles = original.transform.eulerAngles;
			foreach (Component src in sources) copyFields(src, (Component)map[src], map);
			if (copy.activeInHierarchy) Engine.awakeTree(copy);
			return copy;
		}

		private static GameObject copyTree(GameObject src, string name, Dictionary<Object, Object> map, List<Component> sources)
		{
			Transform t = src.transform.copyLocal();
			GameObject go = new GameObject(name, t);
			go.layer = src.layer;
			if (!src.activeSelf) go.SetActive(false);
			map[src] = go;
			map[src.transform] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.attach(cc);
				map[c] = cc;
				sources.Add(c);
			}
			foreach (Transform child in src.transform)
			{
				GameObject cg = copyTree(child.gameObject, child.gameObject.name, map, sources);
				cg.transform.setParentRaw(t);
			}
			return go;
		}

		private static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly;
					if (!serialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, mapValue(f.GetValue(src), map));
				}
			}
		}

		private static object mapValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(mapValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) nl.Add(mapValue(e, map));
				return nl;
			}
			return v;
		}
	}
}
