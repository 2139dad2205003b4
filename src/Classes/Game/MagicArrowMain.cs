using System;

using MagicArrows.YT.YTClasses.Core;
using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Components;
using MagicArrows.YT.YTClasses.Graphics;
using MagicArrows.Classes.Game.Tables;
using MagicArrows.Classes.GarsaDex.Defines;
using MagicArrows.Classes.GarsaDex.GameMain;
using MagicArrows.Classes.GarsaDex.GraphicsID;
using MagicArrows.PSMobile;

namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// The endless board: 5 columns by 8 rows, of which rows 1..6 are played and rows 0 and 7 are
	/// the edges the board wraps over. PanelFrame[x, y] holds a panel ID or -1.
	/// </summary>
	public partial class MagicArrow
	{
		public MagicArrowsData	m_MAD;							//!< ゲームデータ
		bool					m_Drawed;						//!< 前回の Render で描画したか
		bool					m_bTouching;					//!< タッチ中か
		bool					m_bTouchDown;					//!< このフレームでタッチしたか
		bool					m_bTouchUp;						//!< このフレームで離したか
		bool					m_bTouchEnd;					//!< タップにならないタッチか
		iXY						m_TouchingGrid;					//!< タッチ位置のパネルフレームインデックス
		iXY						m_TouchingPos;					//!< タッチ位置
		static iXY				s_SlidingDstPFIdx;				//!< ドラッグ先のパネルフレームインデックス
		static iXY				s_SlidingNowPFIdx;				//!< ドラッグ中のパネルフレームインデックス
		bool					m_TUTORIAL_bTouchedFirstPanel;	//!< チュートリアル: パネルに触れたか
		float					m_HUD_fPuzzleStepEffAlpha;		//!< パズル手数演出の透明度
		float					m_HUD_fPuzzleStepEffScale;		//!< パズル手数演出の拡縮値
		static Random			s_Random = new Random();

		public static MagicArrow CreateTask ( YTTask pParentTask )
		{
			MagicArrow task = new MagicArrow();

			if ( pParentTask != null ) {
				task.SetParent( pParentTask );
			}

			task.ProcAfterCreateTask();

			return task;
		}

		public override bool ProcAfterCreateTask ()
		{
			YTTextureManager.LoadTexture( TextureID.TEX_ID_GAME_PANELS_00, "/Application/asset/img/panels_00.png", false );
			YTTextureManager.LoadTexture( TextureID.TEX_ID_GAME_PANELS_01, "/Application/asset/img/panels_01.png", false );
			YTTextureManager.LoadTexture( TextureID.TEX_ID_GAME_PANELS_03, "/Application/asset/img/panels_03.png", false );
			YTTextureManager.LoadTexture( TextureID.TEX_ID_GAME_EFF_ELECTRIC_00, "/Application/asset/img/eff_electric_00.png", false );
			YTTextureManager.LoadTexture( TextureID.TEX_ID_GAME_UI_MAIN_MENU_00, "/Application/asset/img/ui_main_menu_00.png", false );
			YTTextureManager.LoadTexture( TextureID.TEX_ID_GAME_UI_PAUSE_MENU_00, "/Application/asset/img/ui_pause_menu_00.png", false );

			foreach ( string pSoundKey in new string[] { "link_00", "link_02", "link_04", "link_06", "link_07", "over_link" } ) {
				SoundManager.AddSoundEffect( pSoundKey, "/Application/asset/sound/" + pSoundKey + ".wav" );
			}

			EndlessScoreCalcParamTable.Initialize();

			ClearBoard();

			return true;
		}

		/// <summary>
		/// Empties the board: no panel, no sliding panel, every flipping line free, no game set.
		/// </summary>
		void ClearBoard ()
		{
			m_MAD = new MagicArrowsData();
			m_MAD.Panels = new PanelData[GameDefine.PANEL_MAX];
			m_MAD.PanelFrame = new int[GameDefine.PFRAME_SIZE_X, GameDefine.PFRAME_SIZE_Y];
			m_MAD.FlippingPanels = new FlippingPanel[GameDefine.PANEL_FLIPPING_MAX, 2];
			m_MAD.nSlidingPanelID = -1;

			for ( int x = 0; x < GameDefine.PFRAME_SIZE_X; ++x ) {
				for ( int y = 0; y < GameDefine.PFRAME_SIZE_Y; ++y ) {
					m_MAD.PanelFrame[x, y] = -1;
				}
			}
			for ( int i = 0; i < GameDefine.PANEL_FLIPPING_MAX; ++i ) {
				m_MAD.FlippingPanels[i, 0].nPanelID = -1;
				m_MAD.FlippingPanels[i, 1].nPanelID = -1;
			}
		}

		/// <summary>
		/// Starts an endless game at level 1 with score 0 and new panels in the 30 played cells. The
		/// score stays 0 until the player moves: a panel that would end a run of three with the
		/// panels above it or to its left is drawn again.
		/// </summary>
		public void StartEndlessMode ()
		{
			ClearBoard();
			SetLevel( 1 );

			for ( int y = 1; y < GameDefine.PFRAME_SIZE_Y - 1; ++y ) {
				for ( int x = 0; x < GameDefine.PFRAME_SIZE_X; ++x ) {
					NewPanel( x, y );
					while ( CheckMatchedPanels( new int[] { GetPanelID( x - 2, y ), GetPanelID( x - 1, y ), GetPanelID( x, y ) }, 3, true )
					     || CheckMatchedPanels( new int[] { GetPanelID( x, y - 2 ), GetPanelID( x, y - 1 ), GetPanelID( x, y ) }, 3, true ) ) {
						ReplacePanel( GetPanelID( x, y ) );
					}
				}
			}

			m_MAD.bEndlessMode = true;
			m_MAD.bSettingsDone = true;
			YTAppMain.GetGameMain().SetResumableFlg( true );
		}

		void SetLevel ( uint uLevel )
		{
			m_MAD.uLevel = uLevel;
			SetLevelParam();
			m_MAD.nPanelNumForNextLevel_AHEAD = m_MAD.nPanelNumForNextLevel;
		}

		/// <summary>
		/// Loads the level's row of EndlessLevelDataTable; past its last row the last one holds.
		/// </summary>
		void SetLevelParam ()
		{
			EndlessLevelData[] Table = EndlessLevelDataTable.s_EndlessLevelDataTbl;
			EndlessLevelData Level = Table[Math.Min( (int)m_MAD.uLevel, Table.Length ) - 1];

			m_MAD.nPanelNumForNextLevel = Level.nPanelNumForNextLevel;
			m_MAD.uSafetyTime = Level.uSafetyTime;
			m_MAD.nPlainChangeMaxNum = Level.nPlainChangeMaxNum;
			m_MAD.nPlainTimerSpeed = Level.nPlainTimerSpeed;
			m_MAD.nPlainTimerSpeedAcceleration = Level.nPlainTimerSpeedAcceleration;
			m_MAD.nPlainTimerSpeedMax = Level.nPlainTimerSpeedMax;
			m_MAD.nChangingPlainTimer = Level.nChangingPlainTimer;
			m_MAD.nPanelColorNum = Level.nPanelColorNum;
			m_MAD.nLinkPanelMaxNum = Level.nLinkPanelMaxNum;
			m_MAD.nLinkPanelPopPer = Level.nLinkPanelPopPer;
			m_MAD.nPlainPanelMaxNum = Level.nPlainPanelMaxNum;
			m_MAD.nPlainPanelPopPer = Level.nPlainPanelPopPer;
			m_MAD.nObstaclePanelMaxNum = Level.nObstaclePanelMaxNum;
			m_MAD.nObstaclePanelPopPer = Level.nObstaclePanelPopPer;
			m_MAD.nLinkColorObstaclePopPer = Level.nLinkColorObstaclePopPer;
			m_MAD.nBubblePanelMaxNum = Level.nBubblePanelMaxNum;
			m_MAD.nBubblePanelPopPer = Level.nBubblePanelPopPer;
			m_MAD.nPanelVanishingFlashAnmTime = Level.nPanelVanishingFlashAnmTime;
			m_MAD.nPanelLinkingWaitTime = Level.nPanelLinkingWaitTime;
			m_MAD.nPanelLinkingSupportTime = Level.nPanelLinkingSupportTime;
		}

		/// <summary>
		/// A new panel for the cell: a plain, bubble, obstacle or link panel by the level's pop rate
		/// while the board holds fewer of that kind than the level allows, else an arrow. Plain and
		/// bubble panels have no direction.
		/// </summary>
		void NewPanel ( int x, int y )
		{
			int[,] Pops = {
				{ (int)PanelKind.PK_Plain, m_MAD.nPlainPanelMaxNum, m_MAD.nPlainPanelPopPer },
				{ (int)PanelKind.PK_Bubble, m_MAD.nBubblePanelMaxNum, m_MAD.nBubblePanelPopPer },
				{ (int)PanelKind.PK_Obstacle, m_MAD.nObstaclePanelMaxNum, m_MAD.nObstaclePanelPopPer },
				{ (int)PanelKind.PK_Link, m_MAD.nLinkPanelMaxNum, m_MAD.nLinkPanelPopPer } };

			PanelKind Kind = PanelKind.PK_Arrow;
			for ( int i = 0; i < Pops.GetLength( 0 ) && Kind == PanelKind.PK_Arrow; ++i ) {
				if ( CountPanels( (PanelKind)Pops[i, 0] ) < Pops[i, 1] && s_Random.Next( 100 ) < Pops[i, 2] ) {
					Kind = (PanelKind)Pops[i, 0];
				}
			}

			PanelColor Color = ( Kind == PanelKind.PK_Link ) ? PanelColor.PC_Link : (PanelColor)s_Random.Next( m_MAD.nPanelColorNum );
			PanelDir Dir = ( Kind == PanelKind.PK_Plain || Kind == PanelKind.PK_Bubble ) ? PanelDir.PD_None : (PanelDir)s_Random.Next( (int)PanelDir.PD_MAX );

			SetPanel( x, y, Kind, Color, Dir );
		}

		int CountPanels ( PanelKind Kind )
		{
			int nNum = 0;
			foreach ( PanelData Panel in m_MAD.Panels ) {
				if ( Panel.bActive && Panel.Kind == Kind ) ++nNum;
			}
			return nNum;
		}

		/// <summary>
		/// Puts a panel into a free slot at the cell and returns its ID.
		/// </summary>
		public int SetPanel ( int x, int y, PanelKind Kind, PanelColor Color, PanelDir Dir )
		{
			int nPanelID = Array.FindIndex( m_MAD.Panels, Panel => !Panel.bActive );

			PanelData NewPanel = new PanelData();
			NewPanel.bActive = true;
			NewPanel.Kind = Kind;
			NewPanel.Color = Color;
			NewPanel.Dir = Dir;
			NewPanel.NextDir = (PanelDir)s_Random.Next( (int)PanelDir.PD_MAX );
			NewPanel.LastDir = PanelDir.PD_None;
			NewPanel.nLinkingID = -1;
			m_MAD.Panels[nPanelID] = NewPanel;

			iXY Idx = new iXY();
			Idx.x = x;
			Idx.y = y;
			MovePanel( nPanelID, Idx );

			return nPanelID;
		}

		void MovePanel ( int nPanelID, iXY Idx )
		{
			m_MAD.Panels[nPanelID].PanelFrameIdx = Idx;
			m_MAD.Panels[nPanelID].TmpPanelFrameIdx = Idx;
			GetWorldPosFromPFrameIdx( ref m_MAD.Panels[nPanelID].WorldPos, ref Idx );
			m_MAD.PanelFrame[Idx.x, Idx.y] = nPanelID;
		}

		/// <summary>
		/// The panel leaves the board and its cell gets a new one.
		/// </summary>
		void ReplacePanel ( int nPanelID )
		{
			m_MAD.Panels[nPanelID].bActive = false;
			NewPanel( m_MAD.Panels[nPanelID].PanelFrameIdx.x, m_MAD.Panels[nPanelID].PanelFrameIdx.y );
		}

		/// <summary>
		/// Each frame of a running game that no menu and no stop holds.
		/// </summary>
		public override bool Update ()
		{
			GameMain pGameMain = YTAppMain.GetGameMain();

			if ( !m_MAD.bSettingsDone || !MenuManager.GetSharedInstance().IsNoDisp() || pGameMain.GetGameStopFlg() ) {
				return true;
			}

			YTPoint TouchPos = new YTPoint();
			YTTouchManager.GetDragPos( ref TouchPos, 0 );
			m_bTouching = YTTouchManager.IsTouching();
			m_bTouchDown = YTTouchManager.IsTouchDown();
			m_bTouchUp = YTTouchManager.IsTouchUp();
			m_TouchingPos.x = (int)TouchPos.x;
			m_TouchingPos.y = (int)TouchPos.y;

			iXY Origin = new iXY();
			GetWorldPosFromPFrameIdx( ref Origin, 0, 0 );
			float fPanelSize = IsScreenVertical() ? GameDefine.PANEL_SIZE_VER : GameDefine.PANEL_SIZE_HEL;
			m_TouchingGrid.x = (int)Math.Floor( ( m_TouchingPos.x - Origin.x ) / fPanelSize );
			m_TouchingGrid.y = (int)Math.Floor( ( m_TouchingPos.y - Origin.y ) / fPanelSize );

			ProcUserControll();

			// The dragged panel drops into its cell when the finger leaves.
			if ( m_bTouchUp && m_MAD.nSlidingPanelID != -1 ) {
				m_MAD.Panels[m_MAD.nSlidingPanelID].bSliding = false;
				m_MAD.Panels[m_MAD.nSlidingPanelID].uStayFrameCnt = 0;
				m_MAD.nSlidingPanelID = -1;
			}

			FlipPanels();
			ReservedFlipPanels();
			AnimatePanels();
			LinkPanels();

			// The combo ends with the last chain, and the level's link wait time returns.
			if ( !m_MAD.bPanelsLinking && m_MAD.uComboCnt > 0 ) {
				m_MAD.uComboCnt = 0;
				SetLevelParam();
			}

			JudgeVanishingPanels();
			VanishPanels();
			CheckLevelUp();

			return true;
		}

		/// <summary>
		/// A pushed panel glides into its new cell over PANEL_PUSHSLIDING_ANM_TIME frames; a
		/// bumping panel jolts toward its arrow for PANEL_BUMPING_TIME frames.
		/// </summary>
		void AnimatePanels ()
		{
			for ( int i = 0; i < GameDefine.PANEL_MAX; ++i ) {
				ref PanelData Panel = ref m_MAD.Panels[i];
				if ( !Panel.bActive ) continue;

				++Panel.uStayFrameCnt;

				if ( Panel.bPushSliding ) {
					Panel.PushSlidingNowPos.x += ( Panel.WorldPos.x - Panel.PushSlidingNowPos.x ) * GameDefine.PANEL_PUSHSLIDING_ANM_SPEED;
					Panel.PushSlidingNowPos.y += ( Panel.WorldPos.y - Panel.PushSlidingNowPos.y ) * GameDefine.PANEL_PUSHSLIDING_ANM_SPEED;
					if ( Panel.uStayFrameCnt >= GameDefine.PANEL_PUSHSLIDING_ANM_TIME ) Panel.bPushSliding = false;
				}

				if ( Panel.bBumping ) {
					Panel.nBumpingAnmCnt = (int)( Panel.uStayFrameCnt % 2 );
					if ( Panel.uStayFrameCnt >= GameDefine.PANEL_BUMPING_TIME ) {
						Panel.bBumping = false;
						Panel.bBumpingReserve = false;
						Panel.nBumpingAnmCnt = 0;
					}
				}
			}
		}

		/// <summary>
		/// After their flash, the panels of a vanish-to-change leave, and its leader turns into a
		/// link panel once its trail has gathered and its arrow has faded in; the panels of a link
		/// chain fade and shrink, then leave. Every cell left gets a new panel.
		/// </summary>
		void VanishPanels ()
		{
			for ( int i = 0; i < GameDefine.PANEL_MAX; ++i ) {
				ref PanelData Panel = ref m_MAD.Panels[i];
				if ( !Panel.bActive || !Panel.bVanishing ) continue;

				if ( Panel.nVanishingFlashAnmTimer > 0 ) {
					--Panel.nVanishingFlashAnmTimer;
					Panel.nElectricEffAnmCnt = ( Panel.nVanishingFlashAnmTimer / GameDefine.ELECTRIC_EFF_ANM_TIME ) % 2;
					if ( Panel.nVanishingFlashAnmTimer == 0 && Panel.bVanishingToChange && !Panel.bVanishingToChangeLeaderPanel ) {
						ReplacePanel( i );
					}
				} else if ( Panel.bVanishingToChange ) {
					for ( int k = 0; k < Panel.VanishingToChangeEffWorldPos.Length; ++k ) {
						if ( Panel.VanishingToChangeEffWorldPos[k].x < 0.0f ) continue;
						Panel.VanishingToChangeEffWorldPos[k].x += ( Panel.WorldPos.x - Panel.VanishingToChangeEffWorldPos[k].x ) * 0.5f;
						Panel.VanishingToChangeEffWorldPos[k].y += ( Panel.WorldPos.y - Panel.VanishingToChangeEffWorldPos[k].y ) * 0.5f;
					}
					Panel.fVanishingToChangeFadeAlpha += 0.1f;
					if ( Panel.fVanishingToChangeFadeAlpha >= 1.0f ) {
						Panel.Kind = PanelKind.PK_Link;
						Panel.Color = PanelColor.PC_Link;
						if ( Panel.Dir == PanelDir.PD_None ) Panel.Dir = Panel.NextDir;
						Panel.bVanishing = false;
						Panel.bVanishingToChange = false;
						Panel.bVanishingToChangeLeaderPanel = false;
						Panel.bHorizontallyMatched = false;
						Panel.bVerticallyMatched = false;
					}
				} else if ( --Panel.nVanishingAnmTimer <= 0 ) {
					// Five steps of PANEL_VANISHING_ANM_TIME frames each.
					Panel.nVanishingAnmTimer = GameDefine.PANEL_VANISHING_ANM_TIME;
					++Panel.nVanishingAnmCnt;
					Panel.fVanishingFadeAlpha = 1.0f - Panel.nVanishingAnmCnt * 0.2f;
					Panel.fVanishingScaleAnime = Panel.fVanishingFadeAlpha;
					if ( Panel.nVanishingAnmCnt >= 5 ) ReplacePanel( i );
				}
			}
		}

		/// <summary>
		/// When the panels needed for the next level run out, the next level's row is loaded, the
		/// bonus is added and play is held for LEVEL_UP_BLANK_TIME frames under the telop.
		/// </summary>
		void CheckLevelUp ()
		{
			if ( m_MAD.bLevelUp ) {
				if ( --m_MAD.nLevelUpTelopTimer <= 0 ) m_MAD.bLevelUp = false;
				return;
			}

			if ( m_MAD.nPanelNumForNextLevel_AHEAD > 0 ) return;

			SetLevel( m_MAD.uLevel + 1 );
			AddScore( (int)EndlessScoreCalcParamTable.s_EndlessScoreCalcParam.uLevelUpBonusScore );
			m_MAD.bLevelUp = true;
			m_MAD.nLevelUpTelopTimer = (int)GameDefine.LEVEL_UP_BLANK_TIME;

			iXY TelopPos = new iXY();
			GetWorldPosFromPFrameIdx( ref TelopPos, 1, 3 );
			int[] LevelParam = { (int)m_MAD.uLevel };
			EffectManager.GetSharedInstance().StartEffect( EffectKind.EK_LevelUpTelop, TelopPos, LevelParam );
		}

		public bool IsPuzzleMode ()
		{
			return m_MAD.bPuzzleMode;
		}

		public bool IsScreenVertical ()
		{
			return PSMApplication.GetScreenType() == PSMApplication.SCREEN_TYPE_VERTICAL;
		}

		/// <summary>
		/// The score stops at uCounterStopScore.
		/// </summary>
		public void AddScore ( int nAddScore )
		{
			uint uScore = m_MAD.uScore + (uint)nAddScore;
			YTmacro.CLAMP_MAX( ref uScore, EndlessScoreCalcParamTable.s_EndlessScoreCalcParam.uCounterStopScore );
			m_MAD.uScore = uScore;
		}

		/// <summary>
		/// Scales the level's link wait time by the ParamAdjByComboTbl entry (percent) for the combo.
		/// </summary>
		public void AdjustParamByCombo ()
		{
			SetLevelParam();

			int nIdx = (int)m_MAD.uComboCnt - 1;
			YTmacro.CLAMP_MAX( ref nIdx, EndlessScoreCalcParamTable.PARAM_ADJ_BY_COMBO_TBL_NUM - 1 );
			m_MAD.nPanelLinkingWaitTime = (int)( m_MAD.nPanelLinkingWaitTime * EndlessScoreCalcParamTable.s_EndlessScoreCalcParam.ParamAdjByComboTbl[nIdx] / 100 );
		}

		/// <summary>
		/// Up and Down, Left and Right are neighbours in PanelDir, so the last bit turns a direction
		/// round.
		/// </summary>
		public PanelDir GetOppositePanelDir ( PanelDir Dir )
		{
			return ( Dir == PanelDir.PD_None ) ? PanelDir.PD_None : (PanelDir)( (int)Dir ^ 1 );
		}

		public int GetPanelID ( int x, int y )
		{
			if ( x < 0 || x >= GameDefine.PFRAME_SIZE_X || y < 0 || y >= GameDefine.PFRAME_SIZE_Y ) {
				return -1;
			}
			return m_MAD.PanelFrame[x, y];
		}

		public int GetPanelID ( ref iXY PanelFrameIdx )
		{
			return GetPanelID( PanelFrameIdx.x, PanelFrameIdx.y );
		}

		/// <summary>
		/// The top-left of the cell; it may lie outside the board.
		/// </summary>
		public void GetWorldPosFromPFrameIdx ( ref iXY WorldPos, int x, int y )
		{
			if ( IsScreenVertical() ) {
				WorldPos.x = GameDefine.PFRAME_POS_X_VER + GameDefine.PANEL_SIZE_VER * x;
				WorldPos.y = GameDefine.PFRAME_POS_Y_VER + GameDefine.PANEL_SIZE_VER * y;
			} else {
				WorldPos.x = GameDefine.PFRAME_POS_X_HEL + GameDefine.PANEL_SIZE_HEL * x;
				WorldPos.y = GameDefine.PFRAME_POS_Y_HEL + GameDefine.PANEL_SIZE_HEL * y;
			}
		}

		public void GetWorldPosFromPFrameIdx ( ref iXY WorldPos, ref iXY PanelFrameIdx )
		{
			GetWorldPosFromPFrameIdx( ref WorldPos, PanelFrameIdx.x, PanelFrameIdx.y );
		}

		/// <summary>
		/// Moves the index one cell in the direction; up is y - 1.
		/// </summary>
		public void ShiftPanelIdx ( PanelDir Dir, ref int nShiftX, ref int nShiftY )
		{
			switch ( Dir ) {
			case PanelDir.PD_Up:	--nShiftY;	break;
			case PanelDir.PD_Down:	++nShiftY;	break;
			case PanelDir.PD_Left:	--nShiftX;	break;
			case PanelDir.PD_Right:	++nShiftX;	break;
			}
		}

		public void ShiftPanelIdx ( PanelDir Dir, ref iXY Idx )
		{
			ShiftPanelIdx( Dir, ref Idx.x, ref Idx.y );
		}

		bool IsPanelMoving ( int nPanelID )
		{
			PanelData Panel = m_MAD.Panels[nPanelID];
			return Panel.bFlipping || Panel.bPushSliding || Panel.bVanishing || Panel.bLinking || Panel.bWaitingFalling || Panel.bFalling;
		}

		/// <summary>
		/// Swaps the panel with the one its arrow points at, wrapping over the edges of the played
		/// cells, through a free flipping line. When that panel is busy or no line is free, the panel
		/// bumps instead with its flip reserved. True when the flip starts.
		/// </summary>
		public bool PrepareFlippingPanels ( int nPanelID )
		{
			if ( IsPanelMoving( nPanelID ) || m_MAD.Panels[nPanelID].Dir == PanelDir.PD_None ) {
				return false;
			}

			iXY SrcIdx = m_MAD.Panels[nPanelID].PanelFrameIdx;
			iXY NxtIdx = SrcIdx;
			ShiftPanelIdx( m_MAD.Panels[nPanelID].Dir, ref NxtIdx );
			iXY DstIdx = NxtIdx;
			if ( DstIdx.x < 0 ) DstIdx.x = GameDefine.PFRAME_SIZE_X - 1;
			if ( DstIdx.x >= GameDefine.PFRAME_SIZE_X ) DstIdx.x = 0;
			if ( DstIdx.y < 1 ) DstIdx.y = GameDefine.PFRAME_SIZE_Y - 2;
			if ( DstIdx.y >= GameDefine.PFRAME_SIZE_Y - 1 ) DstIdx.y = 1;
			int nDstID = GetPanelID( ref DstIdx );

			int nLine = 0;
			while ( nLine < GameDefine.PANEL_FLIPPING_MAX && m_MAD.FlippingPanels[nLine, 0].nPanelID != -1 ) ++nLine;

			if ( nDstID < 0 || IsPanelMoving( nDstID ) || m_MAD.Panels[nDstID].bSliding || nLine == GameDefine.PANEL_FLIPPING_MAX ) {
				m_MAD.Panels[nPanelID].bBumping = true;
				m_MAD.Panels[nPanelID].bBumpingReserve = true;
				m_MAD.Panels[nPanelID].uStayFrameCnt = 0;
				return false;
			}

			// The other panel comes the opposite way out of its own cell.
			iXY BackIdx = DstIdx;
			ShiftPanelIdx( GetOppositePanelDir( m_MAD.Panels[nPanelID].Dir ), ref BackIdx );
			SetFlippingPanel( nLine, 0, nPanelID, NxtIdx, DstIdx );
			SetFlippingPanel( nLine, 1, nDstID, BackIdx, SrcIdx );
			m_MAD.bPanelsFlipping = true;

			return true;
		}

		/// <summary>
		/// NxtIdx is the neighbouring cell the panel moves to, off the board when it wraps;
		/// NxtPanelFrameIdx is the cell it ends in.
		/// </summary>
		void SetFlippingPanel ( int nLine, int nSide, int nPanelID, iXY NxtIdx, iXY NxtPanelFrameIdx )
		{
			ref FlippingPanel Flip = ref m_MAD.FlippingPanels[nLine, nSide];
			ref PanelData Panel = ref m_MAD.Panels[nPanelID];
			iXY NxtPos = new iXY();
			GetWorldPosFromPFrameIdx( ref NxtPos, ref NxtIdx );

			Flip.nPanelID = nPanelID;
			Flip.PDReplica = Panel;
			Flip.NowPos.x = Panel.WorldPos.x;
			Flip.NowPos.y = Panel.WorldPos.y;
			Flip.NxtPos.x = NxtPos.x;
			Flip.NxtPos.y = NxtPos.y;
			Flip.NowPanelFrameIdx = Panel.PanelFrameIdx;
			Flip.NxtPanelFrameIdx = NxtPanelFrameIdx;
			Flip.nTimer = (int)GameDefine.PANEL_FLIPPING_ANM_TIME;

			Panel.bFlipping = true;
			Panel.bBumping = false;
			Panel.bBumpingReserve = false;
		}

		/// <summary>
		/// Moves the dragged panel one cell along its arrow at once and pushes the panel standing
		/// there back into the cell it left. False when that panel can't move.
		/// </summary>
		public bool PreparePushSlidingPanels ( int nPanelID )
		{
			iXY SrcIdx = m_MAD.Panels[nPanelID].PanelFrameIdx;
			iXY DstIdx = SrcIdx;
			ShiftPanelIdx( m_MAD.Panels[nPanelID].Dir, ref DstIdx );
			int nDstID = GetPanelID( ref DstIdx );

			if ( nDstID < 0 || IsPanelMoving( nDstID ) ) {
				return false;
			}

			m_MAD.Panels[nDstID].bPushSliding = true;
			m_MAD.Panels[nDstID].PushSlidingNowPos.x = m_MAD.Panels[nDstID].WorldPos.x;
			m_MAD.Panels[nDstID].PushSlidingNowPos.y = m_MAD.Panels[nDstID].WorldPos.y;
			m_MAD.Panels[nDstID].uStayFrameCnt = 0;
			MovePanel( nDstID, SrcIdx );
			MovePanel( nPanelID, DstIdx );

			return true;
		}

		/// <summary>
		/// The matched panels that are not vanishing yet flash for the level's time, then leave; a
		/// run that joins panels already vanishing has no leader, else its middle panel leads
		/// and turns into a link panel, gathering the run as its trail. Each panel started
		/// scores uVanishScorePerPanel times the SameTimeVanishScoreAdjTbl entry for the number of
		/// panels vanishing at once.
		/// </summary>
		public void PrepareVanishingPanels ( int[] nPanelIDs, int nNum )
		{
			int nStarted = 0;

			for ( int i = 0; i < nNum; ++i ) {
				ref PanelData Panel = ref m_MAD.Panels[nPanelIDs[i]];
				if ( Panel.bVanishing ) continue;

				Panel.bVanishing = true;
				Panel.bVanishingToChange = true;
				Panel.nVanishingFlashAnmTimer = m_MAD.nPanelVanishingFlashAnmTime;
				Panel.fVanishingFadeAlpha = 1.0f;
				Panel.fVanishingScaleAnime = 1.0f;
				Panel.bBumping = false;
				++nStarted;
			}

			if ( nStarted == 0 ) {
				return;
			}

			if ( nStarted == nNum ) {
				ref PanelData Leader = ref m_MAD.Panels[nPanelIDs[nNum / 2]];
				Leader.bVanishingToChangeLeaderPanel = true;
				Leader.fVanishingToChangeFadeAlpha = 0.0f;
				Leader.VanishingToChangeEffWorldPos = new fXY[11];
				for ( int i = 0; i < Leader.VanishingToChangeEffWorldPos.Length; ++i ) {
					Leader.VanishingToChangeEffWorldPos[i].x = -1.0f;
				}
				for ( int i = 0; i < nNum; ++i ) {
					Leader.VanishingToChangeEffWorldPos[i].x = m_MAD.Panels[nPanelIDs[i]].WorldPos.x;
					Leader.VanishingToChangeEffWorldPos[i].y = m_MAD.Panels[nPanelIDs[i]].WorldPos.y;
				}
			}

			int nSameTime = -GameDefine.PANELS_MATCHING_NUM;
			foreach ( PanelData Panel in m_MAD.Panels ) {
				if ( Panel.bActive && Panel.bVanishingToChange ) ++nSameTime;
			}
			YTmacro.CLAMP_MAX( ref nSameTime, EndlessScoreCalcParamTable.SAME_TIME_VANISH_SCORE_ADJ_TBL_NUM - 1 );

			EndlessScoreCalcParam Param = EndlessScoreCalcParamTable.s_EndlessScoreCalcParam;
			AddScore( (int)( Param.uVanishScorePerPanel * nStarted * Param.SameTimeVanishScoreAdjTbl[nSameTime] ) );
		}

		/// <summary>
		/// Each kind has a row of the base sheet and each colour a column.
		/// </summary>
		public void GetPanelBaseTexIDUV ( ref PanelData Panel, ref TextureID nTexID, ref float fU, ref float fV )
		{
			nTexID = TextureID.TEX_ID_GAME_PANELS_00;
			fU = GameDefine.PANEL_SIZE * (int)Panel.Color;
			fV = GameDefine.PANEL_SIZE * (int)Panel.Kind;
		}

		/// <summary>
		/// Each direction has a column of the arrow sheet and each colour a row; a panel without a
		/// direction has no arrow.
		/// </summary>
		public void GetPanelArrowTexIDUV ( ref PanelData Panel, ref TextureID nTexID, ref float fU, ref float fV )
		{
			nTexID = ( Panel.Dir == PanelDir.PD_None ) ? TextureID.TEX_ID_None : TextureID.TEX_ID_GAME_PANELS_01;
			fU = GameDefine.PANEL_SIZE * (int)Panel.Dir;
			fV = GameDefine.PANEL_SIZE * (int)Panel.Color;
		}

		/// <summary>
		/// A stopped game shows its panels dark.
		/// </summary>
		public void SetPausedPanelColor ( ref PanelData Panel )
		{
			if ( YTAppMain.GetGameMain().GetGameStopFlg() ) {
				Graphic2DSprite.SetSpriteColor( 0.4f, 0.4f, 0.4f, 1.0f );
			}
		}

		/// <summary>
		/// Draws nothing outside the tutorial, which nothing starts.
		/// </summary>
		public void RenderTutorialFrame ()
		{
		}

		/// <summary>
		/// Draws nothing outside puzzle mode, which nothing starts.
		/// </summary>
		public void RenderPuzzleFrame ()
		{
		}

		public void RenderHUD ()
		{
			GraphicFont.DrawString( 20, 115, string.Format( "SCORE {0}", m_MAD.uScore ) );
			GraphicFont.DrawString( 20, 145, string.Format( "LEVEL {0}", m_MAD.uLevel ) );
		}

		/// <summary>
		/// Level, score, then the kind, colour and direction of each played cell, row by row.
		/// </summary>
		public void SaveResumeData ()
		{
			uint[] Data = new uint[2 + 3 * GameDefine.PFRAME_SIZE_X * ( GameDefine.PFRAME_SIZE_Y - 2 )];
			int n = 0;
			Data[n++] = m_MAD.uLevel;
			Data[n++] = m_MAD.uScore;

			for ( int y = 1; y < GameDefine.PFRAME_SIZE_Y - 1; ++y ) {
				for ( int x = 0; x < GameDefine.PFRAME_SIZE_X; ++x ) {
					PanelData Panel = m_MAD.Panels[GetPanelID( x, y )];
					Data[n++] = (uint)Panel.Kind;
					Data[n++] = (uint)Panel.Color;
					Data[n++] = (uint)Panel.Dir;
				}
			}

			YTStorageManager.GetSharedInstance().SetIntArrayToUserSet( Data, Data.Length, GameDefine.KEY_RESUMEDATA_ENDLESS );
		}

		/// <summary>
		/// Rebuilds the saved game, if there is one, and runs it.
		/// </summary>
		public void LoadResumeData ()
		{
			uint[] Data = YTStorageManager.GetSharedInstance().GetIntArrayFromUserSet( GameDefine.KEY_RESUMEDATA_ENDLESS );
			if ( Data == null ) {
				return;
			}

			ClearBoard();
			int n = 0;
			SetLevel( Data[n++] );
			m_MAD.uScore = Data[n++];

			for ( int y = 1; y < GameDefine.PFRAME_SIZE_Y - 1; ++y ) {
				for ( int x = 0; x < GameDefine.PFRAME_SIZE_X; ++x ) {
					SetPanel( x, y, (PanelKind)Data[n], (PanelColor)Data[n + 1], (PanelDir)Data[n + 2] );
					n += 3;
				}
			}

			m_MAD.bEndlessMode = true;
			m_MAD.bSettingsDone = true;
			YTAppMain.GetGameMain().SetResumableFlg( true );
		}
	}
}
