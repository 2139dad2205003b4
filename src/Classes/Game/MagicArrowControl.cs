/*
 * Turns touch input on the panel grid into game actions and advances the link, flip and match
 * systems that those actions start. ProcUserControll grabs an eligible panel on touch-down, steps
 * a cursor cell toward the touched cell while dragging, and hands off to PreparePushSlidingPanels
 * or PrepareFlippingPanels. A tap, or dragging a link panel one cell, starts a link chain.
 * LinkPanels then spreads each chain one panel at a time along panel directions, scoring each step
 * and marking the whole chain to vanish when it stops. FlipPanels animates flip pairs and writes
 * their final cells into PanelFrame, and JudgeVanishingPanels scans rows and columns for matching
 * runs through CheckMatchedPanels. All of these share state through m_MAD and board-wide flags
 * such as bPanelsLinking and bPanelsFlipping.
 */
namespace MagicArrows.Classes.Game
{
	using System;
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Environment;
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Imaging;
	using Sce.PlayStation.Core.Input;

	using MagicArrows.YT.YTClasses.Core;
	using MagicArrows.YT.YTClasses.Defines;
	using MagicArrows.Classes.GarsaDex.Defines;
	using MagicArrows.Classes.Game.Tables;

	using MagicArrows.PSMobile;

	public partial class MagicArrow : YTTask
	{
		/// <summary>
		/// Runs once per input update and does nothing during the opening demo, after game over, or
		/// in puzzle edit mode. While the screen is touched it either starts or continues a slide,
		/// then returns, unless a dragged link panel asked to be activated. After release, a touch
		/// that neither moved a panel nor ended early counts as a tap on the touched cell.
		/// </summary>
		public void ProcUserControll()
		{
			EffectManager MEF = EffectManager.GetSharedInstance( );
			// Set only when a link panel is dragged onto its next cell. The method then skips the
			// touch-up checks and activates the panel at ClearPanelFrameIdx as if it had been
			// tapped.
			bool bOnlyClear = false;
			iXY ClearPanelFrameIdx = new iXY( );

			if( m_MAD.bOpeningDemo )
				return;
			if( m_MAD.bGameOver )
				return;
			if( m_MAD.bPuzzleEditMode )
				return;

			if( m_bTouching )
			{
				if( m_bTouchDown )
				{
					// Set before any panel is grabbed. Within this method it is cleared only when
					// a slide actually starts, so a touch that begins off an eligible panel is
					// never treated as a tap on release.
					m_bTouchEnd = true;

					bool bOutGridOut = false;
					// The touched cell must lie in columns 0 to PFRAME_SIZE_X-1 and rows 1 to
					// PFRAME_SIZE_Y-1; row 0 is never a touch target.
					if( (m_TouchingGrid.x <= ( -1 )) || (m_TouchingGrid.x >= ( GameDefine.PFRAME_SIZE_X )) || (m_TouchingGrid.y <= ( 0 ))
						|| (m_TouchingGrid.y >= ( GameDefine.PFRAME_SIZE_Y )) )
						bOutGridOut = true;

					int nPanelID = -1;
					if( !bOutGridOut )
						nPanelID = GetPanelID( ref m_TouchingGrid );

					if( 0 <= nPanelID )
					{
						bool bCanCreatePushSlidingPanel = true;

						// Rows 0 and 7 or above never start a slide, even when they hold a panel.
						if( m_TouchingGrid.y <= 0 )
							bCanCreatePushSlidingPanel = false;
						if( m_TouchingGrid.y >= ( 7 ) )
							bCanCreatePushSlidingPanel = false;
						// Only arrow and link panels can be grabbed, and only while none of their
						// slide, flip, vanish, fall or link animations is running.
						if( (m_MAD.Panels[nPanelID].Kind != PanelKind.PK_Arrow) && (m_MAD.Panels[nPanelID].Kind != PanelKind.PK_Link) )
							bCanCreatePushSlidingPanel = false;
						if( m_MAD.Panels[nPanelID].bPushSliding )
							bCanCreatePushSlidingPanel = false;
						if( m_MAD.Panels[nPanelID].bFlipping )
							bCanCreatePushSlidingPanel = false;
						if( m_MAD.Panels[nPanelID].bVanishing )
							bCanCreatePushSlidingPanel = false;
						if( m_MAD.Panels[nPanelID].bWaitingFalling )
							bCanCreatePushSlidingPanel = false;
						if( m_MAD.Panels[nPanelID].bFalling )
							bCanCreatePushSlidingPanel = false;
						if( m_MAD.Panels[nPanelID].bLinking )
							bCanCreatePushSlidingPanel = false;

						// In puzzle mode a grab also needs a remaining step and no board-wide
						// flip, link, vanish or fall in progress.
						if( m_MAD.bPuzzleMode )
						{
							if( m_MAD.nPuzzleStep <= 0 )
								bCanCreatePushSlidingPanel = false;
							if( (m_MAD.bPanelsFlipping) || (m_MAD.bPanelsLinking) || (m_MAD.bPanelsVanishing) || (m_MAD.bPanelsFalling) )
								bCanCreatePushSlidingPanel = false;
						}

						if( m_MAD.bLevelUp )
							bCanCreatePushSlidingPanel = false;

						if( bCanCreatePushSlidingPanel )
						{
							// Records the slide origin: the panel's world position, the touch
							// position, and the cursor and destination cells, all starting on the
							// panel's own cell.
							m_MAD.bSlidingMoved = false;
							m_MAD.nSlidingPanelID = nPanelID;
							m_MAD.SlidingPanelWorldPos = m_MAD.Panels[nPanelID].WorldPos;
							m_MAD.SlidingPanelStartPos = m_MAD.Panels[nPanelID].WorldPos;
							m_MAD.SlidingStartPos = m_TouchingPos;
							s_SlidingDstPFIdx = m_MAD.Panels[nPanelID].PanelFrameIdx;
							s_SlidingNowPFIdx = m_MAD.Panels[nPanelID].PanelFrameIdx;
							m_bTouchEnd = false;
							m_MAD.Panels[nPanelID].bSliding = true;
							m_MAD.Panels[nPanelID].bBumping = false;
							m_TUTORIAL_bTouchedFirstPanel = true;

						}
					}
				}
				else
				{
					// Drag phase: runs each frame while a panel is held and moves the cursor cell
					// toward the finger.
					if( m_MAD.nSlidingPanelID != ( -1 ) )
					{
						System.Console.Write( "slide x {0} y{1}\n", s_SlidingNowPFIdx.x, s_SlidingNowPFIdx.y );

						bool bBreak = false;
						bool bOver = false;

						iXY PFrameIdxShift = new iXY( );
						PFrameIdxShift.x = 0;
						PFrameIdxShift.y = 0;
						// PFrameIdxShift becomes the one-cell step in the panel's arrow direction,
						// starting from (0,0).
						ShiftPanelIdx( m_MAD.Panels[m_MAD.nSlidingPanelID].Dir, ref PFrameIdxShift );

						iXY TouchingPosFlick = new iXY( );
						TouchingPosFlick.x = m_TouchingPos.x - m_MAD.SlidingStartPos.x;
						TouchingPosFlick.y = m_TouchingPos.y - m_MAD.SlidingStartPos.y;

						// Any drag component that points against the arrow is zeroed, so the panel
						// follows the finger only along its own direction. For example, with a
						// step of x=+1 and a drag of dx=-30, Abs(-30)/-30 = -1, which differs from
						// +1, so dx becomes 0. When the step's x is 0, any horizontal drag is
						// dropped.
						if( (TouchingPosFlick.x != ( 0 )) && (System.Math.Abs( TouchingPosFlick.x ) / TouchingPosFlick.x != PFrameIdxShift.x ) )
							TouchingPosFlick.x = 0;
						if( (TouchingPosFlick.y != ( 0 )) && (System.Math.Abs( TouchingPosFlick.y ) / TouchingPosFlick.y != PFrameIdxShift.y ) )
							TouchingPosFlick.y = 0;

						s_SlidingDstPFIdx = m_TouchingGrid;

						// Each pass looks at the cursor cell and then moves it one cell toward the
						// destination. The loop ends once the cursor reaches the destination or an
						// outcome sets bOver. Because the cursor is kept in s_SlidingNowPFIdx, the
						// walk resumes from there on the next frame.
						do
						{
							iXY NextShiftPanelFrameIdx = new iXY( );
							NextShiftPanelFrameIdx.x = m_MAD.Panels[m_MAD.nSlidingPanelID].PanelFrameIdx.x + PFrameIdxShift.x;
							NextShiftPanelFrameIdx.y = m_MAD.Panels[m_MAD.nSlidingPanelID].PanelFrameIdx.y + PFrameIdxShift.y;

							bool bIsPlainPanel = ( m_MAD.Panels[m_MAD.nSlidingPanelID].Dir == PanelDir.PD_None );
							bool bDifNowCell = true;
							bool bIsShiftPanelFrameIdxPos = false;
							bool bGridOut = false;
							bool bIsPuzzleMode = m_MAD.bPuzzleMode;
							bool bIsTouchPanelLinkPanel = ( m_MAD.Panels[m_MAD.nSlidingPanelID].Kind == PanelKind.PK_Link );

							// Uses the same playable rows, 1 to 6, as the grab check.
							if( ( s_SlidingNowPFIdx.x <= ( -1 )) || (s_SlidingNowPFIdx.x >= ( GameDefine.PFRAME_SIZE_X )) 
								|| (s_SlidingNowPFIdx.y <= ( 0 )) || (s_SlidingNowPFIdx.y >= ( 7 )) )
								bGridOut = true;
							if( (s_SlidingNowPFIdx.x == ( m_MAD.Panels[m_MAD.nSlidingPanelID].PanelFrameIdx.x ))
								&& (s_SlidingNowPFIdx.y == ( m_MAD.Panels[m_MAD.nSlidingPanelID].PanelFrameIdx.y )) )
								bDifNowCell = false;
							if( (s_SlidingNowPFIdx.x == ( NextShiftPanelFrameIdx.x )) && (s_SlidingNowPFIdx.y ==  ( NextShiftPanelFrameIdx.y )) )
								bIsShiftPanelFrameIdxPos = true;

							// Only arrow panels (Dir not PD_None) can be pushed, and only while
							// the cursor is on the panel's own cell or exactly on the next cell in
							// its direction. Any other cell ends the slide.
							if( !bIsPlainPanel && ( !bDifNowCell || (bDifNowCell && bIsShiftPanelFrameIdxPos)) )
							{
								// The panel drags freely on screen only outside puzzle mode and
								// only for non-link panels. The position is the start position
								// plus the filtered drag, clamped to limits that depend on screen
								// orientation.
								if( (bIsPuzzleMode == false) && (bIsTouchPanelLinkPanel == false) ) // if not puzzle then slide movement
								{
									if( PFrameIdxShift.x == 0 )
									{
										// UP & DOWN
										m_MAD.SlidingPanelWorldPos.y = m_MAD.SlidingPanelStartPos.y + TouchingPosFlick.y;
										if( this.IsScreenVertical( ) )
										{
											YTmacro.CLAMP_MIN_MAX( ref m_MAD.SlidingPanelWorldPos.y, GameDefine.PFRAME_POS_Y_VER + 84 + 14, GameDefine.PFRAME_POS_Y_VER + 588 );
										}
										else
										{
											YTmacro.CLAMP_MIN_MAX( ref m_MAD.SlidingPanelWorldPos.y, 110, 410 );
										}
									}
									else
									{
										// RIGHT & LEFT
										m_MAD.SlidingPanelWorldPos.x = m_MAD.SlidingPanelStartPos.x + TouchingPosFlick.x;
										if( this.IsScreenVertical( ) )
										{
											YTmacro.CLAMP_MIN_MAX( ref m_MAD.SlidingPanelWorldPos.x, 5, 397 );
										}
										else
										{
											YTmacro.CLAMP_MIN_MAX( ref m_MAD.SlidingPanelWorldPos.x, 10, 250 );
										}
									}
								}


								// When the cursor reaches the next cell, a link panel is released
								// and queued for activation. Off-grid or puzzle-mode moves flip
								// the panel. Any other move push-slides it.
								if( bIsShiftPanelFrameIdxPos )
								{
									bool bAdjust = false;
									if( bIsTouchPanelLinkPanel )
									{
										// touch panel is link panel
										bOver = true;

										m_MAD.Panels[m_MAD.nSlidingPanelID].bSliding = false;
										m_MAD.Panels[m_MAD.nSlidingPanelID].uStayFrameCnt = 0;

										bOnlyClear = true;
										ClearPanelFrameIdx = m_MAD.Panels[m_MAD.nSlidingPanelID].PanelFrameIdx;

										m_MAD.nSlidingPanelID = -1;

										bAdjust = true;

									}
									else if( bGridOut || bIsPuzzleMode )
									{
										bOver = true;
										m_MAD.Panels[m_MAD.nSlidingPanelID].bSliding = false;
										m_MAD.Panels[m_MAD.nSlidingPanelID].uStayFrameCnt = 0;

										bAdjust = PrepareFlippingPanels( m_MAD.nSlidingPanelID );
										m_MAD.nSlidingPanelID = -1;
									}
									else
									{
										bAdjust = PreparePushSlidingPanels( m_MAD.nSlidingPanelID );
									}

 
										
									// A successful action sets bSlidingMoved, which later stops
									// the release from also counting as a tap. A failed action
									// ends the slide.
									if( bAdjust )
									{
										m_MAD.bSlidingMoved = true;
									}
									else
									{
										bOver = true;
									}
								}
							}
							else
							{
								bOver = true;
							}

							if( (s_SlidingNowPFIdx.x == ( s_SlidingDstPFIdx.x )) && (s_SlidingNowPFIdx.y == ( s_SlidingDstPFIdx.y )) )
							{
								bBreak = true;
							}
							else
							{
								iXY DstDif = new iXY( );
								DstDif.x = s_SlidingDstPFIdx.x - s_SlidingNowPFIdx.x;
								DstDif.y = s_SlidingDstPFIdx.y - s_SlidingNowPFIdx.y;
								// Steps one cell per axis toward the destination, so the path can
								// be diagonal. For example, cursor (2,3) with destination (4,1)
								// gives a difference of (2,-2), and the cursor moves to (3,2).
								if( DstDif.x != ( 0 ) ) s_SlidingNowPFIdx.x += DstDif.x / System.Math.Abs( DstDif.x );
								if( DstDif.y != ( 0 ) ) s_SlidingNowPFIdx.y += DstDif.y / System.Math.Abs( DstDif.y );
							}
						}
						while( (!bOver) && (!bBreak) );

						// Ending a slide releases any still-held panel and sets m_bTouchEnd so the
						// eventual release is not read as a tap.
						if( bOver )
						{
							m_bTouchEnd = true;
							if( m_MAD.nSlidingPanelID != ( -1 ) )
							{
								m_MAD.Panels[m_MAD.nSlidingPanelID].bSliding = false;
								m_MAD.Panels[m_MAD.nSlidingPanelID].uStayFrameCnt = 0;
								m_MAD.nSlidingPanelID = -1;

							}
						}
					}
				}



				// While the finger is down, nothing below runs unless a dragged link panel
				// requested activation.
				if( bOnlyClear == false )
				{
					return;
				}

			}

			int nTappedPanelID = -1;

			// A normal tap needs a touch-up with no panel moved and no earlier end to the touch.
			if( bOnlyClear == false )
			{
				if( !m_bTouchUp )
					return;

				if( m_MAD.bSlidingMoved )
				{
					return;
				}

				if( m_bTouchEnd )
					return;

				nTappedPanelID = GetPanelID( ref m_TouchingGrid );
			}
			else
			{
				nTappedPanelID = GetPanelID( ref ClearPanelFrameIdx );
			}

			if( nTappedPanelID == (-1) )
				return;


			if( 0 <= nTappedPanelID )
			{
				if( m_MAD.Panels[nTappedPanelID].bVanishing )
					return;

				// Tapping an arrow panel flips it. Tapping a link panel that is not already
				// linking starts a new chain from that panel.
				switch( m_MAD.Panels[nTappedPanelID].Kind )
				{
					case PanelKind.PK_Arrow:
						PrepareFlippingPanels( nTappedPanelID );
						break;

					case PanelKind.PK_Link:

						if( m_MAD.Panels[nTappedPanelID].bLinking )/* if already linking panel */
						{
							break;
						}
						else
						{
							// Raising this board-wide flag makes LinkPanels process chains from
							// the next call onward.
							m_MAD.bPanelsLinking = true;
							if( m_MAD.bPuzzleMode )
							{
								--m_MAD.nPuzzleStep;
								m_HUD_fPuzzleStepEffAlpha = 1.0f;
								m_HUD_fPuzzleStepEffScale = 1.0f;
							}

							m_MAD.Panels[nTappedPanelID].bLinking = true;
							// The wait timer is the number of frames before the chain tries to
							// spread. The support timer is extra frames LinkPanels can spend
							// retrying when the next cell is temporarily blocked.
							m_MAD.Panels[nTappedPanelID].nLinkingWaitTimer = m_MAD.nPanelLinkingWaitTime;
							m_MAD.Panels[nTappedPanelID].nLinkingSupportTimer = m_MAD.nPanelLinkingSupportTime;
							m_MAD.Panels[nTappedPanelID].nLinkingCnt = 1;
							m_MAD.Panels[nTappedPanelID].nLinkingOverLinkCnt = 0;
							m_MAD.Panels[nTappedPanelID].bLinkMoveEff = true;
							iXY TmpXY = new iXY( );
							GetWorldPosFromPFrameIdx( ref TmpXY, ref m_MAD.Panels[nTappedPanelID].PanelFrameIdx );
							m_MAD.Panels[nTappedPanelID].LinkMoveEffPos.x = TmpXY.x;
							m_MAD.Panels[nTappedPanelID].LinkMoveEffPos.y = TmpXY.y;
							m_MAD.Panels[nTappedPanelID].LinkMoveEffDir = m_MAD.Panels[nTappedPanelID].Dir;


							// Each started chain raises the combo counter. The value is stored on
							// the panel and copied to every panel that later joins the chain.
							++m_MAD.uComboCnt;
							m_MAD.Panels[nTappedPanelID].uComboNum = m_MAD.uComboCnt;



							// Finds the lowest chain ID not used by any active linking panel. When
							// the candidate is found in use, it is incremented and k = -1 restarts
							// the scan at 0. For example, with chains 0 and 1 active, the scan
							// restarts twice and settles on 2.
							int LinkingID = 0;
							for( int k = 0; k < GameDefine.PANEL_MAX; ++k )
							{
								if( !m_MAD.Panels[k].bActive )
									continue;

								if( (m_MAD.Panels[k].bLinking) && (m_MAD.Panels[k].nLinkingID == (LinkingID)) )
								{
									++LinkingID;
									k = -1;
									continue;
								}
							}

							m_MAD.Panels[nTappedPanelID].nLinkingID = LinkingID;




							// A panel that was turning plain stops doing so, and the count of such
							// panels is lowered to match.
							if( m_MAD.Panels[nTappedPanelID].bChangingPlain )
							{
								m_MAD.Panels[nTappedPanelID].bChangingPlain = false;
								--m_MAD.nPlainChangeNum;
							}


							if( m_MAD.bEndlessMode )
							{
								int[] LinkCntParam = { m_MAD.Panels[nTappedPanelID].nLinkingCnt, m_MAD.nPanelLinkingWaitTime, 0 };
								iXY TmpWPos = m_MAD.Panels[nTappedPanelID].WorldPos;
								if( m_MAD.bTutorialMode == true )
									TmpWPos.y += (int)GameDefine.TUTORIAL_SCREEN_ADJ_Y;
								MEF.StartEffect( EffectKind.EK_LinkCounter, TmpWPos, LinkCntParam );
							}

							// The first panel of a chain scores at link count 1, which is table
							// entry 0.
							int nAddScore = (int)( EndlessScoreCalcParamTable.s_EndlessScoreCalcParam.uLinkScorePerPanel * EndlessScoreCalcParamTable.s_EndlessScoreCalcParam.LinkScoreAdjTbl[0] );
							this.AddScore( nAddScore );

							if( m_MAD.Panels[nTappedPanelID].nLinkingCnt > m_MAD.uBestLinkCnt )
								m_MAD.uBestLinkCnt = (uint)(m_MAD.Panels[nTappedPanelID].nLinkingCnt);

							++m_MAD.uMagicStartCnt;
							YTmacro.CLAMP_MAX( ref m_MAD.uMagicStartCnt, 999999999u );

							// From the second chain onward in endless mode, shows a combo counter
							// at a freshly constructed position (shifted in the tutorial) and
							// adjusts parameters by combo.
							if( (m_MAD.bEndlessMode) && (m_MAD.uComboCnt >= 2) )
							{
								int[] ComboCntParam = { (int)(m_MAD.uComboCnt) };
								iXY TmpWPos = new iXY( );
								if( m_MAD.bTutorialMode == true )
									TmpWPos.y += (int)GameDefine.TUTORIAL_SCREEN_ADJ_Y;
								MEF.StartEffect( EffectKind.EK_ComboCounter, TmpWPos, ComboCntParam );

								AdjustParamByCombo( );
							}

							// Each panel that joins a chain counts toward the next level; the
							// counter is floored at 0.
							--m_MAD.nPanelNumForNextLevel_AHEAD;
							YTmacro.CLAMP_MIN( ref m_MAD.nPanelNumForNextLevel_AHEAD, 0 );

							SoundManager.PlaySoundEffet( "link_00" );

						}


						break;
				}
			}
		}


		/// <summary>
		/// Called each frame and does nothing unless a chain is active. For each linking panel
		/// still waiting, it eases the link effect halfway toward the panel per frame (for example,
		/// a gap of 8 becomes 4, then 2) and counts the wait down. At zero, it tries to extend the
		/// chain one cell in the panel's direction.
		/// </summary>
		public void LinkPanels( )
		{
			if( !m_MAD.bPanelsLinking )
				return;

			EffectManager MEF = EffectManager.GetSharedInstance( );

			for( int i = 0; i < GameDefine.PANEL_MAX; ++i )
			{
				if( !m_MAD.Panels[i].bActive )
					continue;

				if( (m_MAD.Panels[i].bLinking) && (m_MAD.Panels[i].nLinkingWaitTimer > 0) )
				{
					m_MAD.Panels[i].LinkMoveEffPos.x += ( m_MAD.Panels[i].WorldPos.x - m_MAD.Panels[i].LinkMoveEffPos.x ) * 0.5f;
					m_MAD.Panels[i].LinkMoveEffPos.y += ( m_MAD.Panels[i].WorldPos.y - m_MAD.Panels[i].LinkMoveEffPos.y ) * 0.5f;

					// Once the effect is within 0.5 (summed over x and y) of the panel, it takes
					// the panel's own direction again.
					if( ( System.Math.Abs( m_MAD.Panels[i].WorldPos.x - m_MAD.Panels[i].LinkMoveEffPos.x )
						+ System.Math.Abs( m_MAD.Panels[i].WorldPos.y - m_MAD.Panels[i].LinkMoveEffPos.y ) ) < 0.5f )
					{
						m_MAD.Panels[i].LinkMoveEffDir = m_MAD.Panels[i].Dir;
					}

					--m_MAD.Panels[i].nLinkingWaitTimer;
					if( m_MAD.Panels[i].nLinkingWaitTimer > 0 )
						continue;



					/* 注目するパネルを決定 */
					{
						bool bBreak = false;
						bool bInactivePanel = false;
						int nPlayEndOfLinkSe = (-1);

						iXY ChkPanelFrameIdx = m_MAD.Panels[i].PanelFrameIdx;
						ShiftPanelIdx( m_MAD.Panels[i].Dir, ref ChkPanelFrameIdx );

						// In puzzle and tutorial modes a chain stops at the board edge. Other
						// modes wrap one axis: stepping left lands on column 4, right on column 0,
						// above row 1 on row 6, and below row 6 on row 1.
						if( (m_MAD.bPuzzleMode) || (m_MAD.bTutorialMode) )
						{
							if( (ChkPanelFrameIdx.x <= ( -1 )) || (ChkPanelFrameIdx.x >= ( GameDefine.PFRAME_SIZE_X )) )
								bBreak = true;
							if( (ChkPanelFrameIdx.y <= ( 0 )) || (ChkPanelFrameIdx.y >= ( 7 )) )
								bBreak = true;
						}
						else
						{
							if( !(ChkPanelFrameIdx.x > ( -1 )) )
								ChkPanelFrameIdx.x = 4;
							else if( !(ChkPanelFrameIdx.x < ( GameDefine.PFRAME_SIZE_X )) )
								ChkPanelFrameIdx.x = 0;
							else if( !(ChkPanelFrameIdx.y > ( 0 )) )
								ChkPanelFrameIdx.y = 6;
							else if( !(ChkPanelFrameIdx.y < ( 7 )) )
								ChkPanelFrameIdx.y = 1;
						}


						// Every path through this loop ends in break, so the body runs at most
						// once; break is used to leave it early.
						while( true )
						{
							if( bBreak )
								break;

							int ChkPanelID = this.GetPanelID( ref ChkPanelFrameIdx );

							// An empty cell ends the chain unless support time remains. In that
							// case one support frame is traded for one more wait frame, and the
							// panel retries on the next call.
							if( ( ChkPanelID <= (-1) ) )
							{
								bBreak = true;

								/***** リミッターへのリンク支援制御 ******/
								if( m_MAD.Panels[i].nLinkingSupportTimer > 0 )
								{
									m_MAD.Panels[i].nLinkingSupportTimer -= 1;
									m_MAD.Panels[i].nLinkingWaitTimer += 1;
									bBreak = false;
								}
								/***** リミッターへのリンク支援制御 ******/

								break;
							}

							// A neighbour that is already linking, or a wall, ends the chain
							// outright. Vanishing, waiting-to-fall, sliding and push-sliding
							// neighbours end it only once support time runs out.
							if( m_MAD.Panels[ChkPanelID].bLinking )
							{
								bBreak = true;
								bInactivePanel = true;
							}
							if( m_MAD.Panels[ChkPanelID].bVanishing )// Don't relay
							{
								bBreak = true;
							}
							if( m_MAD.Panels[ChkPanelID].bWaitingFalling )// Don't relay
							{
								bBreak = true;
							}
							if( m_MAD.Panels[ChkPanelID].Kind == PanelKind.PK_Wall )// relay END
							{
								bBreak = true;
								bInactivePanel = true;
							}

							if( m_MAD.Panels[ChkPanelID].bSliding )
							{
								bBreak = true;
							}
							if( m_MAD.Panels[ChkPanelID].bPushSliding )
							{
								bBreak = true;
							}

							if( bBreak )
							{
								/***** リミッターへのリンク支援制御 ******/
								if( ( !bInactivePanel ) && ( m_MAD.Panels[i].nLinkingSupportTimer > 0 ) )
								{
									m_MAD.Panels[i].nLinkingSupportTimer -= 1;
									m_MAD.Panels[i].nLinkingWaitTimer += 1;
									bBreak = false;
								}
								/***** リミッターへのリンク支援制御 ******/

								break;
							}


							// Obstacle, plain and bubble panels take on the chain's direction, so
							// the chain carries on through them in a straight line.
							if( ( m_MAD.Panels[ChkPanelID].Kind == PanelKind.PK_Obstacle ) 
								|| ( m_MAD.Panels[ChkPanelID].Kind == PanelKind.PK_Plain )
								|| ( m_MAD.Panels[ChkPanelID].Kind == PanelKind.PK_Bubble ) )
							{
								m_MAD.Panels[ChkPanelID].Dir = m_MAD.Panels[i].Dir;
							}

							// The neighbour joins the same chain with fresh timers, a link count
							// one higher, and the overlink count carried forward.
							m_MAD.Panels[ChkPanelID].bLinking = true;
							m_MAD.Panels[ChkPanelID].nLinkingWaitTimer = m_MAD.nPanelLinkingWaitTime;
							m_MAD.Panels[ChkPanelID].nLinkingSupportTimer = m_MAD.nPanelLinkingSupportTime;
							m_MAD.Panels[ChkPanelID].nLinkingID = m_MAD.Panels[i].nLinkingID;
							m_MAD.Panels[ChkPanelID].nLinkingCnt = m_MAD.Panels[i].nLinkingCnt + 1;
							m_MAD.Panels[ChkPanelID].nLinkingOverLinkCnt = m_MAD.Panels[i].nLinkingOverLinkCnt;
							m_MAD.Panels[ChkPanelID].bLinkMoveEff = true;
							m_MAD.Panels[ChkPanelID].LinkMoveEffDir = m_MAD.Panels[i].Dir;

							
							iXY TmpIXY = new iXY( );
							TmpIXY.x = 0;
							TmpIXY.y = 0;
							// The neighbour's effect starts one panel size back toward the source
							// panel, so it appears to travel across. For example, in vertical
							// layout, a rightward chain gives an x offset of -PANEL_SIZE_VER.
							ShiftPanelIdx( this.GetOppositePanelDir( m_MAD.Panels[i].Dir ), ref TmpIXY );
							if( this.IsScreenVertical( ) )
							{
								TmpIXY.x = TmpIXY.x * GameDefine.PANEL_SIZE_VER;
								TmpIXY.y = TmpIXY.y * GameDefine.PANEL_SIZE_VER;
							}
							else
							{
								TmpIXY.x = TmpIXY.x * GameDefine.PANEL_SIZE_HEL;
								TmpIXY.y = TmpIXY.y * GameDefine.PANEL_SIZE_HEL;
							}

							m_MAD.Panels[ChkPanelID].LinkMoveEffPos.x = m_MAD.Panels[ChkPanelID].WorldPos.x + TmpIXY.x;
							m_MAD.Panels[ChkPanelID].LinkMoveEffPos.y = m_MAD.Panels[ChkPanelID].WorldPos.y + TmpIXY.y;

							// Hands the moving effect over: only the newest panel in the chain
							// shows it.
							m_MAD.Panels[i].bLinkMoveEff = false;

							// Each link-coloured panel reached raises the overlink count, which
							// multiplies the score of this panel and every later panel in the
							// chain.
							bool bOverLink = ( m_MAD.Panels[ChkPanelID].Color == PanelColor.PC_Link );
							if( bOverLink )
							{
								m_MAD.Panels[ChkPanelID].nLinkingOverLinkCnt++;

								{
									int[] overlinkParam = { (int)(m_MAD.Panels[ChkPanelID].Dir) };
									iXY TmpWPos = m_MAD.Panels[ChkPanelID].WorldPos;
									if( m_MAD.bTutorialMode == true )
										TmpWPos.y += (int)GameDefine.TUTORIAL_SCREEN_ADJ_Y;
									MEF.StartEffect( EffectKind.EK_OverLink, TmpWPos, overlinkParam );

									SoundManager.PlaySoundEffet( "over_link" );
								}
							}



							if( m_MAD.Panels[ChkPanelID].bBumping )
							{
								m_MAD.Panels[ChkPanelID].bBumping = false;
							}

							if( m_MAD.Panels[ChkPanelID].bChangingPlain )
							{
								m_MAD.Panels[ChkPanelID].bChangingPlain = false;
								--m_MAD.nPlainChangeNum;
							}

							m_MAD.Panels[ChkPanelID].uComboNum = m_MAD.Panels[i].uComboNum;

							int CurLinkCnt = m_MAD.Panels[ChkPanelID].nLinkingCnt;

							if( m_MAD.bEndlessMode )
							{
								int[] LinkCntParam = { CurLinkCnt, m_MAD.nPanelLinkingWaitTime, 0 };
								iXY TmpWPos = m_MAD.Panels[ChkPanelID].WorldPos;
								if( m_MAD.bTutorialMode == true )
									TmpWPos.y += (int)GameDefine.TUTORIAL_SCREEN_ADJ_Y;
								MEF.StartEffect( EffectKind.EK_LinkCounter, TmpWPos, LinkCntParam );
							}

							// The link count is capped at the table size so index CurLinkCnt-1
							// stays in range; the effect above still shows the uncapped count.
							// Score = (int)(perPanel * adj[count-1]) * (overlink+1). For example,
							// count 3 with one overlink gives (int)(perPanel * adj[2]) * 2.
							YTmacro.CLAMP_MAX( ref CurLinkCnt, EndlessScoreCalcParamTable.LINK_SCORE_ADJ_TBL_NUM );
							int nAddScore = (int)(EndlessScoreCalcParamTable.s_EndlessScoreCalcParam.uLinkScorePerPanel
											* EndlessScoreCalcParamTable.s_EndlessScoreCalcParam.LinkScoreAdjTbl[CurLinkCnt - 1])
											* (m_MAD.Panels[ChkPanelID].nLinkingOverLinkCnt + 1);
							this.AddScore( nAddScore );

							if( m_MAD.Panels[ChkPanelID].nLinkingCnt > m_MAD.uBestLinkCnt )
								m_MAD.uBestLinkCnt = (uint)(m_MAD.Panels[ChkPanelID].nLinkingCnt);

							--m_MAD.nPanelNumForNextLevel_AHEAD;
							YTmacro.CLAMP_MIN( ref m_MAD.nPanelNumForNextLevel_AHEAD, 0 );

							// The sound choice follows the new link count, capped at 8.
							nPlayEndOfLinkSe = m_MAD.Panels[ChkPanelID].nLinkingCnt;
							YTmacro.CLAMP_MAX( ref nPlayEndOfLinkSe, 8 );

							break;
						}


						// When the chain stops, every active panel sharing its ID starts the
						// vanish animation and leaves the link state. The sound choice becomes 0,
						// which plays nothing. The board-wide flag is cleared only if no linking
						// panel is left.
						if( bBreak )
						{
							int nLinkingID = m_MAD.Panels[i].nLinkingID;
							for( int k = 0; k < GameDefine.PANEL_MAX; ++k )
							{
								if( !m_MAD.Panels[k].bActive )
									continue;

								if( (m_MAD.Panels[k].bLinking) && (m_MAD.Panels[k].nLinkingID == (nLinkingID)) )
								{
									m_MAD.Panels[k].bVanishing = true;
									m_MAD.Panels[k].nVanishingFlashAnmTimer = 18;
									m_MAD.Panels[k].fVanishingFadeAlpha = 1.0f;
									m_MAD.Panels[k].fVanishingScaleAnime = 1.0f;
									m_MAD.Panels[k].nVanishingAnmTimer = GameDefine.PANEL_VANISHING_ANM_TIME;
									m_MAD.Panels[k].nVanishingAnmCnt = 0;
									m_MAD.Panels[k].bLinking = false;
									m_MAD.Panels[k].bLinkMoveEffBumping = true;

									nPlayEndOfLinkSe = 0;
								}
							}

							//リンクしているものが存在するかどうかを再検索
							bool bHit = false;
							for( int k = 0; k < GameDefine.PANEL_MAX; ++k )
							{
								if( !m_MAD.Panels[k].bActive )
									continue;
								if( m_MAD.Panels[k].bLinking )
									bHit = true;
							}
							if( !bHit )
							{
								m_MAD.bPanelsLinking = false;
							}

						}


						// Stays -1 when the chain neither grew nor ended this frame, as when a
						// retry was spent. Counts 1–2, 3–4 and 5–6 share a sound each; 7 and 8
						// have their own.
						if( (nPlayEndOfLinkSe != (-1)) )
						{
							switch( nPlayEndOfLinkSe )
							{
								case 0:
									break;
								case 1:
									SoundManager.PlaySoundEffet( "link_00" );
									break;
								case 2:
									SoundManager.PlaySoundEffet( "link_00" );
									break;
								case 3:
									SoundManager.PlaySoundEffet( "link_02" );
									break;
								case 4:
									SoundManager.PlaySoundEffet( "link_02" );
									break;
								case 5:
									SoundManager.PlaySoundEffet( "link_04" );
									break;
								case 6:
									SoundManager.PlaySoundEffet( "link_04" );
									break;
								case 7:
									SoundManager.PlaySoundEffet( "link_06" );
									break;
								case 8:
									SoundManager.PlaySoundEffet( "link_07" );
									break;
							}
						}

					}
				}
			}
		}



		/// <summary>
		/// Each flip slot holds a pair of entries; an entry is free when its panel ID is -1. Every
		/// frame, each used entry eases halfway toward its target and counts its timer down. When
		/// the timer reaches 0, the panel's world position, frame cell, temporary cell and
		/// PanelFrame entry are set to the target cell, and the entry is freed.
		/// </summary>
		public void FlipPanels( )
		{
			if( !m_MAD.bPanelsFlipping )
				return;


			int nFlippingCnt = 0;

			for( int i = 0; i < GameDefine.PANEL_FLIPPING_MAX; ++i )
			{
				for( int k = 0; k < 2; ++k )
				{
					if( m_MAD.FlippingPanels[i, k].nPanelID == ( -1 ) )
						continue;


					m_MAD.FlippingPanels[i, k].NowPos.x += ( m_MAD.FlippingPanels[i, k].NxtPos.x - m_MAD.FlippingPanels[i, k].NowPos.x ) * 0.5f;
					m_MAD.FlippingPanels[i, k].NowPos.y += ( m_MAD.FlippingPanels[i, k].NxtPos.y - m_MAD.FlippingPanels[i, k].NowPos.y ) * 0.5f;

					--m_MAD.FlippingPanels[i, k].nTimer;
					if( m_MAD.FlippingPanels[i, k].nTimer == 0 )
					{
						m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].bFlipping = false;
						m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].uStayFrameCnt = 0;

						iXY TmpXY = new iXY( );
						GetWorldPosFromPFrameIdx( ref TmpXY, m_MAD.FlippingPanels[i, k].NxtPanelFrameIdx.x, m_MAD.FlippingPanels[i, k].NxtPanelFrameIdx.y );

						m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].WorldPos.x = TmpXY.x;
						m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].WorldPos.y = TmpXY.y;

						m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].PanelFrameIdx.x = m_MAD.FlippingPanels[i, k].NxtPanelFrameIdx.x;
						m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].PanelFrameIdx.y = m_MAD.FlippingPanels[i, k].NxtPanelFrameIdx.y;
						m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].TmpPanelFrameIdx = m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].PanelFrameIdx;
						m_MAD.PanelFrame[m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].PanelFrameIdx.x, m_MAD.Panels[m_MAD.FlippingPanels[i, k].nPanelID].PanelFrameIdx.y] = m_MAD.FlippingPanels[i, k].nPanelID;

						m_MAD.FlippingPanels[i, k].nPanelID = ( -1 );
					}
					// Entries that finish this frame are still counted, so the board flag clears
					// one frame after the last flip completes.
					++nFlippingCnt;
				}
			}

			if( nFlippingCnt == 0 )
			{
				m_MAD.bPanelsFlipping = false;
			}
		}

		/// <summary>
		/// Starts a flip for each active panel that is both bumping and has a bump reserved.
		/// </summary>
		public void ReservedFlipPanels( )
		{
			for( int i = 0; i < GameDefine.PANEL_MAX; ++i )
			{
				if( !m_MAD.Panels[i].bActive )
					continue;

				if( ( m_MAD.Panels[i].bBumping ) && ( m_MAD.Panels[i].bBumpingReserve ) )
				{
					PrepareFlippingPanels( i );
				}
			}
		}



		/// <summary>
		/// Does nothing in edit mode. First it checks every horizontal window of
		/// PANELS_MATCHING_NUM adjacent cells in playable rows, then every vertical window. Each
		/// matching window marks its panels and queues them to vanish. Windows overlap, so a run
		/// longer than the match length is queued through several windows.
		/// </summary>
		public void JudgeVanishingPanels( )
		{
			if( m_MAD.bPuzzleEditMode )
				return;

			int nMatchNum = GameDefine.PANELS_MATCHING_NUM;
			int[] nPanelIDs = new int[nMatchNum];

			for( int i = 0; i < GameDefine.PFRAME_SIZE_Y; ++i )
			{
				if( i == 0 )
					continue;
				if( i == 7 )
					continue;

				// With a match length of 3, start columns run from 0 to PFRAME_SIZE_X-3, so every
				// window stays inside the row.
				for( int k = 0; k < ( GameDefine.PFRAME_SIZE_X - ( nMatchNum - 1 ) ); ++k )
				{
					for( int m = 0; m < nMatchNum; ++m )
					{
						nPanelIDs[m] = GetPanelID( k + m, i );
					}

					bool bVanishChainEnable = true;
					bool bFlag = CheckMatchedPanels( nPanelIDs, nMatchNum, bVanishChainEnable );
					if( bFlag )
					{
						// We have found same arrow panel.
						for( int z = 0; z < nMatchNum; ++z )
						{
							int nTargetPanelID = nPanelIDs[z];
							m_MAD.Panels[nTargetPanelID].bHorizontallyMatched = true;
						}

						PrepareVanishingPanels( nPanelIDs, nMatchNum );
					}
				}
			}


			for( int k = 0; k < GameDefine.PFRAME_SIZE_X; ++k )
			{
				// Only the window's starting row is checked against rows 0 and 7.
				for( int i = 0; i < GameDefine.PFRAME_SIZE_Y - ( nMatchNum - 1 ); ++i )
				{
					if( i == 0 )
						continue;
					if( i == 7 )
						continue;
					for( int m = 0; m < nMatchNum; ++m )
					{
						nPanelIDs[m] = GetPanelID( k, i + m );
					}

					bool bVanishChainEnable = true;
					bool bFlag = CheckMatchedPanels( nPanelIDs, nMatchNum, bVanishChainEnable );
					if( bFlag )
					{
						// We have found same arrow panel.
						for( int z = 0; z < nMatchNum; ++z )
						{
							int nTargetPanelID = nPanelIDs[z];
							m_MAD.Panels[nTargetPanelID].bVerticallyMatched = true;
						}

						PrepareVanishingPanels( nPanelIDs, nMatchNum );
					}
				}
			}

		}


		public void JudgeVanishingToChangePanels( )
		{
		}


		/// <summary>
		/// Returns true only when every ID is a real panel, and every panel is an arrow or plain
		/// panel that is not sliding, push-sliding, waiting to fall, falling, flipping or part of a
		/// chain (nLinkingID -1). The panels must all share one colour that is not PC_Link. A
		/// failed state check returns at once; a colour mismatch lets the loop finish and then
		/// returns false.
		/// </summary>
		public bool CheckMatchedPanels( int[] pChkPnlId, int nMatchNum, bool bVanishChainEnable )
		{
			for( int i = 0; i < nMatchNum; ++i )
			{
				if( !( pChkPnlId[i] > ( -1 ) ) )
				{
					return false;
				}
			}

			PanelColor ColorBase = PanelColor.PC_None;
			bool bEqualArrows = true;
			for( int i = 0; i < nMatchNum; ++i )
			{
				if( ( m_MAD.Panels[pChkPnlId[i]].Kind != PanelKind.PK_Arrow ) && ( m_MAD.Panels[pChkPnlId[i]].Kind != PanelKind.PK_Plain ) )
					return false;
				if( m_MAD.Panels[pChkPnlId[i]].bSliding )
					return false;
				if( m_MAD.Panels[pChkPnlId[i]].bPushSliding )
					return false;
				if( m_MAD.Panels[pChkPnlId[i]].bWaitingFalling )
					return false;
				if( m_MAD.Panels[pChkPnlId[i]].bFalling )
					return false;
				if( m_MAD.Panels[pChkPnlId[i]].bFlipping )
					return false;
				if( m_MAD.Panels[pChkPnlId[i]].nLinkingID != (-1) )
					return false;

				if( bVanishChainEnable )
				{
					// With chaining enabled, a panel that is vanishing but still flashing (flash
					// timer above 0) can still be matched. Once its flash timer reaches 0, it can
					// no longer join a match.
					if( (m_MAD.Panels[pChkPnlId[i]].bVanishing) && ( m_MAD.Panels[pChkPnlId[i]].nVanishingFlashAnmTimer == 0 ) )
						return false;
				}
				else
				{
				}


				if( m_MAD.Panels[pChkPnlId[i]].Color == PanelColor.PC_Link )
					bEqualArrows = false;

				if( i == 0 )
				{
					ColorBase = m_MAD.Panels[pChkPnlId[i]].Color;
				}
				else
				{
					if( m_MAD.Panels[pChkPnlId[i]].Color != ( ColorBase ) )
					{
						bEqualArrows = false;
					}
				}
			}

			return bEqualArrows;
		}

	}


}
