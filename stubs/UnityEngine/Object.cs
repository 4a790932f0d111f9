// A plain stand-in for the Unity engine: objects, components and copying, with Unity's names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal bool destroyed;

		// A destroyed object compares equal to null and is false as a bool, as Unity's are.
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object obj ? this == obj : ReferenceEquals(o, null) && Dead(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>A copy where the original stands.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			Transform source = (original as GameObject ?? (original as Component).gameObject).transform;
			return (T)Instantiate(original, source.position, source.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject or a Component can be copied here, since any other Object makes
			// this line throw a NullReferenceException, whereas Unity's Instantiate also copies
			// assets such as ScriptableObjects.
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = Copier.Copy(source);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Activate(copy);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		/// <summary>Destroys at the end of this frame, or after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) Engine.ScheduleDestroy(obj, t);
		}
	}

	/// <summary>Copies a hierarchy with its components' field values, as Instantiate does.</summary>
	static class Copier
	{
		/// <summary>The copy wakes only once it is whole, when the caller activates it.</summary>
		public static GameObject Copy(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			bool was = Engine.building;
			Engine.building = true;
			try
			{
				GameObject root = Clone(source, null, map);
				root.name = source.name + "(Clone)";
				foreach (var pair in map)
					if (pair.Key is Component c)
						CopyFields(c, (Component)pair.Value, map);
				return root;
			}
			finally { Engine.building = was; }
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).enabledField = b.enabledField;
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Scripts keep only what Unity serializes: their public fields.
					bool serialized = engineType || (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0);
					if (!serialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		/// <summary>A plain class marked [Serializable], which Unity stores inside the script.</summary>
		internal static bool Serializable(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
				&& t != typeof(string) && !t.IsArray && !typeof(ICollection).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var arr = (Array)a.Clone();
				for (int i = 0; i < arr.Length; i++)
					arr.SetValue(Remap(arr.GetValue(i), map), i);
				return arr;
			}
			// A [Serializable] class value is cloned only one level deep, so the references inside
			// it stay shared with the source and any Object fields in it still point at the
			// source's objects, while Unity rebuilds such values in full and redirects those
			// references to the copy.
			if (value != null && Serializable(value.GetType()))
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			// A generic collection gets a new instance holding the same items without remapping,
			// so a List of GameObjects under the copied root still points at the source's objects,
			// unlike Unity, which redirects them to the copy.
			if (value is ICollection && value.GetType().IsGenericType)
				return Activator.CreateInstance(value.GetType(), value);
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity rejects a tag that is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.Register(this);
			foreach (Type t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform))
					AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			// As Unity's serializer does, a script's serializable class fields are never null.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (Copier.Serializable(f.FieldType) && f.GetValue(c) == null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() { var all = GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : default(T); }

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, List<T> list)
		{
			foreach (Component c in t.gameObject.components)
				if (c is T x) list.Add(x);
			foreach (Transform child in t.children)
				if (child.gameObject.active) Collect(child, list);
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			if (!value) { active = false; if (was) Engine.Deactivated(this); }
			else { active = true; if (activeInHierarchy) Engine.Activate(this); }
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal bool awoken;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		/// <summary>Work an engine part does each frame (movement, physics, animation).</summary>
		internal virtual void Tick() { }
		internal bool live { get { return !destroyed && !gameObject.destroyed && !gameObject.prefab && gameObject.activeInHierarchy && (!(this is Behaviour b) || b.enabled); } }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (!gameObject.prefab && gameObject.activeInHierarchy && awoken && this is MonoBehaviour m)
					Engine.Switch(m, value);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal double wakeTime;
		internal int frame;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();
		internal bool started;
		internal bool on;

		/// <summary>
		/// A yielded Coroutine, as in yield return StartCoroutine(other), resumes the caller on the
		/// next frame here, because the engine treats only WaitForSeconds as a wait; Unity resumes
		/// it when the inner routine ends.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, frame = Engine.frame };
			coroutines.Add(c);
			Engine.Advance(this, c);
			return c;
		}

		/// <summary>
		/// As Unity's, stops only coroutines that were started by that name; the scripts start theirs
		/// from an IEnumerator, so none is stopped.
		/// </summary>
		public void StopCoroutine(string methodName) { }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Engine.Invocation { method = methodName, next = Time.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
	}
}
