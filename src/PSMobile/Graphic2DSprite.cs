using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using MagicArrows.PSMobile;

namespace MagicArrows.PSMobile
{
	/// <summary>
	/// Per-key record of the pixel rectangle and on-screen size; added marks whether the sprite is
	/// already attached to the scene or sprite list.
	/// </summary>
	public class SpriteInfo
	{
		public bool added;
		public float sizex;
		public float sizey;
		public float sx;
		public float sy;
		public float width;
		public float height;
		public bool set_spritelist;
	}

	/// <summary>
	/// Cuts SpriteUVs out of one texture by string key. Color, blend mode and VertexZ are static,
	/// so every instance shares them and CreateTexture resets them for all.
	/// </summary>
	public class Graphic2DSprite
	{
		// draw position
		public const int SPRITE_CENTER = 0;
		public const int SPRITE_TOPLEFT = 1;

		private Texture2D m_Texture;				// Texture
		private TextureInfo m_TexInfo;				// TextureInfo
		private SpriteList m_SpriteList;			// SpriteList

		// member-params
		private static Vector4 m_Color;				// color
		private static BlendMode m_BlendMode;		// blend-mode
		private static float m_VertexZ;				// vertex-z

		// SpriteUV cache
		private Dictionary<string,SpriteUV> m_SpriteUVCache = new Dictionary<string, SpriteUV>();
		// SpriteInfo cache
		private Dictionary<string,SpriteInfo> m_SpriteInfoCache = new Dictionary<string, SpriteInfo>();

		private bool m_SetSpriteList;	// Is the spritelist set in the scene ?

		//--------------------------------
		// dispose (destroy)
		public void Dispose()
		{
			// Reset runs first because it uses m_SpriteList, which needs the texture info still
			// alive.
			Reset();
			// A rect instance holds the engine's shared white texture info and no texture of its own.
			if( m_Texture != null )
			{
				m_TexInfo.Dispose();
				m_TexInfo = null;
				m_Texture.Dispose();
				m_Texture = null;
			}
		}

		// create texture
		public void CreateTexture(string texfile)
		{
			// CreateTexture must be called before AddSpriteUV, because the UV maths divides by the
			// texture size.
			m_Texture = new Texture2D( texfile, false );
			m_TexInfo = new TextureInfo();
			m_TexInfo.Texture = m_Texture;
			m_SpriteList = new SpriteList(m_TexInfo);

			// init params
			m_BlendMode = BlendMode.Normal;
			m_Color		= new Sce.PlayStation.Core.Vector4( 1.0f, 1.0f, 1.0f, 1.0f );	// white
			m_VertexZ	= -1.0f;
			m_SetSpriteList = false;
		}

		// Create from rect
		public void CreateRect()
		{
			// アルファ付きの白色であり、サイズ計算用
			// 描画時には、スプライトのサイズの値が計算に使用される
			m_Color			= new Sce.PlayStation.Core.Vector4(1.0f, 1.0f, 1.0f, 1.0f);
			// The engine's white texture replaces the texture info, so sprites added later are
			// plain tinted rectangles sized by Quad.S.
			m_TexInfo		= Director.Instance.GL.WhiteTextureInfo;
		}

		// create sprite
		public void AddSpriteUV(string hash_key, int sizex, int sizey, int sx, int sy, int w, int h, bool overwrite, int center, bool forSpriteList)
		{
			// initialize sprite
			if( 
				!m_SpriteUVCache.ContainsKey(hash_key) ||
				 overwrite == true
			 )
			{
				// A new SpriteUV and SpriteInfo are made only for a new key or on overwrite;
				// otherwise the cached sprite is reused and its fields are updated in place.
				m_SpriteUVCache[hash_key] = new SpriteUV();
				m_SpriteUVCache[hash_key].TextureInfo = m_TexInfo;

				m_SpriteInfoCache[hash_key] = new SpriteInfo();
			}

			// attributes
			m_SpriteInfoCache[hash_key].sizex		= sizex;
			m_SpriteInfoCache[hash_key].sizey		= sizey;
			m_SpriteInfoCache[hash_key].sx			= sx;
			m_SpriteInfoCache[hash_key].sy			= sy;
			m_SpriteInfoCache[hash_key].width		= w;
			m_SpriteInfoCache[hash_key].height		= h;

			// You can scale scale the sprite by modifying its Quad's S property.
			// You typically do not modify its N and T properties.
			m_SpriteUVCache[hash_key].Quad.S.X = m_SpriteInfoCache[hash_key].sizex;	// スプライトの画面上の幅
			// Quad.S is the size on screen in pixels, separate from the source rectangle w and h.
			m_SpriteUVCache[hash_key].Quad.S.Y = m_SpriteInfoCache[hash_key].sizey;	// スプライトの画面上の高さ

			// draw position
			switch (center)
			{
			case Graphic2DSprite.SPRITE_CENTER:
				m_SpriteUVCache[hash_key].CenterSprite(TRS.Local.Center);					// スプライトの座標を中心にする.Local.Centerの場合
				break;

			case Graphic2DSprite.SPRITE_TOPLEFT:
				m_SpriteUVCache[hash_key].CenterSprite(TRS.Local.TopLeft);					// スプライトの座標を左上にする.Local.TopLeftの場合
				break;
			}

			// UV values specified from the texture of pixel values to UV values for preparing
			// ピクセル値でのテクスチャ上の指定をUV値に変換する準備
			// uv.T ... UVの座標のうち、テクスチャ上でのスプライトの左上座標(T:テクスチャの座上)
			m_SpriteUVCache[hash_key].UV.T.X = m_SpriteInfoCache[hash_key].sx / m_TexInfo.TextureSizef.X;
			// テクスチャが左下座標系(OpenGL)の値で扱うのでY値は減算して高さを引いておく
			m_SpriteUVCache[hash_key].UV.T.Y = (m_TexInfo.TextureSizef.Y - (m_SpriteInfoCache[hash_key].sy + m_SpriteInfoCache[hash_key].height)) / m_TexInfo.TextureSizef.Y;
			// uv.S... UVの値のうち、テクスチャ上でのスプライトが描画する幅と高さ(S:スプライトの幅と高さ)
			m_SpriteUVCache[hash_key].UV.S.X = m_SpriteInfoCache[hash_key].width / m_TexInfo.TextureSizef.X;
			// Example: a 256x256 texture with sx=64, sy=0, w=h=64 gives T=(0.25, 0.75) and
			// S=(0.25, 0.25), with Y flipped for bottom-left UVs.
			m_SpriteUVCache[hash_key].UV.S.Y = m_SpriteInfoCache[hash_key].height / m_TexInfo.TextureSizef.Y;

			// game angle
			m_SpriteUVCache[hash_key].Angle = Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Deg2Rad(Graphics2D.GetScreenRotate());

			// member params
			m_SpriteUVCache[hash_key].Color			= m_Color;
			// The fixed BlendMode.Normal here takes the place of the shared m_BlendMode.
			m_SpriteUVCache[hash_key].BlendMode		= BlendMode.Normal;
			m_SpriteUVCache[hash_key].VertexZ		= m_VertexZ;

			// Do you use SpriteList ?
			if( m_SpriteInfoCache[hash_key].added == false )
			{
				// Register to use SpriteList
				if( forSpriteList == true )
				{
					// Add child-node to spriteList
					m_SpriteList.AddChild(m_SpriteUVCache[hash_key]);

					// SpriteList is set in a scene ?
					if( m_SetSpriteList == false )
					{
						// Add spriteList to the scene
						Graphics2D.SceneAddSpriteList(m_SpriteList);
						// The flag stops this instance's sprite list from being added to the scene
						// a second time.
						m_SetSpriteList	= true;
					}
				}
				else
				{
					// set SpriteUV in scene
					Graphics2D.SceneAddSpriteUV(m_SpriteUVCache[hash_key]);
				}
			}

			// vertexz value change (using Z-Sorting function)
			m_VertexZ += 0.0001f;	// Z-Buffer off. all sprite is not visible. -> value increased

			// check
			m_SpriteInfoCache[hash_key].added = true;
		}

		// default
		public void AddSpriteUV(string hash_key, int sizex, int sizey, int sx, int sy, int w, int h )
		{
			AddSpriteUV(hash_key, sizex, sizey, sx, sy, w, h, false, SPRITE_TOPLEFT, false );
		}

		// default
		public void AddSpriteUV(string hash_key, int sizex, int sizey, int sx, int sy, int w, int h, int center )
		{
			AddSpriteUV(hash_key, sizex, sizey, sx, sy, w, h, false, center, false );
		}

		// default SpriteList
		public void AddSpriteUV(string hash_key, int sizex, int sizey, int sx, int sy, int w, int h, bool use_spritelist )
		{
			AddSpriteUV(hash_key, sizex, sizey, sx, sy, w, h, false, SPRITE_TOPLEFT, use_spritelist );
		}

		// default SpriteList
		public void AddSpriteUV(string hash_key, int sizex, int sizey, int sx, int sy, int w, int h, int center, bool use_spritelist )
		{
			AddSpriteUV(hash_key, sizex, sizey, sx, sy, w, h, false, center, use_spritelist );
		}

		// set position
		public void SetSpritePos(string hash_key, int posx, int posy )
		{
			float x;
			float y;

			// 縦画面の場合
			if( PSMApplication.GetScreenType() == PSMApplication.SCREEN_TYPE_VERTICAL )
			{
				// In vertical mode the input x and y are swapped to match the rotated camera;
				// there is no Y flip in this case.
				x = posy;							// X軸 = 縦方向に延びる座標系(カメラ座標系)
				y = posx;							// Y軸 = 横方向に延びる座標系(カメラ座標系)
			}
			// 横画面の場合
			else
			{
				x = posx;							// X軸 = 横方向に延びる座標系
				// Input Y counts down from the top; the camera's Y counts up, so it is flipped
				// against the screen height. Example: posy 100 on a 544-high screen gives y 444.
				y = Graphics2D.GetGraphicsContext().Screen.Height - posy;	// Y軸 = 縦方向に延びる座標系
			}

			// Throws KeyNotFoundException if the key was never added.
			m_SpriteUVCache[hash_key].Position = new Vector2( x, y );
		}

		// set size
		public void SetSpriteSize(string hash_key, int sizex, int sizey )
		{
			m_SpriteUVCache[hash_key].Quad.S = new Vector2( sizex, sizey );
		}

		// set scaling
		public void SetSpriteScale(string hash_key, float sclx, float scly )
		{
			// Scale is taken from the size given in AddSpriteUV, not from any size set later with
			// SetSpriteSize.
			m_SpriteUVCache[hash_key].Quad.S = new Vector2( (m_SpriteInfoCache[hash_key].sizex * sclx), (m_SpriteInfoCache[hash_key].sizey * scly) );
		}

		// set color 
		public static void SetSpriteColor( float r, float g, float b, float a )
		{
			// This changes only the shared color used by sprites added afterwards, not ones
			// already made.
			m_Color.R = r;
			m_Color.G = g;
			m_Color.B = b;
			m_Color.A = a;
		}

		// set alpha
		public void SetSpriteColor(string hash_key, float r, float g, float b, float a )
		{
			// グレイに描画し、アルファを予めかけておく。表示時の半透明処理が不要になるテクニック
			m_SpriteUVCache[hash_key].BlendMode = BlendMode.Normal;
			m_SpriteUVCache[hash_key].Color		= Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.SetAlpha(new Vector4(0.5f), 0.75f);	// set alpha 0.75
		}

		// set BlendMode
		public static void SetBlendMode( BlendMode bm )
		{
			m_BlendMode = bm;
		}

		// get spritelist
		public SpriteList GetSpirteList()
		{
			return m_SpriteList;
		}

		// cleanup spritelist
		public void CleanupSpirteList()
		{
			// clean
			m_SetSpriteList = false;
			// All scene children are removed, including labels and sprites from other instances.
			Graphics2D.SceneRemoveAllChildren();

			// Destroy all of child-node
			if( m_SpriteList != null )
			{
				m_SpriteList.RemoveAllChildren(false);
			}

			// reset vertexz
			m_VertexZ = -1.0f;

			// clean spriteinfo check
			foreach( string hash_key in m_SpriteInfoCache.Keys )
			{
				// Cached sprites are kept, and clearing added lets the next AddSpriteUV attach
				// them again.
				m_SpriteInfoCache[hash_key].added = false;
			}
		}

		// reset sprite
		public void Reset()
		{
			// destroy sprite-instance
			if( m_SpriteList != null )
			{
				m_SpriteList.Cleanup();
			}

			// destroy instance of cache
			m_SpriteUVCache.Clear();
			m_SpriteInfoCache.Clear();
		}
	}
}
