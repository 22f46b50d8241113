// Stand-in for the Unity engine: Vector3 and Quaternion.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public float magnitude { get { return (float)System.Math.Sqrt(sqrMagnitude); } }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        // As in the engine, vectors closer than about 1e-5 count as equal.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).sqrMagnitude < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 && this == (Vector3)other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        }

        /// <summary>current moved toward target by at most maxDistanceDelta, never past it.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta) return target;
            float step = maxDistanceDelta / distance;
            return new Vector3(current.x + toTarget.x * step, current.y + toTarget.y * step, current.z + toTarget.z * step);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// In this stub identity is a default struct with no components, while Unity's
        /// Quaternion.identity is the rotation (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }
}
