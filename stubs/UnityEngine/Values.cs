// Stand-in for the Unity engine: the value types and static helpers that the game's scripts use.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Value types and helpers for the game's scripts; Time, Input and Random read EngineHost's
	/// frame state.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator *(float d, Vector2 a) => a * d;
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0, 1);
	}

	public struct Resolution
	{
		public int width, height;
	}

	public enum KeyCode { Escape = 27 }
	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Mathf
	{
		public static int Max(int a, int b) => Math.Max(a, b);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Pow(float f, float p) => MathF.Pow(f, p);
	}

	/// <summary>
	/// Draws come from EngineHost.random, reseeded with 0 on each Reset, so the sequence repeats
	/// every run, unlike Unity's.
	/// </summary>
	public static class Random
	{
		/// <summary>max is exclusive.</summary>
		public static int Range(int min, int max) => EngineHost.random.Next(min, max);
	}

	public static class Time
	{
		public static float time => (float)EngineHost.now;
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 and read-only here, while Unity's can be set.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) => EngineHost.keysUp.Contains(key);
		public static bool GetMouseButtonUp(int button) => button == 0 && EngineHost.mouseUp;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Scene loads finish at once.</summary>
	public sealed class AsyncOperation { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
