// Stand-in for the Unity engine's player loop (not the engine itself). The host, start/ or a test,
// registers scenes and resources, holds keys, sets axes and runs frames of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances exactly 0.02 s of real time, while Unity's frame time varies with
		/// the device and load.
		/// </summary>
		public const double FrameTime = 0.02;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static double time, realtime;
		internal static bool inFixed;
		static int frame, building;
		static List<Behaviour> toWake = new List<Behaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<Func<bool>> tweens = new List<Func<bool>>();
		static readonly List<(GameObject target, double at)> doomed = new List<(GameObject, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string nextScene;
		static double nextSceneAt;

		/// <summary>Exceptions thrown by scripts, logged and kept; the frame goes on as the engine's does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static string SceneName { get; private set; }
		public static bool QuitRequested;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until, realUntil;
			public bool done;
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterResource(string path, Object asset) => resources[path] = asset;

		/// <summary>Takes an object and its children out of the scene: an asset that only Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in go.Subtree())
			{
				g.inScene = false;
				objects.Remove(g);
				components.RemoveAll(c => c.gameObject == g);
			}
			return go;
		}

		public static IEnumerable<GameObject> Hierarchy() =>
			objects.Where(o => o.transform.parent == null).ToList().SelectMany(o => o.Subtree());

		public static void Press(KeyCode key)
		{
			keys.Add(key);
			Frame();
		}

		public static void SetAxis(string name, float value) => axes[name] = value;

		public static void Run(double seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		/// <summary>Unloads the scene, builds the named one and wakes what it holds.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject g in objects.ToList())
				Kill(g);
			components = new List<Component>();
			routines.Clear();
			invokes.Clear();
			tweens.Clear();
			doomed.Clear();
			Physics.touching.Clear();
			nextScene = null;
			SceneName = name;
			Build(scenes[name]);
		}

		internal static void Schedule(string scene, double delay)
		{
			nextScene = scene;
			nextSceneAt = realtime + delay;
		}

		static void Build(Action make)
		{
			building++;
			make();
			building--;
			if (building > 0)
				return;
			List<Behaviour> list = toWake;
			toWake = new List<Behaviour>();
			foreach (Behaviour b in list)
				Wake(b);
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			if (c is Behaviour b)
			{
				if (building > 0)
					toWake.Add(b);
				else
					Wake(b);
			}
		}

		internal static void Wake(Behaviour b)
		{
			if (building > 0 || b.awake || b.destroyed || !b.gameObject.inScene || !b.gameObject.activeInHierarchy)
				return;
			b.awake = true;
			Send(b, "Awake");
			if (b.enabled)
				Send(b, "OnEnable");
			b.pendingStart = true;
		}

		static bool Running(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Send(Component c, string message, params object[] args)
		{
			if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m))
			{
				for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[(c.GetType(), message)] = m;
			}
			try
			{
				m?.Invoke(c, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		/// <summary>The message to every started behaviour that is enabled on an active object.</summary>
		static void Broadcast(string message)
		{
			foreach (Behaviour b in components.OfType<Behaviour>().ToList())
				if (b.started && Running(b))
					Send(b, message);
		}

		internal static void SendToObject(GameObject go, string message, object arg)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
				if (b.awake && Running(b))
					Send(b, message, arg);
		}

		/// <summary>One frame: pending Starts, physics while time runs, Update, coroutines, Invoke, tweens, Destroy, scene change.</summary>
		public static void Frame()
		{
			frame++;
			realtime += FrameTime;
			time += FrameTime * Time.timeScale;
			foreach (Behaviour b in components.OfType<Behaviour>().ToList())
				if (b.pendingStart && Running(b))
				{
					b.pendingStart = false;
					b.started = true;
					Send(b, "Start");
				}
			if (Time.timeScale > 0)
			{
				inFixed = true;
				// FixedUpdate runs exactly once per frame here, while Unity runs it as many times
				// as the elapsed time calls for, which can be none or several in one frame.
				Broadcast("FixedUpdate");
				Physics.Step();
				inFixed = false;
			}
			Broadcast("Update");
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					r.done = true;
				else if (!r.done && frame >= r.frame && time + 1e-9 >= r.until && realtime + 1e-9 >= r.realUntil)
					Advance(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (var call in invokes.ToList())
				if (time + 1e-9 >= call.at && invokes.Remove(call) && call.owner)
					Send(call.owner, call.method);
			tweens.RemoveAll(tween => !tween());
			foreach (var d in doomed.ToList())
				if (time + 1e-9 >= d.at && doomed.Remove(d) && d.target)
				{
					d.target.transform.SetParent(null);
					Kill(d.target);
				}
			if (nextScene != null && realtime + 1e-9 >= nextSceneAt)
				LoadScene(nextScene);
			keys.Clear();
		}

		static void Kill(GameObject go)
		{
			foreach (GameObject g in go.Subtree().ToList())
			{
				// Objects are only marked destroyed and removed; no OnDisable or OnDestroy is
				// sent, unlike Unity, which sends both when it destroys an active behaviour.
				g.destroyed = true;
				objects.Remove(g);
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					components.Remove(c);
				}
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					r.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e);
				r.done = true;
				return;
			}
			r.frame = frame + 1;
			// Only WaitForSeconds and WaitForSecondsRealtime delay a coroutine. Any other yielded
			// value resumes it on the next frame, unlike Unity, which waits for a yielded nested
			// coroutine to finish.
			r.until = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
			r.realUntil = r.body.Current is WaitForSecondsRealtime rw ? realtime + rw.seconds : 0;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines)
				if (r.owner == owner)
					r.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));
		internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && i.method == method);
		public static void AddTween(Func<bool> step) => tweens.Add(step);
		internal static void Destroy(GameObject target, float delay) => doomed.Add((target, time + delay));

		/// <summary>Copies an object, its children and components into the scene, then wakes the copy.</summary>
		internal static GameObject Copy(GameObject original)
		{
			GameObject copy = null;
			Build(() =>
			{
				copy = Clone(original, null);
				copy.name = original.name + "(Clone)";
			});
			return copy;
		}

		static GameObject Clone(GameObject src, Transform parent)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = src.tag };
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			if (!src.activeSelf)
				go.SetActive(false);
			foreach (Component c in src.components.Skip(1))
			{
				Component k = c.Clone();
				k.owner = go;
				if (k is Behaviour b)
					b.awake = b.pendingStart = b.started = false;
				go.components.Add(k);
				Added(k);
			}
			foreach (Transform child in src.transform.children.ToList())
				Clone(child.gameObject, go.transform);
			return go;
		}
	}
}
