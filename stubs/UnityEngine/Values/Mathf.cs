// Stand-in for Unity's Mathf (engine stand-in).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f) => Math.Abs(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
	}
}
