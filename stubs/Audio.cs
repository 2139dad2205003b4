// Stand-in for the PlayStation Mobile SDK (Sce.PlayStation.Core.Audio), which can't be had here:
// sounds open their file; the players make no sound.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Audio
{
	public class Sound
	{
		public Sound(string filename)
		{
			File.ReadAllBytes(ApplicationPath.Resolve(filename));
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer();
		}
	}

	public class SoundPlayer
	{
		public float Volume { get; set; }
		public void Play() { }
	}

	public class Bgm : IDisposable
	{
		public Bgm(string filename)
		{
			File.ReadAllBytes(ApplicationPath.Resolve(filename));
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer();
		}

		public void Dispose() { }
	}

	public class BgmPlayer : IDisposable
	{
		public float Volume { get; set; }
		public bool Loop { get; set; }
		public void Play() { }
		public void Stop() { }
		public void Dispose() { }
	}
}
