using System.Collections.Generic;
using Sce.PlayStation.Core.Input;

using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Core;
using MagicArrows.PSMobile;

namespace MagicArrows.YT.YTClasses.Components
{
	/// <summary>
	/// タッチマネージャー.
	/// シングルトンクラス. Keeps the first finger of each frame in the game's coordinates.
	/// </summary>
	public class YTTouchManager : YTTask
	{
		static private YTTouchManager		SharedInstance = new YTTouchManager();
		static private bool					m_bTouching;
		static private bool					m_bTouchDown;
		static private bool					m_bTouchUp;
		static private YTPoint				m_DragPos;

		static public YTTouchManager CreateTask ( YTTask pParentTask )
		{
			if ( pParentTask != null ) {
				SharedInstance.SetParent( pParentTask );
			}

			SharedInstance.ProcAfterCreateTask();

			return SharedInstance;
		}

		/// <summary>
		/// Reads the touch panel once a frame. Its X and Y run from -0.5 to 0.5 over the 960x544
		/// screen; the vertical game turns that screen, so game x = 544 - screen y and game y =
		/// screen x, the inverse of Graphic2DSprite.SetSpritePos.
		/// </summary>
		static public void TouchProc ()
		{
			bool bWasTouching = m_bTouching;
			List<TouchData> touches = Touch.GetData( 0 );

			m_bTouching = ( touches.Count > 0 && touches[0].Status != TouchStatus.Up );
			m_bTouchDown = ( m_bTouching && !bWasTouching );
			m_bTouchUp = ( !m_bTouching && bWasTouching );

			if ( m_bTouching ) {
				float fScreenX = ( touches[0].X + 0.5f ) * 960.0f;
				float fScreenY = ( touches[0].Y + 0.5f ) * 544.0f;

				if ( PSMApplication.GetScreenType() == PSMApplication.SCREEN_TYPE_VERTICAL ) {
					m_DragPos.x = 544.0f - fScreenY;
					m_DragPos.y = fScreenX;
				} else {
					m_DragPos.x = fScreenX;
					m_DragPos.y = fScreenY;
				}
			}
		}

		static public void GetDragPos ( ref YTPoint pos, int nTouchIndex )
		{
			pos = m_DragPos;
		}

		static public bool IsTouching ()
		{
			return m_bTouching;
		}

		static public bool IsTouchDown ()
		{
			return m_bTouchDown;
		}

		static public bool IsTouchUp ()
		{
			return m_bTouchUp;
		}
	}
}
