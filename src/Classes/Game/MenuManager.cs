using System;

using MagicArrows.YT.YTClasses.Core;
using MagicArrows.YT.YTClasses.Components;
using MagicArrows.YT.YTClasses.Graphics;
using MagicArrows.Classes.GarsaDex.GameMain;
using MagicArrows.Classes.GarsaDex.GraphicsID;
using MagicArrows.PSMobile;

namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// メニュー管理クラス.
	/// シングルトンクラス. One shown-flag per menu; only the main and pause menus have code.
	/// </summary>
	public class MenuManager : YTTask
	{
		static private MenuManager			SharedInstance = new MenuManager();
		private bool[]						m_bDisp = new bool[(int)MenuID.MID_MAX];
		private bool						m_Drawed;

		static public MenuManager CreateTask ( YTTask pParentTask )
		{
			if ( pParentTask != null ) {
				SharedInstance.SetParent( pParentTask );
			}

			SharedInstance.ProcAfterCreateTask();

			return SharedInstance;
		}

		static public MenuManager GetSharedInstance ()
		{
			return SharedInstance;
		}

		public bool IsDisp ( MenuID nMenuID )
		{
			return m_bDisp[(int)nMenuID];
		}

		public bool IsNoDisp ()
		{
			return Array.IndexOf( m_bDisp, true ) < 0;
		}

		public void SetDisp ( MenuID nMenuID, bool bDisp )
		{
			m_bDisp[(int)nMenuID] = bDisp;
		}

		/// <summary>
		/// Once the splash is over, a tap leaves the main menu for a new endless game, or the pause
		/// menu for the stopped game.
		/// </summary>
		public override bool Update ()
		{
			GameMain pGameMain = YTAppMain.GetGameMain();

			if ( pGameMain.IsSplashScreen() || !YTTouchManager.IsTouchUp() ) {
				return true;
			}

			if ( IsDisp( MenuID.MID_MAIN ) ) {
				SetDisp( MenuID.MID_MAIN, false );
				pGameMain.GetMagicArrows().StartEndlessMode();
			} else if ( IsDisp( MenuID.MID_PAUSE ) ) {
				SetDisp( MenuID.MID_PAUSE, false );
				pGameMain.SetGameStopFlg( false );
			}

			return true;
		}

		/// <summary>
		/// The task tree is rendered twice a frame, so this draws on every other call.
		/// </summary>
		public override bool Render ()
		{
			m_Drawed = !m_Drawed;

			if ( !m_Drawed || YTAppMain.GetGameMain().IsSplashScreen() ) {
				return true;
			}

			RenderMenu( MenuID.MID_MAIN, TextureID.TEX_ID_GAME_UI_MAIN_MENU_00, "MENU_MAIN" );
			RenderMenu( MenuID.MID_PAUSE, TextureID.TEX_ID_GAME_UI_PAUSE_MENU_00, "MENU_PAUSE" );

			return true;
		}

		private void RenderMenu ( MenuID nMenuID, TextureID nTexID, string pKey )
		{
			if ( !IsDisp( nMenuID ) ) {
				return;
			}

			Graphic2DSprite.SetSpriteColor( 1.0f, 1.0f, 1.0f, 1.0f );
			YTTextureManager.SetImageClip( pKey, nTexID, 0.0f, 0.0f, 544.0f, 960.0f, 544.0f, 960.0f );
			YTTextureManager.DrawClippedTexWithID( pKey, nTexID, 0.0f, 0.0f, 1.0f );
		}
	}
}
