// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Not Unity: a plain replacement, written from the game's calls, so that
// its scripts build and run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => (a || b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// Only a GameObject can be copied here; any other original throws
			// InvalidCastException, while Unity also clones from a component and returns the
			// copy's component.
			var copy = ((GameObject)original).CloneTree(null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (var c in map.Values.OfType<Component>())
				c.Remap(map);
			if (copy.activeSelf)
				Engine.Wake(copy);
			return copy;
		}

		/// <summary>
		/// Only GameObjects may be passed here, and a component throws InvalidCastException, while
		/// Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.pendingDestroy.Add((GameObject)obj);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow((GameObject)obj);
		public static void DontDestroyOnLoad(Object obj) => ((obj as GameObject) ?? ((Component)obj).gameObject).keep = true;

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;

		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was)
				Engine.Sleep(this);
			else if (activeInHierarchy)
				Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour m)
				Engine.Wake(m);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

		internal IEnumerable<GameObject> Tree(bool activeOnly)
		{
			yield return this;
			foreach (var t in transform.children.ToList())
				if (!activeOnly || t.gameObject.activeSelf)
					foreach (var g in t.gameObject.Tree(activeOnly))
						yield return g;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (var c in components.Where(c => !(c is Transform)))
				map[c] = c.CloneTo(g);
			foreach (var t in transform.children)
				t.gameObject.CloneTree(g.transform, map);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.Tree(true).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		public T[] GetComponentsInChildren<T>() => gameObject.Tree(true).SelectMany(g => g.components.OfType<T>()).ToArray();

		public T GetComponentInParent<T>()
		{
			for (var t = transform; !(t is null); t = t.parent)
				if (t.GetComponent<T>() is T c)
					return c;
			return default;
		}

		internal Component CloneTo(GameObject g)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			if (c is Behaviour b)
				b.ClearState();
			g.components.Add(c);
			return c;
		}

		// Points the copy's fields that referred to objects inside the original at their copies.
		internal void Remap(Dictionary<object, object> map)
		{
			for (var t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(this);
					if (v is Object o && map.TryGetValue(o, out var m))
						f.SetValue(this, m);
					else if (v is Object[] a && a.Any(e => !(e is null) && map.ContainsKey(e)))
					{
						var copy = (Object[])a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (!(copy[i] is null) && map.TryGetValue(copy[i], out m))
								copy[i] = (Object)m;
						f.SetValue(this, copy);
					}
				}
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started, live;

		public bool enabled
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				if (this is MonoBehaviour m && awoken && gameObject.activeInHierarchy)
				{
					if (value)
						Engine.Wake(m);
					else
						Engine.Disable(m);
				}
			}
		}

		internal void ClearState() => awoken = started = live = false;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing here, where Unity returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));

		public void StopCoroutine(IEnumerator routine) => Engine.Stop(r => r.owner == this && r.body == routine);

		public void StopAllCoroutines() => Engine.Stop(r => r.owner == this);

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	}

	public class Transform : Component
	{
		Transform up;
		Quaternion local = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Quaternion localRotation { get => local; set => local = value.normalized; }

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => up is null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}

		public Quaternion rotation
		{
			get => up is null ? local : up.rotation * local;
			set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public void Translate(Vector3 translation) => position += rotation * translation;
	}
}
