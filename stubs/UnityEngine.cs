// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game's scripts call, and the engine's loop (Engine) that the host in example/ drives. Nothing is
// drawn and no physics runs; the host hands in the triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Destroy acts at once and only on a GameObject, removing it together with its children.
		/// Unity delays destruction to the end of the frame, and it also removes a component passed
		/// to it, which this stub ignores.
		/// </summary>
		public static void Destroy (Object obj)
		{
			(obj as GameObject)?.Destroy ();
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			if (obj is GameObject gameObject)
				gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		internal bool kept;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		/// <summary>
		/// Activation runs only Awake, for scripts not yet awoken, and deactivation stops their
		/// coroutines. OnEnable and OnDisable, which Unity calls at these points, are never called
		/// in this stub.
		/// </summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Engine.Wake (this);
			if (was && !activeInHierarchy)
				Engine.Halt (this);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// A script added here is not awoken, so it gets no Awake, Start or Update until its object
		/// goes from inactive to active or a scene load wakes it. Unity runs Awake as soon as a
		/// script is added to an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value = null)
		{
			if (Call (methodName, Engine.anyAccess, value == null ? new object[0] : new[] { value }) == 0)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		internal int Call (string method, BindingFlags access, object[] args) =>
			components.OfType<MonoBehaviour> ().ToList ().Count (b => Engine.Call (b, method, access, args));

		internal bool Under (GameObject root)
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject == root)
					return true;
			return false;
		}

		internal void Destroy ()
		{
			Engine.Halt (this);
			Engine.objects.RemoveAll (g => g.Under (this));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public override string ToString () => GetType ().Name;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public override string ToString () => base.ToString () + (enabled ? "" : " (disabled)");
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);

		public void Invoke (string methodName, float time) => StartCoroutine (InvokeLater (methodName, time));

		IEnumerator InvokeLater (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Engine.Call (this, methodName, Engine.anyAccess, new object[0]);
		}

		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = Vector3.forward;
		public Transform parent;
		public Transform root => parent == null ? this : parent.root;

		public void LookAt (Transform target)
		{
			Vector3 to = target.position - position;
			if (to.magnitude > 0)
				forward = to.normalized;
		}

		public void Translate (Vector3 translation)
		{
			Vector3 right = Vector3.Cross (Vector3.up, forward).normalized;
			position = position + right * translation.x + Vector3.Cross (forward, right) * translation.y + forward * translation.z;
		}

		public override string ToString () => position.magnitude == 0 ? "" : "at " + position;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1, 1);
	}

	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
		public override string ToString () => "AudioSource " + (isPlaying ? "playing" : "stopped");
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) => bools[name] = value;
		public override string ToString () => "Animator" + string.Concat (bools.Select (p => $" {p.Key}={p.Value}"));
	}

	public class Animation : Behaviour
	{
		/// <summary>Length of the clip in scaled seconds, as the scene gives it.</summary>
		public float length = 1;
		double end = -1;
		public bool isPlaying => Engine.clock < end;
		public bool Play () => Play (null);
		/// <summary>
		/// The clip name is ignored and Play always returns true, marking the component as playing
		/// for length scaled seconds. Unity plays the named clip and returns false when it cannot.
		/// </summary>
		public bool Play (string animation)
		{
			end = Engine.clock + length;
			return true;
		}
		public override string ToString () => "Animation " + (isPlaying ? "playing" : "stopped");
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public override string ToString () => "Rigidbody" + (isKinematic ? " kinematic" : "");
	}

	public class Collider : Component
	{
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Application
	{
		public static string loadedLevelName => Engine.scene;
		/// <summary>
		/// This stub only records the name. The scene is loaded when the host next calls
		/// LoadPending, after a frame, a broadcast or a trigger.
		/// </summary>
		public static void LoadLevel (string name) => Engine.pending = name;
		public static void OpenURL (string url) => Console.WriteLine ("[OpenURL] " + url);
	}

	public static class PlayerPrefs
	{
		/// <summary>Kept in memory for the process.</summary>
		public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) => saved.TryGetValue (key, out int value) ? value : defaultValue;
		public static void SetInt (string key, int value) => saved[key] = value;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains (key);
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>Reaches, by reflection, the class whose full name is the Java object's.</summary>
	public class AndroidJavaObject
	{
		protected Type type;
		readonly object instance;

		protected AndroidJavaObject () { }
		internal AndroidJavaObject (object instance) { this.instance = instance; type = instance.GetType (); }

		public void Call (string methodName, params object[] args) => type.GetMethod (methodName).Invoke (instance, args);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
			type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (className)).First (t => t != null);
		}

		public T CallStatic<T> (string methodName, params object[] args)
		{
			object result = type.GetMethod (methodName).Invoke (null, args);
			return (T)(typeof (T) == typeof (AndroidJavaObject) ? new AndroidJavaObject (result) : result);
		}
	}

	/// <summary>
	/// The engine's loop, for the host to drive: scene loads, frames (Start, Update, coroutines and
	/// Invokes), the pending load and messages to every script.
	/// </summary>
	public static class Engine
	{
		internal const BindingFlags anyAccess = BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		/// <summary>The host's part: builds a scene's objects and fills the scripts' fields.</summary>
		public static Action<string> build;
		public static string scene, pending;
		internal static double clock;
		static int frame;
		static bool building;
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		public static void Load (string name)
		{
			pending = null;
			foreach (GameObject gameObject in objects.Where (g => !g.transform.root.gameObject.kept).ToList ())
				gameObject.Destroy ();
			scene = name;
			building = true;
			build (name);
			building = false;
			Wake (null);
			// Start runs for every woken script during the load itself, before any frame. Unity
			// calls Start just before a script's first Update.
			foreach (MonoBehaviour script in Scripts ())
				Begin (script);
		}

		public static void LoadPending ()
		{
			if (pending != null)
				Load (pending);
		}

		public static void Frame (double seconds)
		{
			frame++;
			Time.deltaTime = (float)(seconds * Time.timeScale);
			clock += seconds * Time.timeScale;
			foreach (MonoBehaviour script in Scripts ())
			{
				Begin (script);
				Call (script, "Update", anyAccess, new object[0]);
			}
			// A routine resumes in a later frame than it yielded; the margin absorbs the rounding of
			// WaitForSeconds' float seconds.
			foreach (Routine routine in routines.ToList ())
				if (routines.Contains (routine) && routine.frame < frame && clock + 1e-5 >= routine.until)
					Step (routine);
			keys.Clear ();
			LoadPending ();
		}

		/// <summary>Calls the method on each script of each active object; returns how many had it.</summary>
		public static int Broadcast (string method, bool publicOnly, params object[] args)
		{
			BindingFlags access = publicOnly ? BindingFlags.Public : anyAccess;
			int received = objects.ToList ().Where (g => g.activeInHierarchy).Sum (g => g.Call (method, access, args));
			LoadPending ();
			return received;
		}

		// Enabled, awoken scripts of active objects, checked as the loop reaches them.
		static IEnumerable<MonoBehaviour> Scripts () => objects.ToList ().Where (g => g.activeInHierarchy && objects.Contains (g))
			.SelectMany (g => g.components.OfType<MonoBehaviour> ().ToList ()).Where (b => b.enabled && b.awoken);

		static void Begin (MonoBehaviour script)
		{
			if (!script.started)
			{
				script.started = true;
				Call (script, "Start", anyAccess, new object[0]);
			}
		}

		internal static void Wake (GameObject root)
		{
			if (building)
				return;
			foreach (GameObject gameObject in objects.Where (g => (root == null || g.Under (root)) && g.activeInHierarchy).ToList ())
				foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToList ())
				{
					script.awoken = true;
					Call (script, "Awake", anyAccess, new object[0]);
				}
		}

		internal static void Halt (GameObject root) => routines.RemoveAll (r => r.owner.gameObject.Under (root));

		internal static void Run (MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext ())
					routines.Remove (routine);
				routine.until = clock + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
				routine.frame = frame;
			}
			catch (Exception e)
			{
				routines.Remove (routine);
				Debug.LogError (e);
			}
		}

		internal static bool Call (MonoBehaviour script, string method, BindingFlags access, object[] args)
		{
			MethodInfo found = script.GetType ().GetMethods (BindingFlags.Instance | access)
				.FirstOrDefault (m => m.Name == method && m.GetParameters ().Length == args.Length);
			if (found == null)
				return false;
			try
			{
				found.Invoke (script, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError (e.InnerException);
			}
			return true;
		}
	}
}
