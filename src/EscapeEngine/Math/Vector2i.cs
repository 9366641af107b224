/*
 * Integer 2D vector used for grid positions, with value equality, addition and subtraction.
 */
using System;
using UnityEngine;

namespace EscapeEngine.Math
{
    [Serializable]
    public struct Vector2i
    {
        public int x;
        public int y;

        public Vector2i(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public float Magnitude
        {
            // Computed in int before the square root, e.g. (3, 4) gives sqrt(25) = 5.
            get { return Mathf.Sqrt(x * x + y * y); }
        }

        public static Vector2i operator +(Vector2i a, Vector2i b)
        {
            return new Vector2i(a.x + b.x, a.y + b.y);
        }

        public static Vector2i operator -(Vector2i a, Vector2i b)
        {
            return new Vector2i(a.x - b.x, a.y - b.y);
        }

        public static bool operator ==(Vector2i a, Vector2i b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2i a, Vector2i b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Null or any other boxed type compares unequal.
            return obj is Vector2i && this == (Vector2i)obj;
        }

        public override int GetHashCode()
        {
            // Equal vectors give equal hashes, e.g. (1, 2) hashes to 1 * 31 + 2 = 33.
            return x * 31 + y;
        }
    }
}
