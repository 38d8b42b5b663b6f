// Stand-in for the Unity engine (UnityEngine): the scene of game objects, their components and
// transforms, and the life of scripts (OnEnable, Start, Update, OnDisable, OnDestroy, coroutines,
// SendMessage), for this project's scripts to run as they would in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>False when the object is null or has been destroyed.</summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>A copy of a GameObject with its children and components, put into the scene.</summary>
		public static Object Instantiate(Object original)
		{
			Transform source = ((GameObject)original).transform;
			return Instantiate(original, source.localPosition, source.localRotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Copy(copies);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// References to objects inside the copied tree point at their copies.
			foreach (Component c in copies.Values.OfType<Component>())
				c.Remap(copies);
			foreach (MonoBehaviour b in copy.Behaviours())
				if (b.gameObject.activeInHierarchy)
					b.Call("OnEnable");
			return copy;
		}

		/// <summary>Destroys the object after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			GameObject.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		bool active = true;

		public string tag = "Untagged";

		/// <summary>A new object, in the current scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			scene.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>(host) The objects of the current scene, parents before their children.</summary>
		public static GameObject[] sceneObjects { get { return scene.ToArray(); } }

		public void SetActive(bool value)
		{
			Change(() => active = value);
		}

		/// <summary>
		/// (host) Takes this built object and its children out of the scene as a prefab asset: they get
		/// no Start or Update, Find, tags and raycasts do not see them, and Instantiate copies them in.
		/// </summary>
		public GameObject MakePrefab()
		{
			Change(() =>
			{
				foreach (GameObject g in Tree())
				{
					g.inScene = false;
					scene.Remove(g);
				}
			});
			return this;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy)
				b.Call("OnEnable");
			return c;
		}

		/// <summary>Calls the method, public or not, on each script of this object.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= b.Call(methodName);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		internal IEnumerable<GameObject> Tree()
		{
			List<GameObject> all = new List<GameObject> { this };
			for (int i = 0; i < all.Count; i++)
				all.AddRange(all[i].transform.children.Select(t => t.gameObject));
			return all;
		}

		internal List<MonoBehaviour> Behaviours()
		{
			return Tree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>Makes a change to this tree, then tells each script that was enabled or disabled by it.</summary>
		void Change(Action change)
		{
			List<MonoBehaviour> before = Behaviours().Where(b => b.gameObject.activeInHierarchy).ToList();
			change();
			foreach (MonoBehaviour b in Behaviours())
			{
				bool now = b.gameObject.activeInHierarchy;
				if (before.Contains(b) && !now)
					b.Disable();
				else if (!before.Contains(b) && now)
					b.Call("OnEnable");
			}
		}

		internal void DestroyNow()
		{
			if (destroyed)
				return;
			List<MonoBehaviour> behaviours = Behaviours();
			Change(() =>
			{
				foreach (GameObject g in Tree())
				{
					g.destroyed = true;
					g.inScene = false;
					g.components.ForEach(c => c.destroyed = true);
					scene.Remove(g);
				}
			});
			if (transform.parent != null)
				transform.parent.children.Remove(transform);
			foreach (MonoBehaviour b in behaviours)
				b.Call("OnDestroy");
		}

		internal void RemoveComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy && !b.destroyed)
				b.Disable();
			c.destroyed = true;
			components.Remove(c);
			if (b != null)
				b.Call("OnDestroy");
		}

		internal GameObject Copy(Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1))
			{
				Component clone = c.Clone();
				copy.Attach(clone);
				copies[c] = clone;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copies).transform.SetParent(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		/// <summary>A copy with the same field values, for Instantiate.</summary>
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }

		internal void Remap(Dictionary<Object, Object> copies)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object value = f.GetValue(this) as Object;
					Object copy;
					if (value != null && copies.TryGetValue(value, out copy))
						f.SetValue(this, copy);
				}
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }

		public Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>(host) Puts this under the parent, keeping its local position, rotation and scale.</summary>
		public void SetParent(Transform newParent)
		{
			if (parent != null)
				parent.children.Remove(this);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		List<Routine> coroutines = new List<Routine>();

		class Routine
		{
			public IEnumerator steps;
			public int frame;
			public float time;
		}

		/// <summary>Runs the coroutine to its first yield now; it goes on in later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { steps = routine };
			coroutines.Add(r);
			Step(r);
		}

		internal void RunCoroutines()
		{
			foreach (Routine r in coroutines.ToList())
				if (coroutines.Contains(r) && Time.frameCount >= r.frame && Time.time >= r.time)
					Step(r);
		}

		void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = Time.frameCount + 1;
			r.time = wait == null ? 0 : Time.time + wait.seconds;
		}

		internal void Disable()
		{
			Call("OnDisable");
			coroutines.Clear();
		}

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.started = false;
			copy.coroutines = new List<Routine>();
			return copy;
		}

		/// <summary>Calls this script's method of that name, if it has one; an exception in it is logged.</summary>
		internal bool Call(string methodName)
		{
			MethodInfo method = null;
			for (Type t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method == null)
				return false;
			try
			{
				method.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
