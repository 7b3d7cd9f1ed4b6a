// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain objects with no parenting, enough for the game's scripts to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>Awoken scripts hear OnDestroy, as in Unity.</summary>
		public static void Destroy(Object o)
		{
			// Destroy takes effect at once here, where Unity waits until the end of the frame.
			o.destroyed = true;
			if (o is GameObject go) {
				GameObject.all.Remove(go);
				foreach (Component c in go.components) Ended(c);
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
				Ended(c);
			}
		}

		static void Ended(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b && b.awoken) Engine.Call(b, "OnDestroy");
		}

		public static void DestroyImmediate(Object o) { Destroy(o); }

		public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).kept = true; }
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy { get { return active && !destroyed; } }

		/// <summary>Activating runs Awake the first time and OnEnable each time, as Unity does.</summary>
		public void SetActive(bool value)
		{
			// Deactivating calls no OnDisable here, unlike Unity, which calls it on each enabled
			// script.
			bool waking = value && !active;
			active = value;
			if (waking) foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Awaken(b);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy) Engine.Awaken(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>Calls the method on every component that has it: a click, a press or a trigger.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in GetComponents<Component>()) received |= Engine.Call(c, methodName, value);
			if (!received) Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return all.Find(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so setting it calls neither OnEnable nor OnDisable, as Unity
		/// would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion rotation { get { return new Quaternion { eulerAngles = localEulerAngles }; } set { localEulerAngles = value.eulerAngles; } }

		public void Rotate(float x, float y, float z) { localEulerAngles = localEulerAngles + new Vector3(x, y, z); }
	}
}
