// Stand-in for the engine's player loop and level loading (Engine, Application, Time, Input):
// the start registers its levels, loads one and calls Engine.Step once a frame with the keys held.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		static List<(float due, Action action)> later = new List<(float, Action)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Later(float seconds, Action action) => later.Add((Time.time + seconds, action));

		/// <summary>One frame: Awake, Start, Update, due Invokes, coroutines and removals, then trigger contacts.</summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] live = (MonoBehaviour[])Object.FindObjectsOfType(typeof(MonoBehaviour));
			foreach (MonoBehaviour b in live.Where(b => !b.awake)) { b.awake = true; b.Call("Awake", null); }
			foreach (MonoBehaviour b in live.Where(b => !b.started && b)) { b.started = true; b.Call("Start", null); }
			foreach (MonoBehaviour b in live.Where(b => b && b.gameObject.activeInHierarchy)) b.Call("Update", null);
			List<(float due, Action action)> due = later.FindAll(l => l.due <= Time.time);
			later.RemoveAll(l => l.due <= Time.time);
			foreach ((float, Action action) l in due) l.action();
			Touch();
			Input.down.Clear();
		}

		/// <summary>A pair of trigger spheres that starts to overlap sends OnTriggerEnter(other) to each side.</summary>
		static void Touch()
		{
			Collider[] colliders = (Collider[])Object.FindObjectsOfType(typeof(Collider));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}

		/// <summary>Takes a hierarchy out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject root)
		{
			Each(root, go => scene.Remove(go));
			return root;
		}

		internal static void Remove(Object obj)
		{
			if (!obj) return;
			if (obj is Component c) c.gameObject.components.Remove(c);
			if (obj is GameObject root)
			{
				Console.WriteLine(root.name + " removed");
				Each(root, go => { go.components.ForEach(x => x.destroyed = true); go.destroyed = true; scene.Remove(go); });
			}
			obj.destroyed = true;
		}

		static void Each(GameObject go, Action<GameObject> action)
		{
			foreach (Transform child in go.transform.children) Each(child.gameObject, action);
			action(go);
		}

		internal static void Load(int index)
		{
			foreach (GameObject go in scene.Where(go => go.transform.parent == null && !go.keep).ToArray()) Remove(go);
			Application.loadedLevel = index;
			Console.WriteLine("Loading " + Application.loadedLevelName);
			Application.levels[index].load();
		}
	}

	public static class Application
	{
		/// <summary>The levels of the build, by index; each creates its objects.</summary>
		public static (string name, Action load)[] levels;
		public static int loadedLevel;
		public static string loadedLevelName => levels[loadedLevel].name;

		public static void LoadLevel(int index) => Engine.Load(index);
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		/// <summary>The keys held in this frame, and those pressed in it, by name ("a", "up").</summary>
		public static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

		public static bool GetKey(string name) => held.Contains(name);

		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().Replace("Arrow", "").ToLower());
	}
}
