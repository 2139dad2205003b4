/*
 * Draws text through a fixed pool of Label nodes that share one camera and one bold 20-point
 * system font map. Initialize reads the Graphics2D scene's camera, so that scene must exist first;
 * each DrawString then takes the next free label, places it and adds it to the scene, and
 * ClearFontList rewinds the pool index.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicArrows.PSMobile
{
	public class GraphicFont
	{
		public const int DEFAULT_LABEL_MAX	= 100;

		private static Camera2D		m_UICamera;
		private static FontMap		m_UIFontMap;
		private static Label[]		m_Label;
		private static int			m_UseLabelNum;

		// Initialize
		public static void Initialize()
		{
			// camera
			Vector2 window_size;
			// The camera views a 960 by 544 area centred at (480, 272).
			window_size = new Vector2(960f, 544f);
			m_UICamera  = Graphics2D.GetScene().Camera as Camera2D;
			m_UICamera.SetViewFromHeightAndCenter(window_size.Y, window_size / 2);

			// FontMap
			m_UIFontMap = new FontMap( new Font(FontAlias.System, 20, FontStyle.Bold), 512 );

			// extention with label
			m_Label = new Label[DEFAULT_LABEL_MAX];
			for( int i=0; i<DEFAULT_LABEL_MAX; i++ )
			{
				m_Label[i] = new Label();
				m_Label[i].Camera = m_UICamera;
				m_Label[i].FontMap = m_UIFontMap;
				m_Label[i].HeightScale = m_UICamera.GetPixelSize();

				// 縦画面の場合 
				if( PSMApplication.GetScreenType() == PSMApplication.SCREEN_TYPE_VERTICAL )
				{
					m_Label[i].Angle = Math.Deg2Rad(90.0f);
				}
			}
		}

		// clear text list
		public static void ClearFontList()
		{
			// Rewinds the pool index so that later DrawString calls reuse labels starting from
			// index 0.
			m_UseLabelNum = 0;
		}

		// drawing string
		public static void DrawString( int posx, int posy, string text )
		{
			float x;
			float y;

			// 縦画面の場合
			if( PSMApplication.GetScreenType() == PSMApplication.SCREEN_TYPE_VERTICAL )
			{
				x = posy;							// X軸 = 縦方向に延びる座標系
				y = posx;							// Y軸 = 横方向に延びる座標系
				m_Label[m_UseLabelNum].Angle = Math.Deg2Rad(90.0f);
			}
			// 横画面の場合
			else
			{
				x = posx;							// X軸 = 横方向に延びる座標系
				// Flips y so that posy counts down from the top: on a 544-pixel-high screen, posy
				// 100 becomes y 444.
				y = Graphics2D.GetGraphicsContext().Screen.Height - posy;	// Y軸 = 縦方向に延びる座標系
				m_Label[m_UseLabelNum].Angle = 0.0f;
			}

			m_Label[m_UseLabelNum].Position = new Vector2( x, y );
			m_Label[m_UseLabelNum].Text     = text;
		
			Graphics2D.GetScene().AddChild( m_Label[m_UseLabelNum] );
		
			// This index reads m_Label directly, so it must stay below DEFAULT_LABEL_MAX between
			// clears.
			m_UseLabelNum++;
		}
	}
}
