// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours. The scenes are
// built in code by the host (example/ and the tests), and EngineHost runs their frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal virtual bool gone => false;

		/// <summary>As in Unity, a destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || ((a is null || a.gone) && (b is null || b.gone));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object obj) { EngineHost.destroyQueue.Add(obj); }

		/// <summary>A component's call keeps its GameObject.</summary>
		public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		internal override bool gone => destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Awake at once, then OnEnable if the object is active.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				EngineHost.Send(behaviour, "Awake");
				if (activeInHierarchy) EngineHost.Send(behaviour, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() where T : Component => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

		/// <summary>Itself, then its children through the transform.</summary>
		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		public void SetActive(bool value)
		{
			GameObject[] tree = Tree().ToArray();
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			active = value;
			for (int i = 0; i < tree.Length; i++)
			{
				if (tree[i].activeInHierarchy == before[i]) continue;
				foreach (MonoBehaviour b in tree[i].components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
				{
					if (before[i]) b.coroutines.Clear();
					EngineHost.Send(b, before[i] ? "OnDisable" : "OnEnable");
				}
			}
		}

		/// <summary>Calls the method of that name, private too, on each of its behaviours.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= EngineHost.Send(b, methodName, value);
			if (!received) Debug.LogWarning("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool gone => gameObject.destroyed || !gameObject.components.Contains(this);
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Awake, OnEnable, Start (before its first Update), Update and OnDisable are found by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<EngineHost.Routine> coroutines = new List<EngineHost.Routine>();

		/// <summary>Runs at once up to the first yield, then on later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.Routine r = new EngineHost.Routine { body = routine };
			coroutines.Add(r);
			EngineHost.Advance(this, r);
		}
	}

	public class ScriptableObject : Object { }
	public class TextAsset : Object { public string text; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
}
