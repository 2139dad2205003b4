// Stand-in for the PlayStation Mobile SDK (Sce.PlayStation.Core), which can't be had here:
// only the members the game calls.
using System;
using System.IO;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Vector2 operator /(Vector2 v, float f)
		{
			return new Vector2(v.X / f, v.Y / f);
		}
	}

	public struct Vector3
	{
		public float X;
	}

	public struct Vector4
	{
		public float R;
		public float G;
		public float B;
		public float A;

		public Vector4(float r, float g, float b, float a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		public Vector4(float v) : this(v, v, v, v)
		{
		}
	}

	/// <summary>
	/// "/Application/..." on the device is the program's own folder here.
	/// </summary>
	internal static class ApplicationPath
	{
		internal static string Resolve(string path)
		{
			const string root = "/Application/";
			return path.StartsWith(root) ? Path.Combine(AppContext.BaseDirectory, path.Substring(root.Length)) : path;
		}
	}
}
