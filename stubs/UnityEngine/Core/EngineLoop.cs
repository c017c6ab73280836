// The engine stand-in's own player loop (not Unity's API): frames, taps and gestures, the back key, scene roots; the host and the tests drive it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static int hold, pointer;
		internal static string nextScene;
		internal static Vector2[] fingers = new Vector2[0];
		internal static TouchPhase phase;
		internal static bool back;

		// Called with each scene's root once LoadScene has made it, so that the host can add what the scene file would hold.
		public static Action<GameObject> SceneLoaded;

		// The walkable floor of the scene's navigation mesh, as the host gives it for the scene.
		public static Bounds Walkable;

		// Called with each prefab that Resources loads, so that the host can add what the prefab file would hold.
		public static Action<string, GameObject> PrefabLoaded;

		// Script types that only the game makes at run time: a serialized field of one stays empty, as no scene holds it.
		public static readonly HashSet<Type> RunTimeOnly = new HashSet<Type>();

		internal sealed class Call
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
		}

		public static GameObject PointerTarget { get; private set; }

		public static bool QuitRequested { get; internal set; }

		static readonly System.Diagnostics.Stopwatch sinceFrame = System.Diagnostics.Stopwatch.StartNew();
		static readonly WebRequests webRequests = new WebRequests();

		public static void Frame(float deltaTime = FrameTime)
		{
			// While a web request is out or other threads have work (the server's answer on its way to the
			// main thread), a frame lasts at least its length in real time, as in Unity, so that the answer
			// arrives within the game time that waits for it; otherwise it runs at once.
			int early = (int)(deltaTime * 1000 - sinceFrame.ElapsedMilliseconds);
			if (early > 0 && webRequests.Waiting)
			{
				System.Threading.Thread.Sleep(early);
			}
			sinceFrame.Restart();
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			Time.frames++;
			List<Component> live = new List<Component>();
			foreach (GameObject g in objects.ToArray())
			{
				if (g.activeInHierarchy)
				{
					live.AddRange(g.comps.FindAll(c => c.live));
				}
			}
			foreach (Component c in live)
			{
				if (c.live && !c.started)
				{
					c.started = true;
					Messages.Call(c, "Start");
				}
			}
			Each(live, "Update");
			foreach (Call i in invokes.ToArray())
			{
				if (i.at <= Time.now + 1e-5 && invokes.Remove(i) && i.owner)
				{
					Messages.Call(i.owner, i.method);
				}
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.owner || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
				}
				else if (!co.done && co.Ready)
				{
					co.Step();
				}
			}
			coroutines.RemoveAll(co => co.done);
			Each(live, "LateUpdate");
			while (doomed.Count > 0)
			{
				Object[] now = doomed.ToArray();
				doomed.Clear();
				Array.ForEach(now, Kill);
			}
			if (nextScene != null)
			{
				string scene = nextScene;
				nextScene = null;
				foreach (GameObject g in objects.ToArray())
				{
					if (g.transform.parent == null && !g.keep)
					{
						Kill(g);
					}
				}
				Type type = null;
				foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type t = a.IsDynamic ? null : Array.Find(a.GetExportedTypes(), x => x.Name == scene && x.IsSubclassOf(typeof(MonoBehaviour)));
					if (t != null && (type == null || t.Namespace == null))
					{
						type = t;
					}
				}
				GameObject root = Root(scene, "MainCamera", type == null ? new[] { typeof(Camera) } : new[] { typeof(Camera), type });
				SceneLoaded?.Invoke(root);
			}
		}

		// Counts the HTTP requests out (.NET's own request events); with the thread pool's queued and running work,
		// tells whether an answer is on its way. The pool's threads that are busy all along (a test runner's) do not count.
		sealed class WebRequests : System.Diagnostics.Tracing.EventListener
		{
			int open, idle = int.MaxValue;

			internal WebRequests()
			{
				for (int i = 0; i < 20; i++)
				{
					_ = Waiting;
					System.Threading.Thread.Sleep(1);
				}
			}

			internal bool Waiting
			{
				get
				{
					System.Threading.ThreadPool.GetMaxThreads(out int max, out int _);
					System.Threading.ThreadPool.GetAvailableThreads(out int available, out int _);
					int busy = max - available - (System.Threading.Thread.CurrentThread.IsThreadPoolThread ? 1 : 0);
					idle = Math.Min(idle, busy);
					return System.Threading.Volatile.Read(ref open) > 0 || System.Threading.ThreadPool.PendingWorkItemCount > 0 || busy > idle;
				}
			}

			protected override void OnEventSourceCreated(System.Diagnostics.Tracing.EventSource source)
			{
				if (source.Name == "System.Net.Http")
				{
					EnableEvents(source, System.Diagnostics.Tracing.EventLevel.Informational);
				}
			}

			protected override void OnEventWritten(System.Diagnostics.Tracing.EventWrittenEventArgs e)
			{
				if (e.EventName == "RequestStart")
				{
					System.Threading.Interlocked.Increment(ref open);
				}
				else if (e.EventName == "RequestStop")
				{
					System.Threading.Interlocked.Decrement(ref open);
				}
			}
		}

		static void Each(List<Component> list, string message)
		{
			foreach (Component c in list)
			{
				if (c.live && c.started)
				{
					Messages.Call(c, message);
				}
			}
		}

		public static void Run(float seconds)
		{
			for (double end = Time.now + seconds - 1e-6; Time.now < end;)
			{
				Frame();
			}
		}

		public static void Tap(GameObject target)
		{
			PointerTarget = target;
			fingers = new[] { new Vector2(Screen.width / 2, Screen.height / 2) };
			phase = TouchPhase.Began;
			pointer = 1;
			Send("OnPress", true);
			Frame();
			pointer = 2;
			Send("OnPress", false);
			Send("OnClick", null);
			Frame();
			pointer = 0;
			fingers = new Vector2[0];
			Frame();
		}

		// Puts the fingers down at from on target (or nowhere), moves them to to over the seconds, one step a frame, and lifts them.
		public static void Touch(GameObject target, Vector2[] from, Vector2[] to, float seconds)
		{
			Touch(target, new[] { from, to }, seconds);
		}

		// The same through each of the points (the fingers' positions) in turn, an equal part of the seconds each.
		public static void Touch(GameObject target, Vector2[][] points, float seconds)
		{
			PointerTarget = target;
			fingers = points[0];
			phase = TouchPhase.Began;
			pointer = 1;
			Send("OnPress", true);
			Frame();
			int steps = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int step = 1; step <= steps; step++)
			{
				Vector2[] now = new Vector2[points[0].Length];
				bool moved = false;
				float at = step / (float)steps * (points.Length - 1);
				int part = Math.Min((int)at, points.Length - 2);
				for (int i = 0; i < now.Length; i++)
				{
					now[i] = Vector2.Lerp(points[part][i], points[part + 1][i], at - part);
					moved |= (now[i] - fingers[i]).sqrMagnitude > 1e-6f;
				}
				phase = moved ? TouchPhase.Moved : TouchPhase.Stationary;
				fingers = now;
				Frame();
			}
			pointer = 2;
			Send("OnPress", false);
			Frame();
			pointer = 0;
			fingers = new Vector2[0];
			Frame();
		}

		// The back key, down for one frame.
		public static void Back()
		{
			back = true;
			Frame();
			back = false;
		}

		// GameObject.Find's path, also through inactive objects.
		public static GameObject Find(string path) => GameObject.Find(path, true);

		static void Send(string message, object value)
		{
			if (PointerTarget)
			{
				PointerTarget.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static T Hit<T>() where T : Component
		{
			T c = pointer > 0 && PointerTarget && PointerTarget.activeInHierarchy ? (T)PointerTarget.Own(typeof(T)) : null;
			return c is Collider x && !x.enabled || c is Behaviour b && !b.enabled ? null : c;
		}

		public static GameObject CreateRoot(string name, params Type[] components) => Root(name, "Untagged", components);

		static GameObject Root(string name, string tag, Type[] components)
		{
			hold++;
			GameObject g = new GameObject(name) { tag = tag };
			foreach (Type t in components)
			{
				Filling.Fill(g.AddComponent(t));
			}
			hold--;
			g.Refresh();
			return g;
		}

		internal static void StopCoroutines(Component owner) => coroutines.ForEach(c => c.done |= c.owner == owner);

		internal static void Kill(Object o)
		{
			if (!o)
			{
				return;
			}
			if (o is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (o is GameObject g)
			{
				FarewellTree(g);
				Mark(g);
				g.transform.parent?.children.Remove(g.transform);
				objects.RemoveAll(x => x.destroyed);
			}
			else if (o is Component c)
			{
				Farewell(c);
				c.go.comps.Remove(c);
				c.destroyed = true;
			}
			else
			{
				o.destroyed = true;
			}
		}

		static void Farewell(Component c)
		{
			if (c.live)
			{
				c.live = false;
				Messages.Call(c, "OnDisable");
			}
			if (c.awoken)
			{
				c.awoken = false;
				Messages.Call(c, "OnDestroy");
			}
			StopCoroutines(c);
			invokes.RemoveAll(i => i.owner == c);
		}

		static void FarewellTree(GameObject g)
		{
			Array.ForEach(g.comps.ToArray(), Farewell);
			Array.ForEach(g.transform.children.ToArray(), t => FarewellTree(t.gameObject));
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			g.comps.ForEach(c => c.destroyed = true);
			g.transform.children.ForEach(t => Mark(t.gameObject));
		}

		public static void Reset()
		{
			// A new run starts once the last run's web requests are answered, so that none reaches it.
			for (System.Diagnostics.Stopwatch wait = System.Diagnostics.Stopwatch.StartNew(); webRequests.Waiting && wait.ElapsedMilliseconds < 2000;)
			{
				System.Threading.Thread.Sleep(1);
			}
			hold = 0;
			foreach (GameObject g in objects.ToArray())
			{
				if (g.transform.parent == null)
				{
					Kill(g);
				}
			}
			objects.Clear();
			doomed.Clear();
			coroutines.Clear();
			invokes.Clear();
			Time.now = 0;
			Time.deltaTime = 0;
			Time.frames = 0;
			PointerTarget = null;
			pointer = 0;
			fingers = new Vector2[0];
			back = false;
			nextScene = null;
			QuitRequested = false;
			PlayerPrefs.prefs = null;
			Resources.loaded.Clear();
		}
	}
}
