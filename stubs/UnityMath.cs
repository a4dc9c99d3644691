// Stand-in for the Unity engine's maths (UnityEngine): vectors, rotations and matrices on System.Numerics,
// with Unity's conventions (Euler angles applied Z, then X, then Y; angles read back from 0 to 360).
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

		public override string ToString () => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 ();
		public float magnitude => ((N.Vector3)this).Length ();
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 operator + (Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator - (Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator * (Vector3 a, float d) => (N.Vector3)a * d;
		public static Vector3 operator * (float d, Vector3 a) => (N.Vector3)a * d;
		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		const float Deg = MathF.PI / 180;
		internal N.Quaternion q;

		Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity => new Quaternion (N.Quaternion.Identity);

		// yaw about Y, pitch about X, roll about Z: Z is applied first, then X, then Y, as in Unity
		public static Quaternion Euler (float x, float y, float z) => new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Deg, x * Deg, z * Deg));

		public static Quaternion Inverse (Quaternion rotation) => new Quaternion (N.Quaternion.Inverse (rotation.q));

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection) {
			N.Vector3 a = N.Vector3.Normalize (fromDirection), b = N.Vector3.Normalize (toDirection);
			// Opposite directions give a zero quaternion to normalize here, not a rotation; Unity
			// returns a half turn.
			return new Quaternion (N.Quaternion.Normalize (new N.Quaternion (N.Vector3.Cross (a, b), 1 + N.Vector3.Dot (a, b))));
		}

		// Turns the Z axis to forward, keeping the Y axis as near to up as it can.
		public static Quaternion LookRotation (Vector3 forward) {
			N.Vector3 f = N.Vector3.Normalize (forward), r = N.Vector3.Normalize (N.Vector3.Cross (N.Vector3.UnitY, f)), u = N.Vector3.Cross (f, r);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public Vector3 eulerAngles {
			get {
				N.Matrix4x4 m = N.Matrix4x4.CreateFromQuaternion (q);
				return new Vector3 (Angle (MathF.Asin (Math.Clamp (-m.M32, -1f, 1f))), Angle (MathF.Atan2 (m.M31, m.M33)), Angle (MathF.Atan2 (m.M12, m.M22)));
			}
		}

		static float Angle (float radians) => (radians / Deg + 360) % 360;

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.q * b.q);
		public static Vector3 operator * (Quaternion rotation, Vector3 point) => N.Vector3.Transform (point, rotation.q);
	}

	public struct Matrix4x4 {
		N.Matrix4x4 m;

		Matrix4x4 (N.Matrix4x4 m) {
			this.m = m;
		}

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) =>
			new Matrix4x4 (N.Matrix4x4.CreateScale (s) * N.Matrix4x4.CreateFromQuaternion (q.q) * N.Matrix4x4.CreateTranslation (pos));

		public Matrix4x4 inverse {
			get {
				N.Matrix4x4.Invert (m, out N.Matrix4x4 i);
				return new Matrix4x4 (i);
			}
		}

		public Vector3 MultiplyVector (Vector3 v) => N.Vector3.TransformNormal (v, m);
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString () => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
	}
}
