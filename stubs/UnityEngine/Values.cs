// A stand-in for the Unity engine, which these machines lack: the value types that the game's scripts use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 up = new Vector3(0, 1, 0);

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		/// <summary>
		/// Any index but 0 or 1 gives z, where Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this[int axis] { get { return axis == 0 ? x : axis == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (float f, Vector3 a) { return new Vector3(f * a.x, f * a.y, f * a.z); }

		public override string ToString () { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	// The heading, in degrees about the vertical axis.
	public struct Quaternion {
		public float heading;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }

		public override string ToString () { return $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})"; }
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return 0.5f * size; } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }

		public override string ToString () { return $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"; }
	}

	public struct RaycastHit { }

	public enum KeyCode { None, M }

	public class GUIContent {
		public string text;
		public Texture image;
		public GUIContent (string text, Texture image) { this.text = text; this.image = image; }
	}
}
