// Stand-in for the Unity engine's player loop, which the host drives a fixed step at a time:
// Awake when a component is added, Start before its first Update, Update, coroutines,
// InvokeRepeating, scene unloading. Engine itself is not a Unity class; it is the host's handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> repeats = new List<Repeat>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		internal static double time;

		/// <summary>The scene that Application.LoadLevel asked for, for the host to load once the frame ends.</summary>
		public static string LoadRequest;
		public static bool QuitRequested;

		public static IReadOnlyList<GameObject> Objects => objects;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
			public bool endOfFrame;
		}

		class Repeat
		{
			public MonoBehaviour owner;
			public string method;
			public double next;
			public float rate;
		}

		/// <summary>One frame: Start, Update, due coroutines and repeated calls, then end-of-frame coroutines.</summary>
		public static void Step()
		{
			frame++;
			time += FrameTime;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && !b.destroyed))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.destroyed))
				Send(behaviour, "Update");
			routines.RemoveAll(r => r.owner.destroyed);
			foreach (Routine routine in routines.Where(r => !r.endOfFrame && r.frame < frame && time >= r.until - 1e-6).ToList())
				if (!routine.owner.destroyed)
					Advance(routine);
			foreach (Repeat repeat in repeats.ToList())
				while (repeats.Contains(repeat) && !repeat.owner.destroyed && time >= repeat.next - 1e-6)
				{
					repeat.next += repeat.rate;
					Send(repeat.owner, repeat.method);
				}
			foreach (Routine routine in routines.Where(r => r.endOfFrame).ToList())
				if (!routine.owner.destroyed)
					Advance(routine);
			Input.keys.Clear();
		}

		internal static void Send(MonoBehaviour behaviour, string method)
		{
			(Type, string) key = (behaviour.GetType(), method);
			if (!messages.TryGetValue(key, out MethodInfo info))
				messages[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			info?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Advance(routine);
		}

		static void Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.frame = frame;
			routine.until = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
			routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate)
		{
			repeats.Add(new Repeat { owner = owner, method = method, next = time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			repeats.RemoveAll(r => r.owner == owner && r.method == method);
		}

		internal static void Destroy(GameObject gameObject)
		{
			foreach (Transform child in gameObject.transform.children.ToList())
				Destroy(child.gameObject);
			gameObject.transform.SetParent(null);
			objects.Remove(gameObject);
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components)
				component.destroyed = true;
		}

		/// <summary>Destroys every object but those that DontDestroyOnLoad kept, with their children.</summary>
		public static void UnloadScene()
		{
			foreach (GameObject gameObject in objects.Where(o => !o.kept && o.transform.parent == null).ToList())
				Destroy(gameObject);
		}

		/// <summary>Destroys every object and starts the clock again, as a new run of the program does.</summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in objects.ToList())
				Destroy(gameObject);
			routines.Clear();
			repeats.Clear();
			Input.keys.Clear();
			time = frame = 0;
			LoadRequest = null;
			QuitRequested = false;
		}
	}
}
