// Stand-in for the Unity engine (not rebuilt): objects, components and transforms, with only
// the members that src/, play/ and the tests call. See ../shared/ENGINE.md.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// True for any object that is not null. Unity's operator also gives false once the object
		/// is destroyed.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject g in Engine.ActiveObjects()) {
				Component c = g.GetComponent(type);
				if (c) return c;
			}
			return null;
		}

		// Clones a GameObject with its children and components; a field that points into the
		// cloned hierarchy points at the clone. The clone is added to the loaded scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone((GameObject)original, null, map);
			// Every field of each script is copied, private and unserialized ones too. Unity's
			// copy carries only serialized fields.
			foreach (var pair in map)
				for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(GameObject); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Mapped(f.GetValue(pair.Key), map));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			// Names are kept as they are. Unity adds (Clone) to the name of the root's copy.
			var copy = new GameObject(source.name);
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Mapped(object value, Dictionary<Object, Object> map) {
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped))
				return mapped;
			if (value is Object[]) {
				var array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Mapped(array.GetValue(i), map), i);
				return array;
			}
			return value;
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf { get; internal set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.roots.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

		/// <summary>
		/// Only a first Awake follows here. Unity also sends OnEnable and OnDisable.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (value) Engine.Wake(this);
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		// A RectTransform added to a new object takes the place of its Transform.
		public Component AddComponent(Type type) {
			Component c = Attach((Component)Activator.CreateInstance(type));
			if (c is Transform) {
				components.Remove(transform);
				transform = (Transform)c;
			}
			Engine.Wake(this);
			return c;
		}

		public Component GetComponent(Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		/// <summary>
		/// A name that no component has is ignored here. Unity's default logs an error when nothing
		/// receives the message.
		/// </summary>
		public void SendMessage(string methodName, params object[] args) {
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, args);
		}

		public static GameObject Find(string name) {
			return Engine.ActiveObjects().Find(g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.Item1 == this && i.Item2 == methodName);
		}
	}

	// A child keeps its place relative to its parent.
	public class Transform : Component {
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return p; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (p != null) p.children.Remove(this); else Engine.roots.Remove(gameObject);
				p = value;
				if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
				position = pos;
				rotation = rot;
			}
		}

		public Transform root { get { return p == null ? this : p.root; } }

		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position {
			get { return p == null ? localPosition : p.position + p.rotation * localPosition; }
			set { localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position); }
		}

		public Quaternion rotation {
			get { return p == null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
	}

	public class RectTransform : Transform { }
}
