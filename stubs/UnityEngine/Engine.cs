// Plain stand-in for the Unity engine (no rendering, no physics): the frame step that Unity's
// player runs, with its simulated clock, coroutines and keys, for the host to call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double resumeAt;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static double time;

		// Set by Application.Quit: whoever runs the game stops.
		public static bool hasQuit { get; internal set; }

		// Empties the scene and sets the clock back to 0.
		public static void Reset()
		{
			roots.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			keysDown.Clear();
			keysUp.Clear();
			started.Clear();
			time = 0;
			hasQuit = false;
		}

		// The key goes down, or up, in the next frame.
		public static void KeyDown(KeyCode key) => keysDown.Add(key);
		public static void KeyUp(KeyCode key) => keysUp.Add(key);

		// Every GameObject of the scene, active or not, each before its children.
		public static List<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
				AddWithChildren(root, all);
			return all;
		}

		static void AddWithChildren(GameObject obj, List<GameObject> all)
		{
			all.Add(obj);
			for (int i = 0; i < obj.transform.childCount; i++)
				AddWithChildren(obj.transform.GetChild(i).gameObject, all);
		}

		// One frame: Start once before the first Update, Update, the coroutines whose wait is over,
		// then the objects given to DestroyObject are removed.
		public static void Step(float deltaTime)
		{
			time += deltaTime;
			MonoBehaviour[] behaviours = AllObjects().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours)
				if (Runs(behaviour) && started.Add(behaviour))
					Call(behaviour, "Start");
			foreach (MonoBehaviour behaviour in behaviours)
				if (Runs(behaviour) && started.Contains(behaviour))
					Call(behaviour, "Update");
			foreach (Routine routine in coroutines.ToArray())
				if (coroutines.Contains(routine) && time >= routine.resumeAt)
					Advance(routine);
			foreach (GameObject obj in destroyQueue.ToArray())
				Remove(obj);
			destroyQueue.Clear();
			keysDown.Clear();
			keysUp.Clear();
		}

		static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		static void Call(MonoBehaviour behaviour, string method)
		{
			MethodInfo message = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			message?.Invoke(behaviour, null);
		}

		// Runs the coroutine up to its first yield, as Unity does.
		internal static void StartCoroutine(MonoBehaviour owner, string name, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, name = name, body = body };
			coroutines.Add(routine);
			Advance(routine);
		}

		static void Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
				coroutines.Remove(routine);
			else
				routine.resumeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) => coroutines.RemoveAll(r => r.owner == owner && r.name == name);

		internal static void StopInactiveCoroutines() => coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

		internal static void Remove(GameObject obj)
		{
			obj.transform.SetParent(null);
			roots.Remove(obj);
			obj.destroyed = true;
			StopInactiveCoroutines();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the method of that name, under that name for StopCoroutine.
		public void StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			Engine.StartCoroutine(this, methodName, (IEnumerator)method.Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, null, routine);

		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
	}

	// Waits on the stand-in's simulated clock, which Engine.Step advances.
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum KeyCode { C, E, N, Escape }

	public static class Input
	{
		// True in the one frame in which the key goes down, or up.
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
	}

	public static class Application
	{
		public static void Quit() => Engine.hasQuit = true;
	}
}
