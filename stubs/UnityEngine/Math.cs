// A plain stand-in for the Unity engine: it draws nothing, simulates no physics and plays no sound.
// Vectors, plain Euler-angle rotations and the number helpers that the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    // Plain Euler angles in degrees, each kept from 0 to 360.
    public struct Quaternion
    {
        /// <summary>
        /// The turn is kept as Euler angles, so the default value, all angles zero, is no turn;
        /// Unity's default Quaternion has all four components zero and is not a valid rotation.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        // Turns about z, then x, then y, the engine's order.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Turn(ref v.x, ref v.y, q.eulerAngles.z);
            Turn(ref v.y, ref v.z, q.eulerAngles.x);
            Turn(ref v.z, ref v.x, q.eulerAngles.y);
            return v;
        }

        static void Turn(ref float a, ref float b, float degrees)
        {
            var cos = MathF.Cos(degrees / Mathf.Rad2Deg);
            var sin = MathF.Sin(degrees / Mathf.Rad2Deg);
            var a0 = a;
            a = a0 * cos - b * sin;
            b = a0 * sin + b * cos;
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        // Eases the shortest way round.
        public static float LerpAngle(float a, float b, float t) => Lerp(a, a + ((b - a) % 360 + 540) % 360 - 180, t);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// Never returns max, as NextDouble stays below 1; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
        public static int Range(int min, int max) => source.Next(min, max);
        public static float RandomRange(float min, float max) => Range(min, max);
    }
}
