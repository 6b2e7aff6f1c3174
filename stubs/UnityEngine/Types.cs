// Stand-in for Unity's UnityEngine: values, static services and built-in components, with only the members that src/ and example/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static float Distance(Vector2 a, Vector2 b) { return ((Vector3)a - b).magnitude; }

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) { return Vector3.MoveTowards(current, target, maxDistanceDelta); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 gap = target - current;
			return gap.magnitude <= maxDistanceDelta ? target : current + gap.normalized * maxDistanceDelta;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString() { return "(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.sceneIndex; } }
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void LoadLevel(string name) { Engine.levelToLoad = Engine.SceneIndex(name); }
		/// <summary>
		/// Prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
	}

	public static class Resources
	{
		/// <summary>
		/// The type argument is ignored, and only a prefab registered through Engine.AddPrefab is
		/// found, with null otherwise; Unity loads assets from Resources folders instead.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) { return Engine.Prefab(path); }
	}

	public class TextMesh : Component { public string text; }
	public class SpriteRenderer : Behaviour { }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
	public class Rigidbody2D : Component { public bool isKinematic; }

	public class AudioSource : Behaviour
	{
		public bool playOnAwake = true;

		/// <summary>
		/// Prints the object's name instead of playing a clip as Unity does.
		/// </summary>
		public void Play() { Console.WriteLine("sound: " + gameObject.name); }
	}
}
