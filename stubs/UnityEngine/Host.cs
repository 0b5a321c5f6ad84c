// Stand-in for the Unity engine: the host's part. The build's scene list, the loaded objects, and the
// frame loop that calls the scripts, steps physics, coroutines and fades, destroys objects and
// switches scenes. Plain: written from how src/ and the start use it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		// The build's scene list; the position in it is the build index.
		public static (string name, Action build)[] scenes;
		public static IEnumerable<GameObject> Objects => objects;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		internal static readonly List<Graphic> fading = new List<Graphic>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		const double Epsilon = 1e-6;
		internal static double time;
		internal static Scene scene;
		internal static AsyncOperation loading;
		static int frame;
		static bool building;

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double wake;
			public int frame;
			public bool stopped;
		}

		// Clears every object, game time and the time scale, then loads that scene. Statics of the
		// game's scripts and PlayerPrefs keep their values, as across scene loads.
		public static void Start(int buildIndex = 0)
		{
			foreach (var o in objects.ToArray())
				Kill(o);
			destroys.Clear();
			fading.Clear();
			Physics.contacts.Clear();
			time = 0;
			Time.timeScale = 1;
			loading = null;
			Input.key = null;
			Load(buildIndex);
		}

		// Objects made in build wake once it returns, in creation order, as after a scene load.
		public static void Build(Action build)
		{
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (var o in objects.ToArray())
				Refresh(o, false);
		}

		// The key counts as pressed during the next frame.
		public static void Press(KeyCode key) => Input.key = key;

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
				Frame();
		}

		// One frame of 1/60 s of game time scaled by Time.timeScale.
		public static void Frame()
		{
			frame++;
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			foreach (var b in Live())
				if (!b.started) { b.started = true; Send(b, "Start"); }
			if (Time.deltaTime > 0)
			{
				foreach (var b in Live())
					if (b.started) Send(b, "FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			foreach (var b in Live())
				if (b.started) Send(b, "Update");
			foreach (var r in routines.ToArray())
				if (!r.stopped && r.frame < frame && time >= r.wake - Epsilon) Step(r);
			foreach (var g in fading.ToArray())
				g.Fade();
			Input.key = null;
			foreach (var d in destroys.ToArray())
				if (d.at <= time + Epsilon) { destroys.Remove(d); Kill(d.obj); }
			if (loading != null)
			{
				var op = loading;
				op.progress = Math.Min(1, op.progress + 0.25f);
				if (op.progress >= 1) { op.isDone = true; loading = null; Load(op.index); }
			}
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray().Where(b => b.live && b.enabled);

		// Calls a message method, private or public, found by name.
		internal static void Send(MonoBehaviour b, string message, object arg = null)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
				messages[key] = method = b.GetType().GetMethod(message, flags);
			if (method != null)
				Call(method, b, arg == null ? null : new[] { arg });
		}

		internal static void Send(GameObject o, string message, object arg)
		{
			foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
				if (b.live) Send(b, message, arg);
		}

		internal static object Call(MethodInfo method, object target, object[] args) =>
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

		// Runs a coroutine up to its next yield; null resumes next frame, WaitForSeconds after that much game time.
		internal static void Step(Routine r)
		{
			r.frame = frame;
			if (!routines.Contains(r))
				routines.Add(r);
			if (!r.body.MoveNext() || r.stopped)
			{
				routines.Remove(r);
				return;
			}
			r.wake = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		internal static void Stop(Predicate<Routine> which)
		{
			foreach (var r in routines)
				if (which(r)) r.stopped = true;
			routines.RemoveAll(which);
		}

		// Wakes (Awake, then OnEnable) the scripts that became active, and stops the coroutines of those that did not stay so.
		internal static void Refresh(GameObject o, bool deep)
		{
			if (building || o.destroyed)
				return;
			foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
			{
				if (o.activeInHierarchy && !b.live)
				{
					b.live = true;
					if (!b.awake) { b.awake = true; Send(b, "Awake"); }
					Send(b, "OnEnable");
				}
				else if (!o.activeInHierarchy && b.live)
				{
					b.live = false;
					Stop(r => ReferenceEquals(r.owner, b));
				}
			}
			if (deep)
				foreach (var c in o.transform.children.ToArray())
					Refresh(c.gameObject, true);
		}

		static void Kill(Object obj)
		{
			if (obj is null || obj.destroyed)
				return;
			obj.destroyed = true;
			if (obj is GameObject o)
			{
				foreach (var c in o.transform.children.ToArray())
					Kill(c.gameObject);
				foreach (var c in o.components.ToArray())
					Kill(c);
				o.transform.SetParent(null);
				objects.Remove(o);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour b)
				{
					b.live = false;
					Stop(r => ReferenceEquals(r.owner, b));
				}
			}
		}

		// Copies an object with its components and children; the copy is not yet awake.
		internal static GameObject Copy(GameObject o, Transform parent)
		{
			var copy = new GameObject(o.name) { tag = o.tag, active = o.active };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = o.transform.localPosition;
			copy.transform.localRotation = o.transform.localRotation;
			foreach (var c in o.components.Where(c => !(c is Transform)))
			{
				var k = (Component)c.Clone();
				k.gameObject = copy;
				if (k is MonoBehaviour b)
					b.awake = b.live = b.started = false;
				copy.components.Add(k);
			}
			foreach (var child in o.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		internal static int Index(string sceneName) => Array.FindIndex(scenes, s => s.name == sceneName);

		// Destroys every object not kept by DontDestroyOnLoad, then builds the scene.
		static void Load(int buildIndex)
		{
			foreach (var o in objects.ToArray())
				if (o.transform.parent is null && !o.kept) Kill(o);
			scene = new Scene { name = scenes[buildIndex].name, buildIndex = buildIndex };
			Build(scenes[buildIndex].build);
		}
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		internal int index;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	// Loads switch at the end of a frame; an asynchronous load's progress rises by a quarter a frame first.
	public static class SceneManager
	{
		public static Scene GetActiveScene() => Host.scene;

		public static void LoadScene(string sceneName) =>
			Host.loading = new AsyncOperation { index = Host.Index(sceneName), progress = 1 };

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(Host.Index(sceneName), mode);

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) =>
			Host.loading = new AsyncOperation { index = sceneBuildIndex };
	}
}
