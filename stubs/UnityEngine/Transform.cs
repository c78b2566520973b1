// Stand-in for UnityEngine.Transform and Vector3: positions and rotations composed through the
// parents, no scale.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rotation = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Rotation localRotation = Rotation.Identity;
        public Vector3 localPosition;

        /// <summary>
        /// The parent has no public setter here, unlike Unity, where setting parent is allowed and
        /// acts like SetParent with worldPositionStays true.
        /// </summary>
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal IEnumerable<Transform> Hierarchy() => children.SelectMany(c => c.Hierarchy()).Prepend(this);

        /// <summary>
        /// This is internal and uses System.Numerics.Quaternion, whereas Unity's rotation is a
        /// public UnityEngine.Quaternion.
        /// </summary>
        internal Rotation rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Rotation.Inverse(parent.rotation) * value;
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Rotate(parent.rotation, localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Vector3 eulerAngles
        {
            get => ToEuler(rotation);
            set => rotation = FromEuler(value);
        }

        public Vector3 localEulerAngles
        {
            get => ToEuler(localRotation);
            set => localRotation = FromEuler(value);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 oldPosition = position;
            Rotation oldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        public Vector3 InverseTransformPoint(Vector3 point) => InverseTransformDirection(point - position);
        public Vector3 InverseTransformDirection(Vector3 direction) => Rotate(Rotation.Inverse(rotation), direction);
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= FromEuler(new Vector3(xAngle, yAngle, zAngle));
        public void Translate(Vector3 translation) => position += Rotate(rotation, translation);

        static Vector3 Rotate(Rotation r, Vector3 v)
        {
            System.Numerics.Vector3 rotated = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), r);
            return new Vector3(rotated.X, rotated.Y, rotated.Z);
        }

        // Unity turns about z, then x, then y.
        static Rotation FromEuler(Vector3 e) => Rotation.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180);

        static Vector3 ToEuler(Rotation r)
        {
            Vector3 forward = Rotate(r, Vector3.forward), up = Rotate(r, new Vector3(0, 1, 0)), right = Rotate(r, new Vector3(1, 0, 0));
            return new Vector3(Degrees(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
        }

        /// <summary>
        /// Angles are rounded to three decimals, unlike Unity, which returns the unrounded value.
        /// In both, the result lies in the range 0 to 360.
        /// </summary>
        static float Degrees(float radians) => (MathF.Round(radians * 180 / MathF.PI, 3) + 360) % 360;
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
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }
}
