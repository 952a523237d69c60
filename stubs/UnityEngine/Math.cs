// Part of a small stand-in for the Unity engine, not Unity itself: vectors, colours and maths.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float _x, float _y) => (x, y) = (_x, _y);

		public float magnitude => MathF.Sqrt(x * x + y * y);

		public static Vector2 operator +(Vector2 _a, Vector2 _b) => new Vector2(_a.x + _b.x, _a.y + _b.y);
		public static Vector2 operator -(Vector2 _a, Vector2 _b) => new Vector2(_a.x - _b.x, _a.y - _b.y);
		public static Vector2 operator *(Vector2 _a, float _d) => new Vector2(_a.x * _d, _a.y * _d);
		public static Vector2 operator /(Vector2 _a, float _d) => new Vector2(_a.x / _d, _a.y / _d);
		public static bool operator ==(Vector2 _a, Vector2 _b) => (_a - _b).magnitude < 1e-5f;
		public static bool operator !=(Vector2 _a, Vector2 _b) => !(_a == _b);
		public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0f);
		public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z = 0f) => (x, y, z) = (_x, _y, _z);

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
		public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
		public static Vector3 operator *(Vector3 _a, float _d) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);
		public static Vector3 operator /(Vector3 _a, float _d) => new Vector3(_a.x / _d, _a.y / _d, _a.z / _d);
		public static bool operator ==(Vector3 _a, Vector3 _b) => (_a - _b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 _a, Vector3 _b) => !(_a == _b);

		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) => _a + (_b - _a) * Mathf.Clamp01(_t);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a = 1f) => (r, g, b, a) = (_r, _g, _b, _a);

		public static Color white => new Color(1f, 1f, 1f);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		/// <summary>
		/// Writes a colour as, for example, (1,0.5,0,1), unlike Unity's RGBA(1.000, 0.500, 0.000,
		/// 1.000) form.
		/// </summary>
		public override string ToString() => FormattableString.Invariant($"({r:0.##},{g:0.##},{b:0.##},{a:0.##})");
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float _x, float _y, float _width, float _height) => (x, y, width, height) = (_x, _y, _width, _height);
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 _center, Vector3 _size) => (center, size) = (_center, _size);
	}

	public static class Mathf
	{
		public static float Max(float _a, float _b) => _a > _b ? _a : _b;
		public static int Max(int _a, int _b) => _a > _b ? _a : _b;
		public static float Min(float _a, float _b) => _a < _b ? _a : _b;
		public static int Min(int _a, int _b) => _a < _b ? _a : _b;
		public static float Abs(float _v) => MathF.Abs(_v);
		public static int Abs(int _v) => Math.Abs(_v);
		public static float Clamp(float _v, float _min, float _max) => _v < _min ? _min : _v > _max ? _max : _v;
		public static int Clamp(int _v, int _min, int _max) => _v < _min ? _min : _v > _max ? _max : _v;
		public static float Clamp01(float _v) => Clamp(_v, 0f, 1f);
		public static float Lerp(float _a, float _b, float _t) => _a + (_b - _a) * Clamp01(_t);
		public static int RoundToInt(float _v) => (int)MathF.Round(_v);
	}
}
