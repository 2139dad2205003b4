// Stand-in for the PlayStation Mobile SDK (Sce.PlayStation.Core.Graphics), which can't be had here:
// the renderer draws nothing; textures open their PNG file and read its size.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Graphics
{
	public enum EnableMode { Blend }
	public enum BlendFuncMode { Add }
	public enum BlendFuncFactor { SrcAlpha, OneMinusSrcAlpha }

	public class FrameBuffer
	{
		public int Width { get { return 960; } }
		public int Height { get { return 544; } }
	}

	public class GraphicsContext
	{
		private FrameBuffer m_Screen = new FrameBuffer();

		public FrameBuffer Screen { get { return m_Screen; } }

		public void SetClearColor(float r, float g, float b, float a) { }
		public void SetClearColor(Vector4 color) { }
		public void Clear() { }
		public void Enable(EnableMode mode) { }
		public void SetBlendFunc(BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst) { }
		public void SwapBuffers() { }
	}

	public class Texture2D : IDisposable
	{
		internal int Width;
		internal int Height;

		internal Texture2D(int width, int height)
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Opens the file (a missing one throws, as on the device) and reads the size from the PNG
		/// header: width and height are big-endian at bytes 16 and 20.
		/// </summary>
		public Texture2D(string filename, bool mipmap)
		{
			byte[] header = new byte[24];
			using (FileStream stream = File.OpenRead(ApplicationPath.Resolve(filename)))
			{
				stream.ReadExactly(header, 0, header.Length);
			}
			Width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
			Height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
		}

		public void Dispose() { }
	}
}
