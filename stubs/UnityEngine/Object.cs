// Plain stand-in for the Unity engine (no rendering, no physics): objects, components and the
// hierarchy, with only the members that the game's scripts and their host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// A copy of a GameObject with its children and components, without a parent.
		public static Object Instantiate(Object original)
		{
			GameObject copy = ((GameObject)original).Copy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Removed at the end of the current frame.
		public static void DestroyObject(Object obj)
		{
			// Only GameObjects can be queued here, because of the cast. Unity's DestroyObject also
			// removes a single component.
			Engine.destroyQueue.Add((GameObject)obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.Remove((GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!value)
				Engine.StopInactiveCoroutines();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component component in components.Where(c => !(c is Transform)))
				copy.components.Add(component.CopyFor(copy));
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.Copy().transform.SetParent(copy.transform, false);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal Component CopyFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public int childCount => children.Count;

		// Rotation and scale are not applied: the stand-in has no rendering.
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform GetChild(int index) => children[index];

		// A direct child by name.
		public Transform FindChild(string name) => children.Find(c => c.name == name);

		/// <summary>
		/// Adds the angles to localEulerAngles. Unity's Rotate composes a rotation instead, which
		/// differs from a plain sum once more than one axis turns.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) => localEulerAngles += eulerAngles;

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (this.parent == null)
				Engine.roots.Remove(gameObject);
			else
				this.parent.children.Remove(this);
			this.parent = parent;
			if (parent == null)
				Engine.roots.Add(gameObject);
			else
				parent.children.Add(this);
			if (worldPositionStays)
				position = world;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }
	}

	/// <summary>
	/// Camera.main here takes the first enabled camera found. Unity's returns a camera tagged
	/// MainCamera, and this stub has no tags.
	/// </summary>
	public class Camera : Behaviour
	{
		// The first enabled camera of the scene.
		public static Camera main => Engine.AllObjects().Where(o => o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}
}
