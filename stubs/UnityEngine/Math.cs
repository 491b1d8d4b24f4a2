// Stand-in for the Unity engine, written from the scripts' calls to let them run outside Unity;
// it is not Unity's code. Vectors and numbers.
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

        public static Vector2 one => new Vector2(1, 1);

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The upper bound is exclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }
}
