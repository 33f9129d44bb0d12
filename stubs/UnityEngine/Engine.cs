// A plain stand-in for the Unity engine, written from the calls in src/: time, saved prefs, input,
// camera, audio, animation, renderers, 2D colliders and the attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>Kept in memory; a value keeps the type it was stored with.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteAll () { values.Clear (); }
		public static void DeleteKey (string key) { values.Remove (key); }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0f) { return values.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		internal static void LogError (object message) { Console.Error.WriteLine (message); }
	}

	/// <summary>Records what the scripts ask of the application; the host reads it.</summary>
	public static class Application
	{
		internal static readonly List<string> openedUrls = new List<string> ();
		internal static bool quitRequested;

		public static bool runInBackground { get; set; }
		public static void Quit () { quitRequested = true; }
		public static void OpenURL (string url) { openedUrls.Add (url); }
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Set by the host for one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<int> mouseButtonsDown = new HashSet<int> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static readonly List<Touch> touches = new List<Touch> ();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetMouseButtonDown (int button) { return mouseButtonsDown.Contains (button); }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }

		internal static void Clear () { mouseButtonsDown.Clear (); keysDown.Clear (); touches.Clear (); }
	}

	/// <summary>Screen points are world points: the stand-in has no screen.</summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); } }

		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }

		/// <summary>Plays the clip from a new "One shot audio" object at the point (kept: nothing times the clip here).</summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			GameObject shot = new GameObject ("One shot audio");
			shot.transform.position = position;
			AudioSource source = shot.AddComponent<AudioSource> ();
			source.clip = clip;
			source.Play ();
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName (string name) { return state == name; }
	}

	/// <summary>Records triggers and bools; the host sets the current state.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] internal List<string> triggers = new List<string> ();
		[NonSerialized] internal Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		internal string state = "";

		public void SetTrigger (string name) { triggers.Add (name); }
		public void SetBool (string name, bool value) { bools[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { state = state }; }
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	/// <summary>Records the forces it is given; nothing moves it.</summary>
	public class Rigidbody2D : Component
	{
		[NonSerialized] internal List<Vector2> forces = new List<Vector2> ();

		public void AddForce (Vector2 force) { forces.Add (force); }
	}

	public class PropertyAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute (string header) { }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute (float min, float max) { }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent (Type type) { }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
