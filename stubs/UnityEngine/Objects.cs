// A plain stand-in for the Unity engine, which can't be had here: the objects, components and
// assets that the game's scripts, the example and the tests use, and only what they call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool isDestroyed() { return destroyed; }

		// False once destroyed, as in the engine.
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.isDestroyed();
		}

		// Copies a GameObject, or the GameObject of a component (then the copy's matching component
		// comes back): each component is copied for the new object alone.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return part != null ? copy.components[source.components.IndexOf(part)] : copy;
		}

		// The object goes at the end of the frame.
		public static void Destroy(Object o)
		{
			Engine.doomed.Add((GameObject)o);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { active = value; }

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		// A RectTransform takes the place of the Transform.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			if (c is Transform)
				components[0] = c;
			else
				components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		internal override bool isDestroyed() { return gameObject.destroyed; }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public Quaternion rotation { get { return parent == null ? localRotation : parent.rotation * localRotation; } }
		public Vector3 position { get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
	}

	public class RectTransform : Transform { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class Material : Object { }

	public class Sprite : Object { }
}
