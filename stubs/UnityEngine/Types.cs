// Stand-in for the rest of the Unity engine API that the scripts call: values, time, saved
// preferences, levels, input, logging, and components that draw or play nothing on this machine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Max(0, Math.Min(1, t));
			return a + (b - a) * t;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public override string ToString() { return eulerAngles.ToString(); }
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static float value { get { return (float)generator.NextDouble(); } }
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	/// <summary>Frames last 1/64 s, so the times they add up to are exact.</summary>
	public static class Time
	{
		public static float deltaTime { get { return 1f / 64; } }
		public static float time { get { return Engine.frame * deltaTime; } }
		public static float timeSinceLevelLoad { get { return (Engine.frame - Engine.loadFrame) * deltaTime; } }
	}

	/// <summary>Kept in memory, and in the start's file (Engine.prefsFile) where it names one, as the device keeps them.</summary>
	public static class PlayerPrefs
	{
		static SortedDictionary<string, object> kept;

		internal static SortedDictionary<string, object> store { get { if (kept == null) Read(); return kept; } }

		public static int GetInt(string key) { return store.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return store.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return store.TryGetValue(key, out object v) && v is string s ? s : ""; }
		/// <summary>
		/// Each set rewrites the whole file at once, where Unity writes to disk only on Save or on
		/// quitting.
		/// </summary>
		public static void SetInt(string key, int value) { store[key] = value; Write(); }
		public static void SetFloat(string key, float value) { store[key] = value; Write(); }
		public static void SetString(string key, string value) { store[key] = value; Write(); }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteKey(string key) { store.Remove(key); Write(); }
		public static void DeleteAll() { store.Clear(); Write(); }

		/// <summary>Each key with its type, 'i', 'f' or 's', and its value.</summary>
		static void Read()
		{
			kept = new SortedDictionary<string, object>();
			if (Engine.prefsFile == null || !File.Exists(Engine.prefsFile)) return;
			using (BinaryReader reader = new BinaryReader(File.OpenRead(Engine.prefsFile)))
				for (int n = reader.ReadInt32(); n > 0; n--) {
					string key = reader.ReadString();
					char type = reader.ReadChar();
					kept[key] = type == 'i' ? reader.ReadInt32() : type == 'f' ? reader.ReadSingle() : (object)reader.ReadString();
				}
		}

		static void Write()
		{
			if (Engine.prefsFile == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.prefsFile)));
			using (BinaryWriter writer = new BinaryWriter(File.Create(Engine.prefsFile))) {
				writer.Write(kept.Count);
				foreach (KeyValuePair<string, object> pref in kept) {
					writer.Write(pref.Key);
					if (pref.Value is int i) { writer.Write('i'); writer.Write(i); }
					else if (pref.Value is float f) { writer.Write('f'); writer.Write(f); }
					else { writer.Write('s'); writer.Write((string)pref.Value); }
				}
			}
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>The level loads when the frame ends, so the last call in a frame wins.</summary>
		public static void LoadLevel(int index) { Engine.pending = index; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class QualitySettings
	{
		static int level;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// Only Escape is defined here, while Unity's KeyCode has every key.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static int downFrame;
		/// <summary>Only in the first frame that the key is held.</summary>
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && Engine.frame == downFrame; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class AudioClip : Object { }

	/// <summary>There is no sound device here: Play logs the clip's name.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		public void Play() { Debug.Log("Sound " + clip?.name); }
	}

	/// <summary>A renderer stand-in: it renders nothing.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// The Camera's own enabled flag is not checked here, while Unity takes only an enabled
		/// camera.
		/// </summary>
		public static Camera main { get { return GameObject.all.Find(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>(); } }

		public bool RenderToCubemap(Cubemap cubemap)
		{
			Debug.Log("Cubemap " + cubemap.name + " rendered from " + transform.position);
			return true;
		}
	}

	public class Texture : Object { }
	public class Cubemap : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class LensFlare : Behaviour
	{
		public float brightness;
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }

	/// <summary>
	/// There is no gravity, drag or collision here: the frame loop only moves the position by
	/// velocity, where Unity applies gravity by default.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}
}
