// Stand-in for the Unity engine's Transform and its maths types. Positions are world positions
// (a child does not move with its parent) and a rotation holds Euler angles in degrees.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a Transform's parent and child list in step: setting parent takes the transform out of
    /// its old parent's list and adds it to the new one's, and rotation, LookAt and Translate all
    /// work on the stored Euler angles. FindChild matches only the exact name of a direct child, so
    /// a name with slashes is not read as a path, unlike Unity's Find, which follows one.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;

        public Vector3 eulerAngles;

        public Vector3 localScale = new Vector3(1, 1, 1);

        private Transform parentTransform;

        private List<Transform> children = new List<Transform>();

        public Quaternion rotation
        {
            get { return Quaternion.Euler(this.eulerAngles); }
            set { this.eulerAngles = value.eulerAngles; }
        }

        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                if (this.parentTransform != null)
                {
                    this.parentTransform.children.Remove(this);
                }
                this.parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount
        {
            get { return this.children.Count; }
        }

        public Transform GetChild(int index)
        {
            return this.children[index];
        }

        /// <summary>The direct child of that name, active or not.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in this.children)
            {
                if (child.gameObject.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - this.position;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            this.eulerAngles = new Vector3(pitch, yaw, 0);
        }

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(float x, float y, float z)
        {
            this.position = this.position + this.rotation * new Vector3(x, y, z);
        }
    }

    public struct Vector3
    {
        public float x;

        public float y;

        public float z;

        /// <summary>
        /// A plain static field here, so an assignment to it changes it for every later caller,
        /// unlike Unity, where zero is a read-only property.
        /// </summary>
        public static Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", this.x, this.y, this.z);
        }
    }

    public struct Vector2
    {
        public float x;

        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity = new Quaternion();

        public static Quaternion Euler(Vector3 euler)
        {
            Quaternion q = new Quaternion();
            q.eulerAngles = euler;
            return q;
        }

        /// <summary>Turns v about z, then x, then y, as the engine does.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double z = q.eulerAngles.z * Math.PI / 180, x = q.eulerAngles.x * Math.PI / 180, y = q.eulerAngles.y * Math.PI / 180;
            double ax = v.x * Math.Cos(z) - v.y * Math.Sin(z), ay = v.x * Math.Sin(z) + v.y * Math.Cos(z);
            double by = ay * Math.Cos(x) - v.z * Math.Sin(x), bz = ay * Math.Sin(x) + v.z * Math.Cos(x);
            return new Vector3((float)(ax * Math.Cos(y) + bz * Math.Sin(y)), (float)by, (float)(bz * Math.Cos(y) - ax * Math.Sin(y)));
        }
    }

    public struct Rect
    {
        public float x;

        public float y;

        public float width;

        public float height;

        public bool Contains(Vector2 point)
        {
            return point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Clamp01(float value)
        {
            return Math.Max(0f, Math.Min(1f, value));
        }
    }

    public static class Random
    {
        private static System.Random source = new System.Random();

        /// <summary>A whole number from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }
    }
}
