// Stand-in for the Unity player loop, not part of Unity's API: loads scenes through the scene builder
// that the start hands in, steps frames and delivers calls to the scripts by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds a scene's objects for a level index and returns the scene's name.</summary>
		public static Func<int, string> sceneBuilder;
		/// <summary>Where PlayerPrefs are kept between runs; null keeps them in memory for the run alone.</summary>
		public static string prefsFile;
		internal static int pending = -1;
		internal static int frame, loadFrame;
		static bool building, justLoaded;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine { public MonoBehaviour owner; public IEnumerator steps; public float at; public int frame; }

		public static IEnumerable<GameObject> Objects { get { return GameObject.all; } }
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.store; } }

		/// <summary>One frame: Start where due, FixedUpdate, rigidbody motion, Update, coroutines, then a pending load.</summary>
		public static void Frame()
		{
			frame++;
			justLoaded = false;
			GameObject[] live = GameObject.all.ToArray();
			foreach (MonoBehaviour b in Running(live)) if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Running(live)) Call(b, "FixedUpdate");
			foreach (Rigidbody r in live.Select(g => g.GetComponent<Rigidbody>()).Where(r => r)) r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			foreach (MonoBehaviour b in Running(live)) Call(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.at) Step(r);
			}
			if (pending >= 0) Load(pending);
		}

		/// <summary>Runs frames until no load is pending and the last scene loaded has started.</summary>
		public static void Settle()
		{
			while (pending >= 0 || justLoaded) Frame();
		}

		/// <summary>Holds a key down for that many frames.</summary>
		public static void Press(KeyCode key, int frames = 1)
		{
			Input.held.Add(key);
			Input.downFrame = frame + 1;
			for (int i = 0; i < frames; i++) Frame();
			Input.held.Remove(key);
		}

		/// <summary>Ends every object, kept ones too, and what is pending: a new start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray()) Object.Destroy(go);
			routines.Clear();
			pending = -1;
		}

		public static void Load(int level)
		{
			pending = -1;
			foreach (GameObject go in GameObject.all.ToArray()) if (!go.kept) Object.Destroy(go);
			int kept = GameObject.all.Count;
			Application.loadedLevel = level;
			loadFrame = frame;
			building = true;
			try { Application.loadedLevelName = sceneBuilder(level); } finally { building = false; }
			foreach (GameObject go in GameObject.all.Skip(kept).ToArray()) if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Awaken(b);
			justLoaded = true;
		}

		static IEnumerable<MonoBehaviour> Running(GameObject[] live)
		{
			return from go in live from b in go.GetComponents<MonoBehaviour>() where b.enabled && b && go.activeInHierarchy select b;
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (building || !b) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b && b.enabled) Call(b, "OnEnable");
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Step(new Routine { owner = owner, steps = steps });
		}

		static void Step(Routine r)
		{
			routines.Remove(r);
			if (!Guard(r.owner, "coroutine", () => r.steps.MoveNext())) return;
			r.at = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			r.frame = frame;
			routines.Add(r);
		}

		/// <summary>Calls a method of the target by name, private ones too, with the argument if it takes one.</summary>
		internal static bool Call(object target, string name, object argument = null)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name && x.GetParameters().Length < 2);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { argument };
			Guard(target, name, () => { m.Invoke(target, args); return true; });
			return true;
		}

		/// <summary>As in Unity, an exception in a script is logged and the game goes on.</summary>
		static bool Guard(object target, string where, Func<bool> action)
		{
			try { return action(); }
			catch (Exception e) {
				if (e is TargetInvocationException) e = e.InnerException;
				Debug.Log(e.GetType().Name + " in " + target.GetType().Name + "." + where + ": " + e.Message);
				return false;
			}
		}
	}
}
