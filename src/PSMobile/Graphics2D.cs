/*
 * Wraps the GameEngine2D Director and one shared Scene behind static methods. Initialize must run
 * first, since it creates the scene that every scene, sprite and font call uses. After that, each
 * frame calls Update, which advances the Director and the screen-rotation angle, and then Render.
 * The rotation angle moves in 90-degree steps toward the orientation that PSMApplication reports.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Input;

namespace MagicArrows.PSMobile
{
	public class Graphics2D
	{
		/// <summary>
		/// Default node capacities that the one-argument Initialize passes to Director.Initialize.
		/// </summary>
		public const UInt32    GRAPHICS2D_SPRITE_CAPACITY		= 500;
		public const UInt32    GRAPHICS2D_DRAWHELPERS_CAPACITY	= 400;

		private static Scene 			m_Scene;
		private static Graphics2D 		m_Instance = new Graphics2D();
		private static GraphicsContext	m_Graphics;

		// for sceen-rotation animation
		private static bool		m_ScreenRotateActivate	= false;
		private static float	m_ScreenRotate 			= 0.0f;
		private static float	m_ScreenRotateSpeed		= 90.0f;

		private static bool		m_Initialized = false;
		// end

		private Graphics2D()
		{

		}
		~Graphics2D(){ }

		// get instance
		public static Graphics2D GetInstance()
		{
			return m_Instance;
		}

		// initialize
		public static void Initialize(GraphicsContext context, UInt32 sprite_capacity, UInt32 drawhelper_capacity)
		{
			// Only the first call sets things up; later calls change nothing, whatever context or
			// capacities they pass.
			if( !m_Initialized )
			{
				m_Graphics = context;
				// Blending is enabled with source alpha over one-minus-source-alpha, the usual
				// alpha compositing.
				context.Enable(EnableMode.Blend);
				context.SetBlendFunc(BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);

				Director.Initialize( sprite_capacity, drawhelper_capacity, m_Graphics );
				Director.Instance.DebugFlags |= DebugFlags.Navigate;
				m_Scene = new Scene();
				Vector2 window_size = new Vector2(960f, 544f);

				var camera = m_Scene.Camera as Camera2D;
				camera.SetViewFromHeightAndCenter(window_size.Y, window_size / 2);
			}
			m_Initialized = true;
		}

		// initialize2
		public static void Initialize(GraphicsContext context)
		{
			Initialize( context, GRAPHICS2D_SPRITE_CAPACITY, GRAPHICS2D_DRAWHELPERS_CAPACITY );
		}

		// set background color
		public static void SetClearColor( Vector4 col )
		{
			Director.Instance.GL.Context.SetClearColor( col );
		}

		// Add spriteUV to the scene
		public static void SceneAddSpriteUV( SpriteUV sprite )
		{
			m_Scene.AddChild(sprite);
		}

		// Remove all children
		public static void SceneRemoveAllChildren()
		{
			m_Scene.RemoveAllChildren(false);
		}

		// Add spritelist to the scene
		public static void SceneAddSpriteList( SpriteList spritelist )
		{
			m_Scene.AddChild(spritelist);
		}

		// drawing from the schene
		public static void RunWithScene( )
		{
			Director.Instance.RunWithScene(m_Scene, true);
		}

		// is screen-rotate ?
		public static bool IsScreenRotate()
		{
			return m_ScreenRotateActivate;
		}

		// get rotate-angle
		public static float GetScreenRotate()
		{
			return m_ScreenRotate;
		}

		// screen rotation
		private static void ScreenRotate()
		{
			// rotate 90°
			if( PSMApplication.GetScreenType() == false )
			{
				m_ScreenRotateActivate = true;

				// +90° = finish
				m_ScreenRotate += m_ScreenRotateSpeed;
				// Starting from 0 in vertical mode, the first call reaches exactly 90 and leaves
				// the flag true; the next call overshoots to 180, clamps back to 90 and clears the
				// flag.
				if( m_ScreenRotate > 90.0f )
				{
					m_ScreenRotate = 90.0f;
					m_ScreenRotateActivate = false;
				}
			}
			// rotate -90°
			else
			{
				m_ScreenRotateActivate = true;
	
				// -90° = finish
				m_ScreenRotate -= m_ScreenRotateSpeed;
				// The horizontal path mirrors this: it settles at 0 and clears the flag one call
				// after reaching 0.
				if( m_ScreenRotate < 0.0f )
				{
					m_ScreenRotate = 0.0f;
					m_ScreenRotateActivate = false;
				}
			}
		}

		// Update 
		public static void Update()
		{
			Director.Instance.GL.SetBlendMode( BlendMode.Normal );
			Director.Instance.Update();

			// screen rotation
			ScreenRotate();
		}

		// Render
		public static void Render()
		{
			// Draws the scene, shows it by swapping buffers, then lets the Director run its
			// post-swap step, in that order each frame.
			Director.Instance.Render();
			Director.Instance.GL.Context.SwapBuffers();
			Director.Instance.PostSwap();
		}

		// get scene
		public static Scene GetScene()
		{
			return m_Scene;
		}

		// get graphics-context
		public static GraphicsContext GetGraphicsContext()
		{
			return m_Graphics;
		}
	}
}
