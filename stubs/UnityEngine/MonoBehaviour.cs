// Stands in for the Unity engine: MonoBehaviour with its messages (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy) and coroutines, Time, and the frame loop that the player runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled, updating;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!gameObject.activeInHierarchy)
			{
				Loop.Error("Coroutine couldn't be started because the the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Loop.routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Loop.routines)
				if (c.owner == this && c.root == routine) c.done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators, the innermost one running.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int resumeFrame;
		float resumeTime;
		internal object waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator root)
		{
			this.owner = owner;
			this.root = root;
			stack.Push(root);
		}

		internal bool Ready
		{
			get
			{
				// WaitForSeconds counts simulated time here, in frames of 0.02 seconds:
				// WaitForSeconds(0.1) started at time 1.0 waits until Time.time reaches 1.1, about
				// five frames, however long they really take.
				if (Loop.frame < resumeFrame || Time.time < resumeTime) return false;
				if (waitFor is Coroutine c) return c.done;
				if (waitFor is WWW w) return w.isDone;
				return true;
			}
		}

		/// <summary>Runs the innermost enumerator to its next yield; a yielded IEnumerator runs nested to its end.</summary>
		internal void Step()
		{
			waitFor = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Loop.Exception(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				resumeFrame = Loop.frame + 1;
				resumeTime = 0F;
				if (y is WaitForSeconds w) { resumeFrame = Loop.frame; resumeTime = Time.time + w.seconds; }
				else if (y is Coroutine || y is WWW) { resumeFrame = Loop.frame; waitFor = y; }
				return;
			}
		}
	}

	public static class Time
	{
		/// <summary>The fixed step a frame advances.</summary>
		internal const float step = 0.02F;
		internal static float time;

		/// <summary>
		/// Every frame reports the same 0.02 seconds here, and smoothDeltaTime the same, where
		/// Unity measures the real time between frames.
		/// </summary>
		public static float deltaTime => step;

		public static float smoothDeltaTime => step;
	}

	/// <summary>The frame loop: the objects, the pending Start calls, the coroutines and the deferred destroys.</summary>
	internal static class Loop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> updaters = new List<MonoBehaviour>();
		internal static List<string> errors = new List<string>();
		internal static int frame;
		internal static bool quit;
		/// <summary>While the player builds the scene, no message is sent.</summary>
		internal static bool loading;

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static void Reset()
		{
			objects = new List<GameObject>();
			routines = new List<Coroutine>();
			pendingDestroy = new List<Object>();
			pendingStart = new List<MonoBehaviour>();
			updaters = new List<MonoBehaviour>();
			errors = new List<string>();
			frame = 0;
			Time.time = 0F;
			quit = false;
			loading = false;
		}

		internal static void Error(string message)
		{
			errors.Add(message);
			Console.Error.WriteLine(message);
		}

		internal static void Exception(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			Error(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static MethodInfo Message(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return messages[(type, name)] = m;
		}

		internal static void Send(MonoBehaviour b, string name)
		{
			MethodInfo m = Message(b.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, null);
				if (r is IEnumerator e && name == "Start") b.StartCoroutine(e);
			}
			catch (Exception e) { Exception(e); }
		}

		internal static bool NeedsRect(Type type)
		{
			return type.Namespace == "UnityEngine.UI" || type == typeof(CanvasGroup);
		}

		/// <summary>Sends Awake, OnEnable and OnDisable where the activation of the tree under go has changed.</summary>
		internal static void Refresh(GameObject go)
		{
			if (loading || go.destroyed) return;
			bool active = go.activeInHierarchy && go.InScene;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour b) Refresh(b, active);
			foreach (Transform t in go.transform.children.ToList())
				if (t.parentT == go.transform) Refresh(t.gameObject);
		}

		/// <summary>Sends the messages one behaviour is owed; active: its object is active in the running scene.</summary>
		internal static void Refresh(MonoBehaviour b, bool active)
		{
			if (loading || b.destroyed) return;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			bool on = active && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
			if (on && !b.onEnabled)
			{
				b.onEnabled = true;
				if (!b.started) pendingStart.Add(b);
				if (!b.updating && Message(b.GetType(), "Update") != null)
				{
					b.updating = true;
					updaters.Add(b);
				}
				Send(b, "OnEnable");
			}
			else if (!on && b.onEnabled)
			{
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
			if (!b.gameObject.activeInHierarchy) StopRoutines(b);
		}

		static void StopRoutines(MonoBehaviour b)
		{
			foreach (Coroutine c in routines)
				if (c.owner == b) c.done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.children.ToList()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToList()) DestroyNow(c);
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform t)
			{
				if (t.gameObject.transform == t && !t.gameObject.destroyed) t.destroyed = true;
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.onEnabled)
					{
						b.onEnabled = false;
						Send(b, "OnDisable");
					}
					if (b.awoken) Send(b, "OnDestroy");
					StopRoutines(b);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		/// <summary>One frame: Start, Update, the coroutines whose wait is over, then the destroys asked for.</summary>
		internal static void Frame()
		{
			frame++;
			// Time.time moves by the fixed step once per frame, not by the clock as in Unity, so
			// after 50 frames it reads about 1 second.
			Time.time += Time.step;
			List<MonoBehaviour> start = pendingStart;
			pendingStart = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in start)
				if (!b.started && !b.destroyed && b.onEnabled)
				{
					b.started = true;
					Send(b, "Start");
				}
			updaters.RemoveAll(b => b.destroyed);
			foreach (MonoBehaviour b in updaters.ToList())
				if (b.started && !b.destroyed && b.onEnabled) Send(b, "Update");
			foreach (Coroutine c in routines.ToList())
				if (!c.done && c.Ready) c.Step();
			routines.RemoveAll(c => c.done);
			List<Object> destroy = pendingDestroy;
			pendingDestroy = new List<Object>();
			foreach (Object o in destroy) DestroyNow(o);
		}
	}
}
