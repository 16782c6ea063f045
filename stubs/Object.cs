// Unity engine stand-in: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform), written from what the game's scripts call. Host.cs runs the frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject can be passed here: a Component fails the cast with
		/// InvalidCastException, whereas Unity's Destroy removes just that component.
		/// </summary>
		public static void Destroy(Object obj) { Host.Destroy((GameObject)obj); }
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate((GameObject)original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept, dying, active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only stores the flag; Unity also runs OnEnable or OnDisable on the object's scripts when
		/// it changes.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// Attaches the component and returns; Unity runs a MonoBehaviour's Awake before
		/// AddComponent returns, which this body does not do.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component { return transform.GetComponentInChildren<T>(); }

		// Calls the method by name on every script of this object, private ones included.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Host.Call(c, methodName, value);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.Active())
				if (g.name == name) return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// A tag that no object carries gives an empty array here; Unity throws when the tag is not
		/// defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.Active().FindAll(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		/// <summary>
		/// Walks inactive objects too, whereas Unity's GetComponentsInChildren skips them unless
		/// told to include them.
		/// </summary>
		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			foreach (Component c in t.gameObject.components)
				if (c is T) found.Add((T)c);
			foreach (Transform child in t.children) Collect(child, found);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}

	// Positions add up without rotation or scale: world = the parent's position + the local offset.
	public class Transform : Component
	{
		internal Vector3 local;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}
	}
}
