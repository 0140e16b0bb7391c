// Stand-in for the Unity engine's object model (not the engine itself): objects that equal null once
// destroyed, game objects with components, parented transforms, and MonoBehaviour's services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get => objectName;
			set => objectName = value;
		}

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		/// <summary>
		/// Only game objects can be destroyed here: passing a component throws
		/// InvalidCastException, while Unity's Destroy also removes a single component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy((GameObject)obj, t);

		/// <summary>
		/// As with Destroy, only game objects can be copied here; Unity also instantiates a
		/// component by copying its whole game object.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Copy((GameObject)(Object)original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Copy((GameObject)(Object)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		public static T FindObjectOfType<T>() where T : Object =>
			Engine.components.OfType<T>().FirstOrDefault(c => (c as Component).gameObject.activeInHierarchy);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>A RectTransform among the types makes it a UI object.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			// Of the listed types only RectTransform has any effect; the rest are not added as
			// components, unlike Unity, which adds each one.
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.owner = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.owner = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

		public T[] GetComponentsInChildren<T>() =>
			Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal IEnumerable<GameObject> Subtree() =>
			new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));

		/// <summary>Wakes or re-enables what becomes active, and disables what stops being active.</summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			var behaviours = Subtree().SelectMany(g => g.components.OfType<Behaviour>())
				.Select(b => (b, was: b.gameObject.activeInHierarchy)).ToList();
			activeSelf = value;
			foreach (var (b, was) in behaviours)
			{
				bool now = b.gameObject.activeInHierarchy;
				if (now && !was && !b.awake)
					Engine.Wake(b);
				else if (now != was && b.awake && b.enabled)
					Engine.Send(b, now ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag => owner.tag;

		public override string name
		{
			get => owner.name;
			set => owner.name = value;
		}

		public T GetComponent<T>() => owner.GetComponent<T>();
		public T GetComponentInParent<T>() where T : class => owner.GetComponentInParent<T>();
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent => parentTransform;
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		/// <summary>Turns about the transform's own axes.</summary>
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		/// <summary>Follows a path of child names such as "a/b/c", inactive children included.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				t = t?.children.FirstOrDefault(c => c.name == part);
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awake, pendingStart, started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// This returns void, where Unity returns a Coroutine handle, so callers here cannot stop
		/// one routine on its own, only all of them through StopAllCoroutines.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
	}
}
