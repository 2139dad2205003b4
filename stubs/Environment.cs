// Stand-in for the PlayStation Mobile SDK (Sce.PlayStation.Core.Environment), which can't be had here.
// Redirected standard input drives the device, one line a frame: empty is no finger, "x y" a finger
// at that pixel of the 960x544 screen. At its end the system closes the program, printing first
// what the screen shows in words and how many sprites it shows.
using System;
using System.IO;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		public static void CheckEvents()
		{
			if (!Console.IsInputRedirected) return;

			string line = Console.In.ReadLine();
			if (line == null) {
				Console.Write(Director.Instance.DescribeScreen());
				System.Environment.Exit(0);
			}
			string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Touch.SetFrame(parts.Length == 2 ? new float[] { float.Parse(parts[0]), float.Parse(parts[1]) } : null);
		}
	}

	/// <summary>
	/// 64 KiB kept in the file Documents/persistent_memory beside the program.
	/// </summary>
	public static class PersistentMemory
	{
		private const int SIZE = 64 * 1024;

		private static string FilePath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Documents", "persistent_memory"); }
		}

		public static byte[] Read()
		{
			byte[] data = new byte[SIZE];
			if (File.Exists(FilePath)) File.ReadAllBytes(FilePath).CopyTo(data, 0);
			return data;
		}

		public static void Write(byte[] data)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllBytes(FilePath, data);
		}
	}
}
