// Stand-in for the Unity engine: the host's side of it. The example (or a test) builds a scene,
// calls StartScene, then runs frames; each frame sends the messages in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fixedStep = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static bool loading;
		static float fixedTime;
		/// <summary>How many messages and coroutines threw; the engine logs each and carries on.</summary>
		public static int errors;

		/// <summary>Empties the world; objects made from now on wait for StartScene to wake.</summary>
		public static void NewScene()
		{
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			Physics2D.Clear();
			Input.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			fixedTime = 0;
			errors = 0;
			loading = true;
		}

		/// <summary>Takes the object and its hierarchy out of the scene, to serve as a template.</summary>
		public static GameObject MakePrefab(GameObject template)
		{
			objects.Remove(template);
			foreach (Transform child in template.transform) MakePrefab(child.gameObject);
			return template;
		}

		/// <summary>Every behaviour already in the scene gets Awake; Start comes before its first Update.</summary>
		public static void StartScene()
		{
			loading = false;
			Wake(objects.ToArray());
		}

		/// <summary>Wakes a new object, unless it is a template or the scene is still being built.</summary>
		internal static void Awaken(GameObject root)
		{
			if (!loading && objects.Contains(root)) Wake(new[] { root }.Concat(Descendants(root.transform)));
		}

		static void Wake(IEnumerable<GameObject> from)
		{
			foreach (MonoBehaviour b in Behaviours(from, false))
				if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
		}

		static IEnumerable<GameObject> Descendants(Transform t)
		{
			foreach (Transform child in t)
			{
				yield return child.gameObject;
				foreach (GameObject o in Descendants(child)) yield return o;
			}
		}

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> from, bool enabledOnly)
		{
			return from.Where(o => o.activeInHierarchy && !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => !enabledOnly || b.enabled).ToList();
		}

		/// <summary>Sends a message to the enabled behaviours on an active object.</summary>
		internal static void SendTo(GameObject target, string message, object argument)
		{
			foreach (MonoBehaviour b in Behaviours(new[] { target }, true)) Send(b, message, argument);
		}

		static void Send(MonoBehaviour b, string message, params object[] arguments)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (message != "Awake" && !b.started)
			{
				b.started = true;
				Send(b, "Start");
			}
			var key = Tuple.Create(b.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				for (Type type = b.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				messages[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(b, method.GetParameters().Length == 0 ? null : arguments); }
			catch (TargetInvocationException e) { Fail(b.GetType().Name + "." + message, e.InnerException); }
		}

		static void Fail(string where, Exception e)
		{
			errors++;
			Console.Error.WriteLine("error in " + where + ": " + e);
		}

		internal static bool Step(MonoBehaviour owner, IEnumerator routine)
		{
			try { return routine.MoveNext(); }
			catch (Exception e) { Fail(owner.GetType().Name + " coroutine", e); return false; }
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours(objects.ToArray(), true)) Send(b, message);
		}

		/// <summary>One frame: fixed steps with physics, Update, coroutines, LateUpdate, then the destroys.</summary>
		public static void Frame(float seconds)
		{
			float delta = seconds * Time.timeScale;
			Time.time += delta;
			Wake(objects.ToArray());
			while (fixedTime + fixedStep <= Time.time + 1e-5f)
			{
				fixedTime += fixedStep;
				Time.deltaTime = fixedStep;
				Broadcast("FixedUpdate");
				Physics2D.Step(fixedStep);
			}
			Time.deltaTime = delta;
			Broadcast("Update");
			int count = coroutines.Count;
			for (int i = 0; i < count; i++)
			{
				var routine = coroutines[i];
				if (routine.Key.destroyed || !routine.Key.gameObject.activeInHierarchy || !Step(routine.Key, routine.Value))
					coroutines[i] = new KeyValuePair<MonoBehaviour, IEnumerator>(null, null);
			}
			coroutines.RemoveAll(r => r.Key == null);
			Broadcast("LateUpdate");
			foreach (Object o in pendingDestroy.ToArray()) Remove(o);
			pendingDestroy.Clear();
			Input.EndFrame();
		}

		/// <summary>Runs frames of 1/60 s for the given time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(1 / 60f);
		}

		static void Remove(Object o)
		{
			if (o is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else if (o is GameObject gameObject && !gameObject.destroyed)
			{
				List<GameObject> hierarchy = new[] { gameObject }.Concat(Descendants(gameObject.transform)).ToList();
				foreach (MonoBehaviour b in Behaviours(hierarchy, false)) if (b.started) Send(b, "OnDestroy");
				foreach (GameObject d in hierarchy)
				{
					d.destroyed = true;
					d.components.ForEach(c => c.destroyed = true);
					objects.Remove(d);
				}
				gameObject.transform.Attach(null);
			}
		}

		/// <summary>Every component of a type on the active scene objects.</summary>
		internal static List<T> All<T>() where T : Component
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}
	}
}
