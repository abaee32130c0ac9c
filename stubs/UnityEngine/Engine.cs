// Stand-in for the Unity engine's own running (not a Unity API): frames of 0.02 s that call the
// scripts as Unity does (Awake, Start, FixedUpdate, contacts, Update, coroutines, Invokes, timed
// Destroys, animations), scene loads through a build list, held keys and contacts said by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		public static string[] sceneNames = new string[0];
		public static Action<int> buildScene;
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int pendingScene = -1;
		internal static double time;
		static int frame;
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<GameObject[]> contacts = new List<GameObject[]>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string invoke;
			public Object victim;
			public double until;
			public int frame;
			public bool done, real;
		}

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.values; } }

		// A clean world: no objects, empty PlayerPrefs, timeScale 1.
		public static void Reset()
		{
			Clear();
			PlayerPrefs.DeleteAll();
			held.Clear();
			Time.timeScale = 1f;
			time = 0;
			pendingScene = -1;
			Debug.Flush();
		}

		static void Clear()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			timers.Clear();
			contacts.Clear();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / Step - 1e-4); n > 0; n--) Frame();
		}

		public static void Frame()
		{
			if (pendingScene >= 0)
			{
				Clear();
				Application.loadedLevel = pendingScene;
				pendingScene = -1;
				buildScene(Application.loadedLevel);
			}
			frame++;
			Time.unscaledDeltaTime = Step;
			Time.deltaTime = Step * Time.timeScale;
			time += Time.deltaTime;
			// Awake runs in the first frame after an object is made, not at once as in Unity;
			// objects made during Awake are awoken in the same loop.
			for (List<MonoBehaviour> fresh; (fresh = Live<MonoBehaviour>(b => !b.awoken)).Count > 0;)
				foreach (MonoBehaviour b in fresh)
				{
					b.awoken = true;
					Message(b, "Awake");
				}
			foreach (MonoBehaviour b in Live<MonoBehaviour>(b => b.awoken && !b.started && b.enabled))
			{
				b.started = true;
				Message(b, "Start");
			}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				foreach (GameObject[] c in contacts.ToList())
				{
					if (!c[0].activeInHierarchy || !c[1].activeInHierarchy) contacts.Remove(c);
					else Meet(c[0], c[1], "OnTriggerStay");
				}
			}
			Each("Update");
			foreach (Timer t in timers.ToList())
			{
				if (t.done || t.frame == frame || (t.real ? frame * (double)Step : time) + 1e-6 < t.until) continue;
				if (t.victim != null) Remove(t.victim);
				else if (t.owner && t.routine != null) Resume(t);
				else if (t.owner) Message(t.owner, t.invoke);
				t.done = t.done || t.routine == null || !t.owner;
			}
			timers.RemoveAll(t => t.done);
			foreach (Animation a in Live<Animation>(a => a.enabled)) a.Advance(Time.deltaTime);
		}

		static List<T> Live<T>(Func<T, bool> which)
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().Where(which).ToList();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>(b => b.started)) if (b.enabled) Message(b, message);
		}

		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			return methods[key] = m;
		}

		// An exception in a script is printed and the frame goes on.
		static void Message(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name, args.Length);
			if (m == null || !b || !b.gameObject.activeInHierarchy) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, b.GetType().Name + "." + name); }
		}

		static void Report(Exception e, string where)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
		}

		internal static bool Send(GameObject go, string name, params object[] args)
		{
			bool received = false;
			if (!go.activeInHierarchy) return false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (Method(b.GetType(), name, args.Length) == null) continue;
				received = true;
				if (b.enabled) Message(b, name, args);
			}
			return received;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var t = new Timer { owner = owner, routine = routine };
			timers.Add(t);
			Resume(t);
			return new Coroutine();
		}

		static void Resume(Timer t)
		{
			t.frame = frame;
			try
			{
				if (t.routine.MoveNext())
				{
					// Any other yield, a Coroutine included, waits just one frame, while Unity
					// waits for that coroutine to finish.
					var wait = t.routine.Current as WaitForSeconds;
					var real = t.routine.Current as WaitForSecondsRealtime;
					t.real = real != null;
					t.until = t.real ? frame * (double)Step + real.seconds : time + (wait == null ? 0 : wait.seconds);
				}
				else t.done = true;
			}
			catch (Exception e)
			{
				Report(e, t.owner.GetType().Name + " coroutine");
				t.done = true;
			}
		}

		internal static void StopCoroutines(Transform root)
		{
			foreach (Timer t in timers) if (t.routine != null && t.owner && t.owner.transform.IsIn(root)) t.done = true;
		}

		internal static void Schedule(MonoBehaviour owner, string name, float seconds)
		{
			timers.Add(new Timer { owner = owner, invoke = name, until = time + seconds, frame = frame });
		}

		internal static void Destroy(Object obj, float seconds)
		{
			if (obj) timers.Add(new Timer { victim = obj, until = time + seconds, frame = -1 });
		}

		static void Remove(Object obj)
		{
			var go = obj as GameObject;
			var c = obj as Component;
			if (c != null) c.gameObject.components.Remove(c);
			if (go != null)
			{
				foreach (Transform child in go.transform) Remove(child.gameObject);
				go.transform.parent = null;
				go.components.ForEach(x => x.destroyed = true);
				objects.Remove(go);
			}
			obj.destroyed = true;
		}

		// Contacts said by the host: a trigger on either side gives OnTriggerEnter now, OnTriggerStay
		// in every fixed step and OnTriggerExit on parting; otherwise both get OnCollisionEnter.
		public static void Touch(GameObject a, GameObject b, float speed = 0f)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if ((ca && ca.isTrigger) || (cb && cb.isTrigger))
			{
				if (contacts.Any(c => Pair(c, a, b))) return;
				contacts.Add(new[] { a, b });
				Meet(a, b, "OnTriggerEnter");
				return;
			}
			// A solid pair gets only OnCollisionEnter: no OnCollisionStay or OnCollisionExit is
			// ever sent, unlike Unity, and relativeVelocity is just the given speed along z.
			Send(a, "OnCollisionEnter", new Collision { gameObject = b, relativeVelocity = new Vector3(0, 0, speed) });
			Send(b, "OnCollisionEnter", new Collision { gameObject = a, relativeVelocity = new Vector3(0, 0, -speed) });
		}

		public static void Part(GameObject a, GameObject b)
		{
			if (contacts.RemoveAll(c => Pair(c, a, b)) > 0) Meet(a, b, "OnTriggerExit");
		}

		static bool Pair(GameObject[] contact, GameObject a, GameObject b)
		{
			return (contact[0] == a && contact[1] == b) || (contact[0] == b && contact[1] == a);
		}

		static void Meet(GameObject a, GameObject b, string message)
		{
			Send(a, message, b.GetComponent<Collider>());
			Send(b, message, a.GetComponent<Collider>());
		}
	}
}
