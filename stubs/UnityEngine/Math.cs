// Stand-in for the Unity engine's UnityEngine: vectors, maths, random numbers, time and the log,
// holding only what the game's scripts call.
#pragma warning disable CS0660, CS0661
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0.0f, 0.0f); } }
		public float magnitude { get { return System.MathF.Sqrt(x * x + y * y); } }
		// A zero vector stays zero.
		public Vector2 normalized { get { return magnitude > 0.0f ? this * (1.0f / magnitude) : zero; } }
		public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d){ return new Vector2(a.x * d, a.y * d); }
		public static bool operator ==(Vector2 a, Vector2 b){ return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b){ return !(a == b); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return System.MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0.0f ? this * (1.0f / magnitude) : new Vector3(); } }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	// Only its type is used: TinyPilgrim holds a field of it.
	public struct Quaternion {}

	public static class Mathf {
		public const float Rad2Deg = 180.0f / System.MathF.PI;
		public static float Min(float a, float b){ return System.MathF.Min(a, b); }
		public static float Max(float a, float b){ return System.MathF.Max(a, b); }
		public static float Abs(float f){ return System.MathF.Abs(f); }
		public static float Sin(float f){ return System.MathF.Sin(f); }
		public static float Acos(float f){ return System.MathF.Acos(f); }
		public static float Clamp01(float f){ return Min(1.0f, Max(0.0f, f)); }
	}

	public static class Random {
		static System.Random generator = new System.Random();
		// Seeds the generator so a scene repeats.
		public static void InitState(int seed){ generator = new System.Random(seed); }
		public static float Range(float min, float max){ return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Time {
		// Game time in seconds, advanced by the engine loop by one fixed step each step.
		public static float time;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return fixedDeltaTime; } }
	}

	public static class Debug {
		public static void Log(object message){ System.Console.WriteLine(message); }
		public static void LogError(object message){ System.Console.Error.WriteLine(message); }
	}
}
