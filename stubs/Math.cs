// A stand-in for Unity, which is not here: its value types and math, with only the members that
// the game's scripts, the example and the tests call, and what the stand-in's own math needs.
using System;

namespace UnityEngine {
    /// <summary>
    /// Unity's Vector3 defines an == that counts vectors a tiny distance apart as equal, but this
    /// stub defines no ==; the default struct Equals that Assert.Equal uses compares the three
    /// floats exactly, and Unity's Equals is exact too.
    /// </summary>
    [Serializable]
    public struct Vector3 {
        public float x;

        public float y;

        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up {
            get { return new Vector3(0F, 1F, 0F); }
        }

        public static Vector3 forward {
            get { return new Vector3(0F, 0F, 1F); }
        }

        public float magnitude {
            get { return (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>
    /// Angles are in degrees; Euler turns about z, then x, then y, as Unity does.
    /// </summary>
    [Serializable]
    public struct Quaternion {
        public float x;

        public float y;

        public float z;

        public float w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity {
            get { return new Quaternion(0F, 0F, 0F, 1F); }
        }

        public static Quaternion Euler(Vector3 euler) {
            return Quaternion.Turn(euler.y, Vector3.up) * Quaternion.Turn(euler.x, new Vector3(1F, 0F, 0F)) * Quaternion.Turn(euler.z, Vector3.forward);
        }

        /// <summary>
        /// Faces forward with the world's up kept up: a turn about y, then a pitch about x.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward) {
            double yaw = Math.Atan2(forward.x, forward.z);
            double pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
            return Quaternion.Euler(new Vector3(Quaternion.Degrees(pitch), Quaternion.Degrees(yaw), 0F));
        }

        public static Quaternion Inverse(Quaternion q) {
            float norm = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return new Quaternion(-q.x / norm, -q.y / norm, -q.z / norm, q.w / norm);
        }

        public Vector3 eulerAngles {
            get {
                double ax = Math.Asin(Math.Clamp(2 * (this.w * this.x - this.y * this.z), -1F, 1F));
                double ay = Math.Atan2(2 * (this.w * this.y + this.x * this.z), 1 - 2 * (this.x * this.x + this.y * this.y));
                double az = Math.Atan2(2 * (this.w * this.z + this.x * this.y), 1 - 2 * (this.x * this.x + this.z * this.z));
                return new Vector3(Quaternion.Degrees(ax), Quaternion.Degrees(ay), Quaternion.Degrees(az));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion((a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y), (a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x), (a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w), (a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0F) * Quaternion.Inverse(q);
            return new Vector3(turned.x, turned.y, turned.z);
        }

        private static Quaternion Turn(float degrees, Vector3 axis) {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>
        /// From radians to degrees from 0 up to 360.
        /// </summary>
        private static float Degrees(double radians) {
            return (float)((radians * 180 / Math.PI + 360) % 360);
        }
    }

    public static class Mathf {
        public static float Round(float f) {
            return (float)Math.Round(f);
        }

        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Math.Clamp(t, 0F, 1F);
        }
    }

    public static class Random {
        private static System.Random source = new System.Random();

        /// <summary>
        /// From min up to max, max excluded.
        /// </summary>
        public static int Range(int min, int max) {
            return Random.source.Next(min, max);
        }
    }

    [Serializable]
    public struct LayerMask {
        public int value;

        public static implicit operator LayerMask(int value) {
            LayerMask mask = new LayerMask();
            mask.value = value;
            return mask;
        }
    }

    [Serializable]
    public struct Color {
        public float r;

        public float g;

        public float b;

        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    [Serializable]
    public struct Rect {
        public float x;

        public float y;

        public float width;

        public float height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
