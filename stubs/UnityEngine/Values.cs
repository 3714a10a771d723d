// Stands in for the Unity engine's value types and maths, with no drawing and no sound.
namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// This stub's Quaternion has no components at all, unlike Unity's, whose identity is (0,
		/// 0, 0, 1).
		/// </summary>
		public static Quaternion identity = new Quaternion();
	}

	public static class Mathf
	{
		public static float Abs (float value){
			return System.Math.Abs(value);
		}

		public static float Lerp (float a, float b, float t){
			return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
		}
	}
}
