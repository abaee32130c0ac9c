// Stand-in for the Unity engine (UnityEngine): built-in components, assets, settings and scene loading.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		static string last;
		static int repeats;

		// As Unity's collapsed console: a message that repeats the one before is counted.
		public static void Log(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			if (s == last) { repeats++; return; }
			Flush();
			System.Console.WriteLine(last = s);
		}

		internal static void Flush()
		{
			if (repeats > 0) System.Console.WriteLine("  (repeated " + repeats + " more times)");
			repeats = 0;
			last = null;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.sceneNames[loadedLevel]; } }
		public static void LoadLevel(int index) { Engine.pendingScene = index; }

		public static void LoadLevel(string name)
		{
			int index = System.Array.IndexOf(Engine.sceneNames, name);
			if (index < 0) Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else LoadLevel(index);
		}
	}

	public static class QualitySettings { public static int pixelLightCount; }

	public static class Resources
	{
		// The project ships no resources, so every path finds nothing.
		public static Object Load(string path) { return null; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Counts unscaled time, so it ends while timeScale is 0.
	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine { }

	public class Texture : Object { }
	public class Material : Object { }
	public class AudioClip : Object { }

	public class Collider : Component { public bool isTrigger; }
	public class BoxCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing in this stub moves a body by its velocity, unlike Unity's physics, which
		/// integrates it every fixed step.
		/// </summary>
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Renderer : Component { public bool enabled = true; }
	public class Light : Behaviour { public float intensity = 1f; }
	public class Camera : Behaviour { public float depth; }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetBool(string name, bool value) { values[name] = value; }
		public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) ? (float)v : 0f; }
		public bool GetBool(string name) { object v; return values.TryGetValue(name, out v) && (bool)v; }
		public override string ToString() { return string.Join(" ", values.Select(p => p.Key + "=" + p.Value)); }
	}

	// endEvent names the message sent to the clip's object when it ends, as an animation event does.
	public class AnimationClip : Object
	{
		public float length = 1f;
		public string endEvent;
	}

	public class AnimationState
	{
		public float speed = 1f, time;
		internal AnimationClip clip;
		internal bool playing;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		/// <summary>
		/// playAutomatically is stored but never used here; in Unity it plays the default clip on
		/// start.
		/// </summary>
		public bool playAutomatically = true;

		/// <summary>
		/// An unknown clip name throws KeyNotFoundException here, while Unity returns null.
		/// </summary>
		public AnimationState this[string name] { get { return states[name]; } }
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			states[newName] = new AnimationState { clip = clip };
			if (this.clip == null) this.clip = clip;
		}

		/// <summary>
		/// Unlike Unity's default Play, this neither stops the other playing clips nor rewinds.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState s;
			if (!states.TryGetValue(animation, out s)) return false;
			s.playing = true;
			return true;
		}

		// A playing clip advances by scaled time times its speed and stops at either end.
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states.Values.Where(s => s.playing).ToList())
			{
				s.time += deltaTime * s.speed;
				if (s.time > 0 && s.time < s.length) continue;
				s.playing = false;
				s.time = 0;
				if (s.clip.endEvent != null) gameObject.SendMessage(s.clip.endEvent);
			}
		}
	}
}
