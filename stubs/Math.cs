// A plain stand-in for the Unity engine: vectors, rotations, rectangles, bounds and the camera's
// view planes, as far as the game's scripts, the example and the tests call them.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => 0;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float d = Distance(current, target);
            return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
        }
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            Vector3 v = axis * ((float)Math.Sin(half) / axis.magnitude);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        /// <summary>Turns about z, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(Vector3 e) =>
            AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);

        /// <summary>Each angle within [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
            }
        }

        static float Degrees(double radians)
        {
            float d = (float)(radians * 180 / Math.PI) % 360;
            return d < 0 ? d + 360 : d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y
            && min.z <= b.max.z && max.z >= b.min.z;
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal; distance = -Vector3.Dot(inNormal, inPoint); }
        public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(normal, point) + distance;
    }

    public static class GeometryUtility
    {
        /// <summary>Left, right, bottom, top, near and far, each facing into the view.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Quaternion q = camera.transform.rotation;
            Vector3 f = q * Vector3.forward, r = q * Vector3.right, u = q * Vector3.up, p = camera.transform.position;
            double v = camera.fieldOfView * Math.PI / 360, h = Math.Atan(Math.Tan(v) * camera.aspect);
            float cv = (float)Math.Cos(v), sv = (float)Math.Sin(v), ch = (float)Math.Cos(h), sh = (float)Math.Sin(h);
            return new[] {
                new Plane(r * ch + f * sh, p), new Plane(r * -ch + f * sh, p),
                new Plane(u * cv + f * sv, p), new Plane(u * -cv + f * sv, p),
                new Plane(f, p + f * camera.nearClipPlane), new Plane(f * -1, p + f * camera.farClipPlane) };
        }

        /// <summary>False when the box lies wholly behind one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => planes.All(pl => pl.GetDistanceToPoint(bounds.center)
            + Math.Abs(pl.normal.x) * bounds.extents.x + Math.Abs(pl.normal.y) * bounds.extents.y + Math.Abs(pl.normal.z) * bounds.extents.z >= 0);
    }
}
