// Stand-in for the Unity engine's value types and maths (UnityEngine): vectors, rotation, colour,
// bounds, Mathf and Random, with the members that the game's scripts use.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v){
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v){
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d){
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d){
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		// Equal within 1e-5, as Unity compares vectors.
		public static bool operator ==(Vector3 a, Vector3 b){
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}

		public static bool operator !=(Vector3 a, Vector3 b){
			return !(a == b);
		}
	}

	// Kept as Euler angles: nothing here renders a rotation.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color red = new Color(1, 0, 0, 1);

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds {
		public Vector3 center, extents;
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max){
			return Math.Min(Math.Max(value, min), max);
		}

		public static float Sin(float f){
			return (float)Math.Sin(f);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}
}
