// Stand-in for the Unity engine: objects, components and transforms. Plain behaviour written from
// how the game's scripts use them; the host's side is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The base of everything the engine holds; equal to null once destroyed.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns only the name, while Unity's ToString appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Host.Destroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			// This stub marks the root of any object's hierarchy as persistent; Unity accepts only
			// root objects or components on them, and otherwise warns and does nothing.
			var go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>().Concat(new[] { go }.OfType<T>())).ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type type) { m_Type0 = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class MissingComponentException : Exception
	{
		public MissingComponentException(string message) : base(message) { }
	}

	public enum PrimitiveType
	{
		/// <summary>
		/// Only Sphere is defined here; Unity's enum also has Capsule, Cylinder, Cube, Plane and
		/// Quad.
		/// </summary>
		Sphere
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent, prefab;
		private bool active = true;

		/// <summary>
		/// A plain field that takes any string; in Unity tag is a property and setting an undefined
		/// tag throws.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Host.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.SyncTree(this);
		}

		public T GetComponent<T>() where T : class { return GetComponents<T>().FirstOrDefault(); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Host.Sync(this);
			return c;
		}

		public static GameObject Find(string name)
		{
			return Host.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Adds no MeshFilter, unlike Unity's CreatePrimitive, which also gives the object a
			// mesh filter holding the primitive's mesh.
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			go.AddComponent<SphereCollider>();
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, enabledState, started;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Host.Sync(owner);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
		internal int resumeFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(c => c.owner == this); }
	}

	/// <summary>
	/// A position in a hierarchy, without rotation: the world position and scale are derived from
	/// the parents.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				var scale = parentTransform.lossyScale;
				var offset = value - parentTransform.position;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var world = position;
				SetParentKeepLocal(value);
				position = world;
				Host.SyncTree(gameObject);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Matches direct children by name only; Unity's Transform.Find also takes a
		/// slash-separated path into deeper children.
		/// </summary>
		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.name == name && !c.destroyed);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal void SetParentKeepLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}
	}
}
