// Stand-in of the Unity engine (not Unity itself): the host's side. It keeps the live objects,
// sends the messages Unity sends, runs coroutines and Invoke, paces frames in real time and loads
// the scenes of the build list, which the host registers as code that creates their objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<(string name, Action create)> buildList = new List<(string, Action)>();
		static List<MonoBehaviour> building;
		static int sceneToLoad = -1;
		static bool endOfFramePhase;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastFrame;

		/// <summary>Seconds between frames when frames are run in a row.</summary>
		public static float framePace = 0.01f;

		/// <summary>Exceptions thrown in messages, coroutines and Invoke, and logged errors.</summary>
		public static readonly List<string> errors = new List<string>();

		static int frameCount;

		/// <summary>Puts a scene in the build list, or replaces the one of that name.</summary>
		public static void AddScene(string name, Action create)
		{
			int index = buildList.FindIndex(s => s.name == name);
			if (index >= 0)
				buildList[index] = (name, create);
			else
				buildList.Add((name, create));
		}

		public static int SceneIndex(string name) { return buildList.FindIndex(s => s.name == name); }

		/// <summary>Loads a scene of the build list at once, as the player does with the first one.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.persistent)
					Destroy(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = buildList[index].name;
			Create(buildList[index].create);
			Scene scene = new Scene(buildList[index].name, index);
			foreach (Delegate d in SceneManager.sceneLoaded?.GetInvocationList() ?? new Delegate[0])
				Guard(() => ((Action<Scene, LoadSceneMode>)d)(scene, LoadSceneMode.Single));
		}

		/// <summary>The objects without a parent, inactive ones too.</summary>
		public static IEnumerable<Transform> Roots()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					yield return go.transform;
		}

		internal static void RequestLoad(string name)
		{
			int index = SceneIndex(name);
			if (index < 0)
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				sceneToLoad = index;
		}

		/// <summary>
		/// Runs code that creates objects the way a scene is laid out: their fields are set before
		/// any Awake, and the active ones get Awake and OnEnable when it has finished.
		/// </summary>
		public static void Create(Action create)
		{
			List<MonoBehaviour> outer = building;
			building = new List<MonoBehaviour>();
			try { create(); }
			finally
			{
				List<MonoBehaviour> created = building;
				building = outer;
				foreach (MonoBehaviour b in created)
					if (!b.destroyed && b.gameObject.activeInHierarchy)
						Wake(b);
			}
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour b))
				return;
			if (building != null)
				building.Add(b);
			else if (b.gameObject.activeInHierarchy)
				Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Call(b, "OnEnable", null);
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			for (int i = 0; i < go.transform.childCount; i++)
				foreach (GameObject child in Subtree(go.transform.GetChild(i).gameObject))
					yield return child;
		}

		internal static void ActivationChanged(GameObject root) { ActivationChanged(root, root.activeInHierarchy); }

		static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || (building != null && building.Contains(b)))
					continue;
				if (active)
					Wake(b);
				else
				{
					coroutines.RemoveAll(r => r.owner == b);
					if (b.awoken && b.enabled)
						Call(b, "OnDisable", null);
				}
			}
			for (int i = 0; i < go.transform.childCount; i++)
				if (go.transform.GetChild(i).gameObject.activeSelf)
					ActivationChanged(go.transform.GetChild(i).gameObject, active);
		}

		/// <summary>Destroys an object and its children, as a scene change or quit does.</summary>
		public static void Destroy(GameObject root)
		{
			foreach (GameObject go in new List<GameObject>(Subtree(root)))
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour b && b.awoken && !b.destroyed)
					{
						if (b.enabled && go.activeInHierarchy)
							Call(b, "OnDisable", null);
						Call(b, "OnDestroy", null);
					}
					c.destroyed = true;
					coroutines.RemoveAll(r => r.owner == c);
					invokes.RemoveAll(p => p.owner == c);
				}
				go.destroyed = true;
				objects.Remove(go);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				MethodInfo m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (m != null)
					return m;
			}
			return null;
		}

		/// <summary>Calls a message by name; exceptions are logged and the frame goes on.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null)
				return false;
			Guard(() =>
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine)
					b.StartCoroutine(routine);
			});
			return true;
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		internal static void Step(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			object wait = c.routine.Current;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
			c.endOfFrame = wait is WaitForEndOfFrame;
			if (c.endOfFrame && !endOfFramePhase)
				c.resumeFrame = frameCount;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.awoken && !b.destroyed && b.enabled && go.activeInHierarchy)
						yield return b;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.endOfFrame == endOfFrame && c.resumeFrame <= frameCount && Time.time >= c.resumeTime)
					Step(c);
		}

		/// <summary>Runs one frame: Start, Update, Invoke, coroutines, OnGUI, end of frame, scene load.</summary>
		public static void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			// As in Unity, a stalled frame counts for at most a third of a second.
			Time.deltaTime = frameCount == 0 ? 0f : (float)Math.Min(now - lastFrame, 1.0 / 3);
			Time.time += Time.deltaTime;
			lastFrame = now;
			frameCount++;
			foreach (MonoBehaviour b in Live())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in Live())
				Call(b, "Update", null);
			foreach (Pending p in invokes.ToArray())
				if (p.time <= Time.time && invokes.Remove(p))
					Call(p.owner, p.method, null);
			Resume(false);
			foreach (MonoBehaviour b in Live())
				Call(b, "OnGUI", null);
			endOfFramePhase = true;
			Resume(true);
			endOfFramePhase = false;
			if (sceneToLoad >= 0)
			{
				int index = sceneToLoad;
				sceneToLoad = -1;
				LoadScene(index);
			}
		}

		/// <summary>Runs frames paced in real time until the condition holds or the seconds run out.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.Elapsed.TotalSeconds > seconds)
					return false;
				System.Threading.Thread.Sleep((int)(framePace * 1000));
				Frame();
			}
			return true;
		}

		/// <summary>Runs frames for the given seconds.</summary>
		public static void Run(float seconds) { RunUntil(() => false, seconds); }

		/// <summary>The app is paused (true) or comes back (false).</summary>
		public static void Pause(bool status)
		{
			foreach (MonoBehaviour b in Live())
				Call(b, "OnApplicationPause", status);
		}

		/// <summary>The app quits: OnApplicationQuit to every live script, then all is destroyed.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in Live())
				Call(b, "OnApplicationQuit", null);
			Reset();
		}

		/// <summary>Ends everything, persistent objects too, so that the next start is a new one.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.destroyed)
					Destroy(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			errors.Clear();
			sceneToLoad = -1;
			frameCount = 0;
			SceneManager.sceneLoaded = null;
			Debug.logger.logEnabled = true;
			Application.openedURLs.Clear();
		}
	}
}
