// Stand-in for the engine's value types and helpers (Vector3, Quaternion, Mathf, Random, Debug,
// Gizmos, AnimationCurve, message options, attributes): only the members that the game calls.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 back => new Vector3(0, 0, -1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	/// <summary>A turn about the up axis, in degrees: all that the game's turns need.</summary>
	public struct Quaternion
	{
		float yaw;

		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { yaw = y };
		public static Quaternion Inverse(Quaternion q) => Euler(0, -q.yaw, 0);
		public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0, a.yaw + b.yaw, 0);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double r = q.yaw * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
			return new Vector3((float)(v.x * cos + v.z * sin), v.y, (float)(v.z * cos - v.x * sin));
		}
	}

	public static class Mathf
	{
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>From min up to but not including max.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Gizmos
	{
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class SerializeField : Attribute { }

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Straight lines between keys; held at the first and last key outside them.</summary>
	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys.Last().value;
		}
	}
}
