// Stand-in for the PlayStation Mobile SDK (Sce.PlayStation.HighLevel.GameEngine2D), which can't be
// had here: the node tree keeps its children and properties; rendering draws nothing.
using System.Collections.Generic;
using System.Text;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public static class DebugFlags
	{
		public const uint Navigate = 1;
	}

	public class Director
	{
		private static Director s_Instance;
		private Scene m_Scene;

		public GraphicsContextAlpha GL;
		public uint DebugFlags { get; set; }

		public static Director Instance { get { return s_Instance; } }

		public static void Initialize(uint spriteCapacity, uint drawHelpersCapacity, GraphicsContext context)
		{
			s_Instance = new Director();
			s_Instance.GL = new GraphicsContextAlpha(context);
		}

		public void RunWithScene(Scene scene, bool manualLoop)
		{
			m_Scene = scene;
		}

		/// <summary>
		/// Update and Render are empty in this stub, whereas the engine's Director advances the
		/// running scene and draws it.
		/// </summary>
		public void Update() { }
		public void Render() { }
		public void PostSwap() { }

		/// <summary>
		/// The text and position of each label in the running scene, and the number of sprites.
		/// </summary>
		internal string DescribeScreen()
		{
			StringBuilder text = new StringBuilder();
			int nSprites = 0;
			List<Node> nodes = new List<Node>(m_Scene.Children);
			for (int i = 0; i < nodes.Count; i++) {
				nodes.AddRange(nodes[i].Children);
				Label label = nodes[i] as Label;
				if (label != null) text.AppendFormat("label \"{0}\" at ({1}, {2})\n", label.Text, label.Position.X, label.Position.Y);
				if (nodes[i] is SpriteUV) nSprites++;
			}
			text.AppendFormat("sprites {0}\n", nSprites);
			return text.ToString();
		}
	}

	public class Node
	{
		public List<Node> Children = new List<Node>();

		public void AddChild(Node child)
		{
			Children.Add(child);
		}

		/// <summary>
		/// This stub ignores doCleanup; the engine also cleans up the removed children when it is
		/// true.
		/// </summary>
		public void RemoveAllChildren(bool doCleanup)
		{
			Children.Clear();
		}
	}

	public class Scene : Node
	{
		private Camera2D m_Camera = new Camera2D();

		public ICamera Camera { get { return m_Camera; } }
	}

	public class SpriteUV : Node
	{
		public TRS Quad;
		public TRS UV;

		public TextureInfo TextureInfo { get; set; }
		public Vector4 Color { get; set; }
		public BlendMode BlendMode { get; set; }
		public float VertexZ { get; set; }
		public float Angle { get; set; }
		public Vector2 Position { get; set; }

		/// <summary>
		/// Puts the pivot, given as a fraction of the size, at the sprite's position.
		/// </summary>
		public void CenterSprite(Vector2 pivot)
		{
			Quad.T = new Vector2(-Quad.S.X * pivot.X, -Quad.S.Y * pivot.Y);
		}
	}

	public class SpriteList : Node
	{
		/// <summary>
		/// This stub drops the texture; the engine's SpriteList keeps it as the texture that all of
		/// its sprites draw from.
		/// </summary>
		public SpriteList(TextureInfo textureInfo) { }

		public void Cleanup()
		{
			RemoveAllChildren(true);
		}
	}

	public class Label : Node
	{
		public Camera2D Camera { get; set; }
		public FontMap FontMap { get; set; }
		public float HeightScale { get; set; }
		public float Angle { get; set; }
		public Vector2 Position { get; set; }
		public string Text { get; set; }
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public enum BlendMode { Normal }

	public interface ICamera
	{
	}

	public class Camera2D : ICamera
	{
		private float m_fViewHeight = 544.0f;

		public void SetViewFromHeightAndCenter(float height, Vector2 center)
		{
			m_fViewHeight = height;
		}

		/// <summary>
		/// World units per pixel of the 544-pixel-high screen.
		/// </summary>
		public float GetPixelSize()
		{
			return m_fViewHeight / 544.0f;
		}
	}

	public class FontMap
	{
		public FontMap(Sce.PlayStation.Core.Imaging.Font font, int fontmapWidth) { }
	}

	public class TextureInfo
	{
		public Texture2D Texture { get; set; }

		public Vector2 TextureSizef { get { return new Vector2(Texture.Width, Texture.Height); } }

		public void Dispose() { }
	}

	public struct TRS
	{
		public Vector2 T;
		public Vector2 S;

		public static class Local
		{
			public static Vector2 Center = new Vector2(0.5f, 0.5f);
			public static Vector2 TopLeft = new Vector2(0.0f, 1.0f);
		}
	}

	public static class Math
	{
		public static float Deg2Rad(float deg)
		{
			return deg * (float)System.Math.PI / 180.0f;
		}

		public static Vector4 SetAlpha(Vector4 color, float alpha)
		{
			color.A = alpha;
			return color;
		}
	}

	public class GraphicsContextAlpha
	{
		public GraphicsContext Context;
		public TextureInfo WhiteTextureInfo = new TextureInfo();

		internal GraphicsContextAlpha(GraphicsContext context)
		{
			Context = context;
			WhiteTextureInfo.Texture = new Texture2D(16, 16);
		}

		public void SetBlendMode(BlendMode mode) { }
	}
}
