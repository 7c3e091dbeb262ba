// Plain stand-in for the Unity engine (no rendering, no physics): values, assets, Resources and
// the small static helpers, with only the members that the game's scripts call.
using System;
using System.IO;
using System.Linq;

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

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}

	public static class Resources
	{
		// Reads the Resources folder that ships beside the game: a Sprite for each image and a
		// GameObject for each prefab, named after the file, in name order.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder))
				return new Object[0];
			return Directory.GetFiles(folder).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
				.Select(Load).Where(systemTypeInstance.IsInstanceOfType).ToArray();
		}

		static Object Load(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".png":
					return new Sprite { name = name };
				case ".prefab":
					// An asset, not an object of the scene.
					GameObject prefab = new GameObject(name);
					Engine.roots.Remove(prefab);
					return prefab;
			}
			return null;
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
