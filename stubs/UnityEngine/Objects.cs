// Stand-in for the Unity engine (UnityEngine): objects, components and the transform hierarchy,
// with the members the game's scripts call. Unity itself is the host and is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string mName;
		public virtual string name { get { return mName; } set { mName = value; } }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

		// The project has no prefabs, so only Unity's answer for a missing original is kept.
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			throw new NotSupportedException("the engine stand-in clones nothing");
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string can be stored here. Unity throws when a tag that is not defined in the
		/// project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			activeSelf = true;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
			foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
		}

		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is sent. Going inactive only calls
		/// Engine.StopCoroutines for this transform, and becoming active only plays Animation clips
		/// marked to play automatically.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was && !value) Engine.StopCoroutines(transform);
			if (!was && activeInHierarchy)
				foreach (Animation a in GetComponentsInChildren<Animation>())
					if (a.playAutomatically && a.clip != null) a.Play(a.clip.name);
		}

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			if (activeInHierarchy)
			{
				found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
				foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			if (!Engine.Send(this, methodName)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only. Unity's GameObject.Find also reads a name containing
			// '/' as a path through the hierarchy.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));
		}

		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// Parent scale is ignored here. Unity scales localPosition by the parents' scale.
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition; }
			set { localPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.World) rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			else localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		internal bool IsIn(Transform root) { return this == root || (mParent != null && mParent.IsIn(root)); }
	}

	public class RectTransform : Transform { }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
