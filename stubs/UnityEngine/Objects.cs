// Stand-in for the Unity engine (the host program): objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// With no == overload, a destroyed object still differs from null here, while in Unity a
	/// destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			// The copy keeps the original's name, while Unity appends "(Clone)" to the name of an
			// instantiated object.
			GameObject clone = go.Clone(null);
			return original is GameObject ? (Object)clone : clone.GetComponent(original.GetType());
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform tr = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			tr.position = position;
			tr.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Removal happens at once here, while Unity delays the actual destruction until after the
		/// current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
				go.Destroy();
			else if (obj != null)
				((Component)obj).gameObject.RemoveComponent((Component)obj);
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> All = new List<GameObject>();
		internal readonly List<Component> Components = new List<Component>();
		bool _active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			All.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			_active = value;
			if (!was && activeInHierarchy)
				PlayerLoop.Enabled(this);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			PlayerLoop.Added(c);
			return c;
		}

		public T GetComponent<T>() { return Components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return Components.FirstOrDefault(type.IsInstanceOfType); }

		void Attach(Component c)
		{
			c.gameObject = this;
			// The name is copied into a plain field here, so renaming the GameObject later leaves
			// its components' names unchanged, while in Unity a component's name is its
			// GameObject's name.
			c.name = name;
			Components.Add(c);
		}

		internal void RemoveComponent(Component c) { Components.Remove(c); }

		internal void Destroy()
		{
			foreach (Transform child in transform.Children.ToArray())
				child.gameObject.Destroy();
			if (transform.parent != null)
				transform.parent.Children.Remove(transform);
			All.Remove(this);
			Components.Clear();
		}

		// A copy with copies of its own components and children; a field that pointed into the original's tree points into the copy's.
		internal GameObject Clone(Transform parent)
		{
			var map = new Dictionary<object, object>();
			GameObject clone = CopyTree(this, parent, map);
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform)
					continue;
				foreach (var field in Fields(pair.Key.GetType()))
				{
					object value = field.GetValue(pair.Key);
					object mapped;
					if (value is IList && (value is Array || value.GetType().IsGenericType))
					{
						// Arrays and lists are copied with the object, their entries pointed into the copy as fields are.
						IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
						for (int i = 0; i < copy.Count; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out mapped))
								copy[i] = mapped;
						field.SetValue(pair.Value, copy);
					}
					else if (value != null && map.TryGetValue(value, out mapped))
						field.SetValue(pair.Value, mapped);
				}
			}
			foreach (Component c in map.Values.OfType<Component>())
				PlayerLoop.Added(c);
			return clone;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, _active = source._active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.Components.Where(c => !(c is Transform)))
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				// Every instance field is copied, private and unserialized ones too, while Unity's
				// Instantiate copies only serialized fields and leaves the others at their
				// defaults.
				foreach (var field in Fields(c.GetType()))
					field.SetValue(cc, field.GetValue(c));
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.Children.ToArray())
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static IEnumerable<System.Reflection.FieldInfo> Fields(Type type)
		{
			for (; type != null && type != typeof(Component); type = type.BaseType)
				foreach (var f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					if (f.Name != "<gameObject>k__BackingField")
						yield return f;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				bool was = _enabled;
				_enabled = value;
				if (!was && value && gameObject != null && gameObject.activeInHierarchy)
					PlayerLoop.Enabled(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { PlayerLoop.Invoke(this, methodName, time); }
		public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> Routines = new Stack<IEnumerator>();
		internal float WaitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { Owner = owner; Routines.Push(routine); }
	}

	public class WaitForSeconds
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds) { Seconds = seconds; }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal readonly List<Transform> Children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// As in Unity, a new parent keeps the object where it stands in the world.
		public Transform parent
		{
			get { return _parent; }
			// Position and rotation are kept but world scale is not, while Unity also changes
			// localScale so that the world scale stays the same.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		/// <summary>
		/// Local position, rotation and scale stay as they were, so the object moves with its new
		/// parent, while Unity's one-argument SetParent keeps the world position.
		/// </summary>
		public void SetParent(Transform value)
		{
			if (_parent != null) _parent.Children.Remove(this);
			_parent = value;
			if (_parent != null) _parent.Children.Add(this);
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>
		/// Only this transform's own localScale is applied, not the parents' scales, while Unity
		/// uses the scale of the whole hierarchy.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(localScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space relativeTo) { position += relativeTo == Space.Self ? rotation * v : v; }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 euler, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		/// <summary>
		/// worldUp is ignored here, unlike Unity, where it sets the object's up direction.
		/// </summary>
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
