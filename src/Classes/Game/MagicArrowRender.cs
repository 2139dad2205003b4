/*
 * Draws one frame of the arrow-panel playfield for the MagicArrow task, in layers: mode
 * background, tutorial and puzzle frames, resting panels, moving link arrows, vanish sparks and
 * flashes, bumping panels, vanish-to-change ghosts, flipping panels, the held sliding panel, then
 * the HUD and a pause dimmer. Every pass reads the shared m_MAD board state (positions, flags and
 * animation parameters) and walks all PANEL_MAX slots or the flipping table. Each sprite is drawn
 * by first registering a clip under a string key with YTTextureManager.SetImageClip and then
 * drawing that key with DrawClippedTexWithID, coloured by the last Graphic2DSprite.SetSpriteColor
 * call, so colour has to be set before each draw. Panels in a bumping, flipping or held-sliding
 * state are skipped in the main pass and drawn by their own later pass, and one pass briefly swaps
 * a panel's kind, direction and colour and then restores them. Render returns false when the field
 * is hidden or not yet set up, and true otherwise.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core.Audio;
using YT = MagicArrows.YT;
using MagicArrows.YT.YTClasses.Core;
using MagicArrows.YT.YTClasses.Graphics;
using MagicArrows.PSMobile;
using MagicArrows.Classes.GarsaDex.Defines;

namespace MagicArrows.Classes.Game
{
	public partial class MagicArrow:YT.YTClasses.Core.YTTask
	{

		public override bool Render()
		{
			// m_Drawed flips on every call: a call that finds it false draws and sets it true, and
			// the next call clears it and returns true at once, so the field is drawn on every
			// other call while each call still reports success.
			if(m_Drawed == false){m_Drawed = true;}
			else{ m_Drawed = false; return true;}

			// pClipKey is reused for every clip; most keys carry the panel index or table
			// position, so each panel and layer registers its own clip.
			String pClipKey;
			MagicArrows.Classes.GarsaDex.GameMain.GameMain pGameMain = MagicArrows.YT.YTClasses.Core.YTAppMain.GetGameMain();

			MenuManager pMenuManager = MenuManager.GetSharedInstance();


			{
				// The field is drawn only when no menu is up, or when one of the listed in-game
				// menus is showing over it; any other menu makes Render return false without
				// drawing anything.
				bool bRender = false;
				if(pMenuManager.IsNoDisp())bRender = true;
				if(pMenuManager.IsDisp(MenuID.MID_PAUSE))bRender = true;
				if(pMenuManager.IsDisp(MenuID.MID_GAME_OVER))bRender = true;
				if(pMenuManager.IsDisp(MenuID.MID_PUZZLE_CLEAR))bRender = true;
				if(pMenuManager.IsDisp(MenuID.MID_PUZZLE_FAILED))bRender = true;
				if(pMenuManager.IsDisp(MenuID.MID_PUZZLE_INSTRUCTION))bRender = true;
				if(pMenuManager.IsDisp(MenuID.MID_PUZZLE_ENDING))bRender = true;
				if(pMenuManager.IsDisp(MenuID.MID_HELP))bRender = true;
				if(!bRender)return false;
			}

			// Until the board has been set up, nothing is drawn and false is returned.
			if(m_MAD.bSettingsDone == false)return false;

			// fPFY is the vertical shift added to every playfield draw in tutorial mode and stays
			// 0 otherwise; the mode backgrounds below do not use it.
			float fPFY = 0.0f;
			if(m_MAD.bTutorialMode){fPFY = GameDefine.TUTORIAL_SCREEN_ADJ_Y;}

			float fAnmScale;
			// Endless mode paints a full-screen rectangle behind the field, black normally, with a
			// pulsing red channel while bPinched is set; puzzle-ending mode draws its ending
			// picture at full colour instead, and other modes draw no background here.
			if(m_MAD.bEndlessMode)
			{
				if(m_MAD.bPinched)
				{
					// fAnmScale doubles as the red level here: 0.4 plus 0.2 × sin keeps it between
					// 0.2 and 0.6, e.g. fPinchedAnmVal of π/2 gives 0.6. It is reset to 1 before
					// it is used as a scale.
					fAnmScale = 0.4f + (float)(System.Math.Sin(m_MAD.fPinchedAnmVal)*0.2f);
					Graphic2DSprite.SetSpriteColor(fAnmScale, 0.0f, 0.0f, 1.0f);
				}
				else
				{
					Graphic2DSprite.SetSpriteColor(0.0f, 0.0f, 0.0f, 1.0f);
				}

				YTTextureManager.SetImageClip("ENDLESS_BG", MagicArrows.Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_RESIDENT_RECT, 0.0f, 0.0f, 544.0f, 960.0f, 32.0f, 32.0f);
				YTTextureManager.DrawClippedTexWithID("ENDLESS_BG", MagicArrows.Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_RESIDENT_RECT, 0.0f, 0.0f, 1.0f);
			}
			else if(m_MAD.bPuzzleEndingMode)
			{
				Graphic2DSprite.SetSpriteColor(1.0f, 1.0f, 1.0f, 1.0f);
				pClipKey = "PUZZLE_ENDING_00_00";
				YTTextureManager.SetImageClip(pClipKey, MagicArrows.Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_UI_PUZZLE_ENDING_MENU_00, 0.0f, 0.0f, 528.0f, 792.0f, 640.0f, 960.0f);
				YTTextureManager.DrawClippedTexWithID(pClipKey, MagicArrows.Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_UI_PUZZLE_ENDING_MENU_00, 0.0f, 70.0f, 1.0f);
			}


			// The frames go down before the panels, so the panels drawn later lie on top of them.
			RenderTutorialFrame();

			RenderPuzzleFrame();


			// Clips are cut at PANEL_SIZE, and the scale PANEL_SIZE_VER / PANEL_SIZE passed to
			// each draw maps such a clip to PANEL_SIZE_VER.
			float fPFPanelSize = GameDefine.PANEL_SIZE;
			float fPFPanelScale = GameDefine.PANEL_SIZE_VER/(float)GameDefine.PANEL_SIZE;


			// Main pass. Bumping, flipping and the held sliding panel are left to their own later
			// passes; vanishing-to-change panels and linked vanishing panels drop out once their
			// flash timer has run down to 0; walls are hidden in puzzle and tutorial modes.
			for(int nPIdx = 0; nPIdx < GameDefine.PANEL_MAX; nPIdx++)
			{
				if(m_MAD.Panels[nPIdx].bActive == false)continue;

				if(m_MAD.Panels[nPIdx].bBumping == true)continue;
				if(m_MAD.Panels[nPIdx].bFlipping == true)continue;
				if(m_MAD.nSlidingPanelID != -1)
				{
					if(m_MAD.nSlidingPanelID == nPIdx)continue;
				}
				if(m_MAD.Panels[nPIdx].bVanishingToChange == true)
				{
					if(m_MAD.Panels[nPIdx].nVanishingFlashAnmTimer == 0){
						continue;
					}
				}
				if(m_MAD.Panels[nPIdx].nLinkingID != -1){
					if(m_MAD.Panels[nPIdx].bVanishing == true)
					{
						if(m_MAD.Panels[nPIdx].nVanishingFlashAnmTimer == 0){
							continue;
						}
					}
				}
				if(m_MAD.bPuzzleMode)
				{
					if(m_MAD.Panels[nPIdx].Kind == PanelKind.PK_Wall)continue;
				}
				if(m_MAD.bTutorialMode)
				{
					if(m_MAD.Panels[nPIdx].Kind == PanelKind.PK_Wall)continue;
				}

				float fRGB = 1.0f;
				float fAlpha = 1.0f;
				Classes.GarsaDex.GraphicsID.TextureID nTexID = Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_None;
				float fU = 0.0f;
				float fV = 0.0f;
				// Fills the texture ID and UV of the panel's base; the UVs are doubled when the
				// clip is cut, as in every panel clip here.
				GetPanelBaseTexIDUV(ref m_MAD.Panels[nPIdx],  ref nTexID, ref fU,  ref fV);
				pClipKey = string.Format("PANELBASE_{0}", nPIdx);

				float fDrawPosX = m_MAD.Panels[nPIdx].WorldPos.x;
				float fDrawPosY = m_MAD.Panels[nPIdx].WorldPos.y;

				// A panel being pushed along is drawn at its animated position rather than its
				// grid slot.
				if(m_MAD.Panels[nPIdx].bPushSliding == true)
				{
					fDrawPosX = m_MAD.Panels[nPIdx].PushSlidingNowPos.x;
					fDrawPosY = m_MAD.Panels[nPIdx].PushSlidingNowPos.y;
				}

				fDrawPosY += fPFY;

				// The opening pop offset is applied in this pass only; the effect passes below
				// ignore it.
				fDrawPosY += m_MAD.fOpeningPopVal;

				// Each of these conditions dims the panel to 0.6 on its own; any one is enough,
				// and no later step raises the brightness again.
				if(m_MAD.bOpeningDemo == true)
				{
					fRGB = 0.6f;
				}


				if(m_MAD.Panels[nPIdx].bWaitingFalling == true || m_MAD.Panels[nPIdx].bFalling == true)
				{
					fRGB = 0.6f;
				}

				if(m_MAD.Panels[nPIdx].bVanishing == true)
				{
					fAlpha = m_MAD.Panels[nPIdx].fVanishingFadeAlpha;
				}


				// In puzzle mode every panel stays dimmed until the puzzle has begun (nPuzzleStep
				// above 0) and no flip, link, vanish or fall is running on the board.
				if(m_MAD.bPuzzleMode == true)
				{
					bool bPanelAnimeDone = true;
					if(m_MAD.nPuzzleStep <= 0)bPanelAnimeDone = false;
					if(m_MAD.bPanelsFlipping == true)bPanelAnimeDone = false;
					if(m_MAD.bPanelsLinking == true)bPanelAnimeDone = false;
					if(m_MAD.bPanelsVanishing == true)bPanelAnimeDone = false;
					if(m_MAD.bPanelsFalling == true)bPanelAnimeDone = false;

					if(bPanelAnimeDone == false)fRGB = 0.6f;
				}

				fAnmScale = 1.0f;
				// A vanishing panel shrinks by fVanishingScaleAnime and its position moves by half
				// the lost size; e.g. scale 0.8 adds 0.1 × PANEL_SIZE_VER to x and subtracts the
				// same from y.
				if(m_MAD.Panels[nPIdx].bVanishing == true)
				{
					fAnmScale = m_MAD.Panels[nPIdx].fVanishingScaleAnime;

					fDrawPosX += GameDefine.PANEL_SIZE_VER * (1.0f - fAnmScale) * 0.5f;
					fDrawPosY -= GameDefine.PANEL_SIZE_VER * (1.0f - fAnmScale) * 0.5f;
				}

				// While the flash timer runs, a vanishing panel is also dimmed, but the fade alpha
				// chosen above is kept.
				if(m_MAD.Panels[nPIdx].bVanishing == true)
				{
					if(m_MAD.Panels[nPIdx].nVanishingFlashAnmTimer > 0)
					{
						fRGB = 0.6f;
					}
				}



				// SetPausedPanelColor is called after the colour is set, so any colour it sets
				// replaces the values just chosen.
				Graphic2DSprite.SetSpriteColor(fRGB, fRGB, fRGB, fAlpha);

				SetPausedPanelColor(ref m_MAD.Panels[ nPIdx ]);

				// In endless mode the base is skipped while the game is stopped, leaving only the
				// arrow; other modes always draw it.
				if( (m_MAD.bEndlessMode == true && pGameMain.GetGameStopFlg() == false)
				 || (m_MAD.bEndlessMode == false))
				{
					YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
					                              GameDefine.PANEL_SIZE * 2.0f, GameDefine.PANEL_SIZE * 2.0f, 0);
					YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
					                                         fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale * fAnmScale);
				}


				// The same locals are reused for the arrow layer, drawn over the base at the same
				// spot.
				GetPanelArrowTexIDUV(ref m_MAD.Panels[nPIdx], ref nTexID, ref fU, ref fV);
				pClipKey = string.Format("PANELARROW_{0}", nPIdx);


				// A panel turning plain pulses: fParam runs 0 to 1, brightness is scaled by 0.3 to
				// 1.0, and the scale 1.5 − 0.65 × (1 − fParam) is capped at 1, so it only dips, to
				// 0.85 at fParam 0, and stays at 1 for fParam above about 0.23. It multiplies any
				// vanish scale already in fAnmScale.
				if(m_MAD.Panels[nPIdx].bChangingPlain == true)
				{
					float fParam = 0.5f + (float)(System.Math.Sin(m_MAD.Panels[ nPIdx ].fChangingPlainAnmParam) * 0.5f);
					fRGB *= 0.3f + fParam * 0.7f;

					Graphic2DSprite.SetSpriteColor(fRGB, fRGB, fRGB, fAlpha);

					float fChangingPlainAnmScaleVal = 1.0f - (1.0f - fParam)*0.65f + 0.5f;
					YT.YTClasses.Defines.YTmacro.CLAMP_MAX(ref fChangingPlainAnmScaleVal, 1.0f);

					fAnmScale *= fChangingPlainAnmScaleVal;

					fDrawPosX += GameDefine.PANEL_SIZE_VER * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
					fDrawPosY -= GameDefine.PANEL_SIZE_VER * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
				}

				// A plain panel that still has a last direction shows its arrow using the stored
				// fChangingPlainAnmScaleVal as scale, brightness factor and alpha together; e.g.
				// 0.5 gives half size, half brightness and alpha 0.5. Vanishing panels keep only
				// their own shrink.
				if(m_MAD.Panels[nPIdx].Kind == PanelKind.PK_Plain)
				{
					if(m_MAD.Panels[nPIdx].LastDir != PanelDir.PD_None)
					{
						if(m_MAD.Panels[nPIdx].bVanishing == false)
						{
							fAnmScale *= m_MAD.Panels[nPIdx].fChangingPlainAnmScaleVal;
							

							fDrawPosX += GameDefine.PANEL_SIZE_VER * (1.0f - m_MAD.Panels[nPIdx].fChangingPlainAnmScaleVal) * 0.5f;
							fDrawPosY -= GameDefine.PANEL_SIZE_VER * (1.0f - m_MAD.Panels[nPIdx].fChangingPlainAnmScaleVal) * 0.5f;


							float fAnmParam = m_MAD.Panels[nPIdx].fChangingPlainAnmScaleVal;
							fRGB *= fAnmParam;
							fAlpha = fAnmParam;

							Graphic2DSprite.SetSpriteColor(fRGB, fRGB, fRGB, fAlpha);
						}
					}	
				}


				// The arrow gets the full combined scale, while the base above got only the vanish
				// shrink, so the changing-plain pulse and the plain-arrow scale affect the arrow
				// alone.
				YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f,
				                              fPFPanelSize, fPFPanelSize, fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);
				YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
				                                      fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale * fAnmScale);
			}


			// Second pass draws the moving link arrow of each panel with bLinkMoveEff, placed 20
			// px right of LinkMoveEffPos and 20 px lower in y, black at 0.8 alpha, or dark red
			// while bumping.
			for(int nPIdx = 0; nPIdx < GameDefine.PANEL_MAX; nPIdx++)
			{
				if(m_MAD.Panels[nPIdx].bActive == false)continue;

				if(m_MAD.Panels[nPIdx].bLinkMoveEff == true)
				{
					float fDrawPosX = m_MAD.Panels[nPIdx].LinkMoveEffPos.x + 20.0f;
					float fDrawPosY = m_MAD.Panels[nPIdx].LinkMoveEffPos.y - 20.0f;

					fDrawPosY += fPFY;

					Graphic2DSprite.SetSpriteColor(0.0f, 0.0f, 0.0f, 0.8f);

					if(m_MAD.Panels[nPIdx].bLinkMoveEffBumping == true)
					{
						Graphic2DSprite.SetSpriteColor(0.5f, 0.0f, 0.0f, 0.8f);
					}

					// The direction picks the arrow's place in the sheet; on bump frame 1 the
					// arrow is nudged 4 px further along its direction, e.g. PD_Right moves it 4
					// px right. Any direction outside the four cases keeps offset 0 and no nudge.
					float fArrowVPos = 0.0f;

					bool bArrowBumping = false;
					if(m_MAD.Panels[nPIdx].bLinkMoveEffBumping == true && m_MAD.Panels[nPIdx].nLinkMoveEffBumpingAnmCnt == 1)bArrowBumping = true;

					switch(m_MAD.Panels[nPIdx].LinkMoveEffDir){
					case PanelDir.PD_Up:
						fArrowVPos = 2.0f * 1;
						if(bArrowBumping == true)fDrawPosY -= 4.0f;
						break;
					case PanelDir.PD_Down:
						fArrowVPos = 2.0f * 33;
						if(bArrowBumping == true)fDrawPosY += 4.0f;
						break;
					case PanelDir.PD_Left:
						fArrowVPos = 2.0f * 65;
						if(bArrowBumping == true)fDrawPosX -= 4.0f;
						break;
					case PanelDir.PD_Right:
						fArrowVPos = 2.0f * 97;
						if(bArrowBumping == true)fDrawPosX += 4.0f;
						break;
					}

					pClipKey = string.Format("LINKMOVEEFFECT_{0}", nPIdx);
					YTTextureManager.SetImageClip(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_PANELS_03, 
					                              194.0f * 2.0f, fArrowVPos * 2.0f, GameDefine.PANEL_SIZE_VER, GameDefine.PANEL_SIZE_VER, GameDefine.PANEL_SIZE * 2.0f, GameDefine.PANEL_SIZE * 2.0f);
					YTTextureManager.DrawClippedTexWithID(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_PANELS_03,
					                                      fDrawPosX, fDrawPosY);
                    System.Console.Write("draw_pos_x {0} draw_pos_y {1}\n",fDrawPosX,fDrawPosY);

					//右とかはみ出たときの処理
					bool bLooped = false;
					// When the arrow has left the frame on one side, a second copy is drawn
					// shifted 490 px across or 588 px in y. The edges come from frame slots (0,0),
					// (4,0), (0,1) and (0,6) plus the tutorial shift, and bLooped lets only the
					// first matching edge apply, so an arrow past a corner wraps on one axis only.
					Classes.GarsaDex.Defines.iXY FrameCornerPos = new Classes.GarsaDex.Defines.iXY();

					GetWorldPosFromPFrameIdx(ref FrameCornerPos, 0, 0);
					FrameCornerPos.y += (int)fPFY;
					if(bLooped == false && fDrawPosX < FrameCornerPos.x)
					{
						bLooped = true;
						fDrawPosX += 490.0f;
					}
					GetWorldPosFromPFrameIdx(ref FrameCornerPos, 4, 0);
					FrameCornerPos.y += (int)fPFY;
					if(bLooped == false && fDrawPosX > FrameCornerPos.x)
					{
						bLooped = true;
						fDrawPosX -= 490.0f;
					}
					
					GetWorldPosFromPFrameIdx(ref FrameCornerPos, 0, 1);
					FrameCornerPos.y += (int)fPFY;
					// The arrow rests 20 px above its panel, so it has passed the top edge once it
					// is 20 px above its rest in row 1, as it has passed the bottom edge once it is
					// 20 px below its rest in row 6.
					if(bLooped == false && fDrawPosY < FrameCornerPos.y - 40.0f)
					{
						bLooped = true;
						fDrawPosY += 588.0f;
					}
					GetWorldPosFromPFrameIdx(ref FrameCornerPos, 0, 6);
					FrameCornerPos.y += (int)fPFY;
					if(bLooped == false && fDrawPosY > FrameCornerPos.y)
					{
						bLooped = true;
						fDrawPosY -= 588.0f;
					}
					
					if(bLooped == true)
					{
						// The wrapped copy is skipped in tutorial mode and whenever its x lands
						// outside −49 to 490.
						if( (m_MAD.bTutorialMode == false)
						 && ( (fDrawPosX > -49.0f)
						   &&(fDrawPosX <  490.0f) ) )
						{
							pClipKey = string.Format("LINKMOVEEFFECT_LOOP_{0}", nPIdx);
							YTTextureManager.SetImageClip(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_PANELS_03, 
							                              194.0f * 2.0f, fArrowVPos * 2.0f, GameDefine.PANEL_SIZE_VER, GameDefine.PANEL_SIZE_VER, GameDefine.PANEL_SIZE * 2.0f, GameDefine.PANEL_SIZE * 2.0f);
							YTTextureManager.DrawClippedTexWithID(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_PANELS_03,
							                                      fDrawPosX,fDrawPosY);
						}
					}
				}
			}
			// The vanish effects are drawn only while the game runs, or while the help menu shows
			// even though it is stopped.
			if(pGameMain.GetGameStopFlg() == false  || pMenuManager.IsDisp(MenuID.MID_HELP))
			{


				// Spark pass, only for vanishing-to-change panels during their flash.
				// nElectricEffAnmCnt of 0 picks the first of two offsets in the sheet and any
				// other value the second; the other offset depends on the match: both directions,
				// vertical only, or horizontal only.
				for(int nPIdx = 0; nPIdx < GameDefine.PANEL_MAX; nPIdx++)
				{
					if(m_MAD.Panels[nPIdx].bActive == false)continue;

					if(m_MAD.Panels[nPIdx].bVanishing == true)
					{
						if(m_MAD.Panels[nPIdx].nVanishingFlashAnmTimer > 0)
						{
							if(m_MAD.Panels[nPIdx].bVanishingToChange == false)continue;

							float fDrawPosX = m_MAD.Panels[nPIdx].WorldPos.x;
							float fDrawPosY = m_MAD.Panels[nPIdx].WorldPos.y;

							fDrawPosY += fPFY;



							float fParam = 1.0f;

							Graphic2DSprite.SetSpriteColor(fParam, fParam, fParam, 1.0f);

							pClipKey = string.Format("MAEFFECT{0}", nPIdx);
							float fVPos = (m_MAD.Panels[nPIdx].nElectricEffAnmCnt == 0) ? 1 * 2.0f : 33 * 2.0f;

							if(m_MAD.Panels[nPIdx].bVerticallyMatched == true && m_MAD.Panels[nPIdx].bHorizontallyMatched == true)
							{
								YTTextureManager.SetImageClip(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_EFF_ELECTRIC_00,
								                              fVPos * 2.0f, 130 * 2.0f, 99.0f, 99.0f, GameDefine.PANEL_SIZE * 2.0f, GameDefine.PANEL_SIZE * 2.0f, 0);
							}
							else if(m_MAD.Panels[nPIdx].bVerticallyMatched == true)
							{
								YTTextureManager.SetImageClip(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_EFF_ELECTRIC_00,
								                              fVPos * 2.0f, 2 * 2.0f, 99.0f, 99.0f, GameDefine.PANEL_SIZE * 2.0f, GameDefine.PANEL_SIZE * 2.0f, 0);
							}
							else if(m_MAD.Panels[nPIdx].bHorizontallyMatched == true)
							{
								YTTextureManager.SetImageClip(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_EFF_ELECTRIC_00,
								                              fVPos * 2.0f, 66 * 2.0f, 99.0f, 99.0f, GameDefine.PANEL_SIZE * 2.0f, GameDefine.PANEL_SIZE * 2.0f, 0);
							}
							// The spark is drawn at WorldPos plus half a panel, moved 17 px in x
							// and −15 px in y.
							YTTextureManager.DrawClippedTexWithID(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_EFF_ELECTRIC_00, 
							                                      fDrawPosX + GameDefine.PANEL_SIZE_VER/2 + 17.0f, fDrawPosY + GameDefine.PANEL_SIZE_VER/2 - 15.0f);
						}
					}
				}
				// The flash pass covers every flashing vanishing panel, not only the to-change
				// ones. All share fVanishingFlashMasterAnmParam, so they pulse together, and 0.7 +
				// 0.5 × sin gives brightness from 0.2 to 1.2.
				for(int nPIdx = 0; nPIdx < GameDefine.PANEL_MAX; nPIdx++)
				{
					if(m_MAD.Panels[nPIdx].bActive == false)continue;

					if(m_MAD.Panels[nPIdx].bVanishing == true)
					{
						if(m_MAD.Panels[nPIdx].nVanishingFlashAnmTimer > 0)
						{
							float fDrawPosX = m_MAD.Panels[nPIdx].WorldPos.x;
							float fDrawPosY = m_MAD.Panels[nPIdx].WorldPos.y;
							
							fDrawPosY += fPFY;
							
							
							
							float fParam = 0.5f + (float)(System.Math.Sin(m_MAD.fVanishingFlashMasterAnmParam) * 0.5f) + 0.2f;
							
							Graphic2DSprite.SetSpriteColor(fParam, fParam, fParam, 1.0f);
							
							pClipKey = string.Format("PANELFLASHEFFECT{0}", nPIdx);
							YTTextureManager.SetImageClip(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_PANELS_00,
							                              0.0f, 384.0f * 2.0f, 132.0f, 132.0f, 160.0f, 160.0f, 0);
							// 132/8 + 2 moves the flash 18.5 px in x and −18.5 px in y from the
							// half-panel point.
							YTTextureManager.DrawClippedTexWithID(pClipKey, Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_GAME_PANELS_00,
							                                      fDrawPosX + GameDefine.PANEL_SIZE_VER/2 + 132.0f/8 + 2.0f,
							                                      fDrawPosY + GameDefine.PANEL_SIZE_VER/2 - 132.0f/8 - 2.0f);
						}
					}
				}
			}



			// Bumping panels, skipped in the main pass, are drawn here pushed along their Dir by
			// the ShiftPanelIdx shift × nBumpingAnmCnt × 6 px, e.g. a shift of 1 at count 3 moves
			// 18 px. No vanish scale applies in this pass.
			for(int nPIdx = 0; nPIdx < GameDefine.PANEL_MAX; nPIdx++)
			{
				if(m_MAD.Panels[nPIdx].bActive == false)continue;
				if(m_MAD.Panels[nPIdx].bBumping == true)
				{
					fAnmScale = 1.0f;

					float fRGB = 1.0f;
					float fAlpha = 1.0f;

					Classes.GarsaDex.GraphicsID.TextureID nTexID = Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_None;
					float fU = 0.0f;
					float fV = 0.0f;
					GetPanelBaseTexIDUV(ref m_MAD.Panels[nPIdx],  ref nTexID, ref fU,  ref fV);

					pClipKey = string.Format("HITPANEL_00_{0}", nPIdx);

					// This white is replaced at once by fRGB and fAlpha, both 1, and then passed
					// through SetPausedPanelColor.
					Graphic2DSprite.SetSpriteColor(1.0f, 1.0f, 1.0f, 1.0f);


					int iShiftX = 0, iShiftY = 0;
					ShiftPanelIdx(m_MAD.Panels[nPIdx].Dir, ref iShiftX, ref iShiftY);


					float fDrawPosX = m_MAD.Panels[nPIdx].WorldPos.x + iShiftX * m_MAD.Panels[nPIdx].nBumpingAnmCnt * 6;
					float fDrawPosY = m_MAD.Panels[nPIdx].WorldPos.y + iShiftY * m_MAD.Panels[nPIdx].nBumpingAnmCnt * 6;

					fDrawPosY += fPFY;

					Graphic2DSprite.SetSpriteColor(fRGB, fRGB, fRGB, fAlpha);
					SetPausedPanelColor(ref m_MAD.Panels[ nPIdx ]);


					YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
					                              fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);
					YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
					                                      fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale);

					GetPanelArrowTexIDUV(ref m_MAD.Panels[nPIdx], ref nTexID, ref fU, ref fV);
					pClipKey = string.Format("HITPANEL_01_{0}", nPIdx);

					// The arrow is drawn in full white; the changing-plain branch below changes
					// only its scale and position.
					Graphic2DSprite.SetSpriteColor(1.0f, 1.0f, 1.0f, 1.0f);

					YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
													fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);

					if(m_MAD.Panels[nPIdx].bChangingPlain == true)
					{
						float fParam = 0.5f + (float)(System.Math.Sin(m_MAD.Panels[ nPIdx ].fChangingPlainAnmParam) * 0.5f);
						fRGB *= 0.3f + fParam * 0.7f;

						float fChangingPlainAnmScaleVal = 1.0f - (1.0f - fParam)*0.65f + 0.5f;
						YT.YTClasses.Defines.YTmacro.CLAMP_MAX(ref fChangingPlainAnmScaleVal, 1.0f);
						fAnmScale *= fChangingPlainAnmScaleVal;

						fDrawPosX += GameDefine.PANEL_SIZE_VER * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
						fDrawPosY += GameDefine.PANEL_SIZE_VER * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
					}
					YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
					                                       fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale * fAnmScale);
				}
			}

			// Vanish-to-change pass, only for leader panels and only once the flash timer is 0, so
			// it begins where the flash ends. Up to 11 base copies at 0.4 alpha are drawn at
			// VanishingToChangeEffWorldPos; an entry with negative x is skipped.
			for(int nPIdx = 0; nPIdx < GameDefine.PANEL_MAX; nPIdx++)
			{
				if(m_MAD.Panels[nPIdx].bActive == false)continue;

				if(m_MAD.Panels[nPIdx].bVanishingToChange == false)continue;
				if(m_MAD.Panels[nPIdx].bVanishingToChangeLeaderPanel == false)continue;//Bomb消しは処理スルー

				if(m_MAD.Panels[nPIdx].nVanishingFlashAnmTimer > 0)continue;

				Graphic2DSprite.SetSpriteColor(1.0f, 1.0f, 1.0f, 0.4f);

				for(int i=0; i<11; ++i)
				{
					if(m_MAD.Panels[nPIdx].VanishingToChangeEffWorldPos[ i ].x < 0.0f)continue;//-1.0fだったらスルー

					//drawing effect
					Classes.GarsaDex.GraphicsID.TextureID nTexID = Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_None;
					float fU = 0.0f;
					float fV = 0.0f;
					GetPanelBaseTexIDUV(ref m_MAD.Panels[nPIdx],  ref nTexID, ref fU,  ref fV);

					pClipKey = string.Format("VANISHEFFECT_{0}_{1}",nPIdx, i);

					YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
					                               fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);
					
					float fDrawPosX = m_MAD.Panels[nPIdx].VanishingToChangeEffWorldPos[ i ].x;
					float fDrawPosY = m_MAD.Panels[nPIdx].VanishingToChangeEffWorldPos[ i ].y;
					
					fDrawPosY += fPFY;
					
					YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
					                                       fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale);
				}

				//arrow

				PanelKind tmpKind = m_MAD.Panels[nPIdx].Kind;
				PanelDir tmpDir = m_MAD.Panels[nPIdx].Dir;
				PanelColor tmpColor = m_MAD.Panels[nPIdx].Color;
				// Kind, Dir and Color are set to link values so GetPanelArrowTexIDUV returns the
				// link arrow, with NextDir used when Dir is none; the values saved just above are
				// written back after the draw.
				m_MAD.Panels[nPIdx].Kind = PanelKind.PK_Link;
				if(m_MAD.Panels[nPIdx].Dir == PanelDir.PD_None)m_MAD.Panels[nPIdx].Dir = m_MAD.Panels[nPIdx].NextDir;
				m_MAD.Panels[nPIdx].Color = PanelColor.PC_Link;

				Classes.GarsaDex.GraphicsID.TextureID nTexID2 = Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_None;
				float fU2 = 0.0f;
				float fV2 = 0.0f;
				GetPanelArrowTexIDUV(ref m_MAD.Panels[nPIdx], ref nTexID2, ref fU2, ref fV2);

				pClipKey = string.Format("VANISHEFFECT2_{0}_{1}",nPIdx, nTexID2);
				YTTextureManager.SetImageClip(pClipKey, nTexID2, fU2 * 2.0f, fV2 * 2.0f,
				                               fPFPanelSize, fPFPanelSize, fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);

				float fArrowDrawPosX = m_MAD.Panels[nPIdx].WorldPos.x;
				float fArrowDrawPosY = m_MAD.Panels[nPIdx].WorldPos.y;
				
				fArrowDrawPosY += fPFY;
				
				// The arrow fades with fVanishingToChangeFadeAlpha at the panel's own grid
				// position, not at the ghost positions.
				Graphic2DSprite.SetSpriteColor(1.0f, 1.0f, 1.0f, m_MAD.Panels[nPIdx].fVanishingToChangeFadeAlpha );
				YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID2, fArrowDrawPosX + GameDefine.PANEL_SIZE_VER/2,
				                                       fArrowDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale);
				m_MAD.Panels[nPIdx].Kind = tmpKind;
				m_MAD.Panels[nPIdx].Dir = tmpDir;
				m_MAD.Panels[nPIdx].Color = tmpColor;
			}



			// Flipping pass: each line holds two sides, and side 1 is drawn before side 0 so side
			// 0 lies on top; empty slots (nPanelID −1) and panels marked sliding are skipped.
			if(m_MAD.bPanelsFlipping == true)
			{
				for(int nLine = 0; nLine < GameDefine.PANEL_FLIPPING_MAX; ++nLine)
				{
					for(int nSide = 1; nSide >= 0; nSide--)
					{
						if(m_MAD.FlippingPanels[ nLine, nSide ].nPanelID == -1)continue;

						if(m_MAD.Panels[m_MAD.FlippingPanels[ nLine, nSide ].nPanelID].bSliding == true)continue;

						float fRGB = 0.6f;
						float fAlpha = 1.0f;

						Classes.GarsaDex.GraphicsID.TextureID nTexID = Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_None;
						float fU = 0.0f;
						float fV = 0.0f;
						GetPanelBaseTexIDUV(ref m_MAD.Panels[m_MAD.FlippingPanels[ nLine, nSide ].nPanelID],  ref nTexID, ref fU,  ref fV);

						pClipKey = string.Format("CHANGEEFFECT_{0}_{1}", nLine, nSide);

						// This white is replaced by the 0.6 grey before the draw, so flipping
						// bases are dimmed before SetPausedPanelColor sees them.
						Graphic2DSprite.SetSpriteColor(1.0f, 1.0f, 1.0f, 1.0f);

						YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
						                              fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);

						float fDrawPosX = m_MAD.FlippingPanels[ nLine, nSide ].NowPos.x;
						float fDrawPosY = m_MAD.FlippingPanels[ nLine, nSide ].NowPos.y;

						fDrawPosY += fPFY;


						Graphic2DSprite.SetSpriteColor(fRGB, fRGB, fRGB, fAlpha);

						SetPausedPanelColor(ref m_MAD.Panels[ m_MAD.FlippingPanels[ nLine, nSide ].nPanelID]);

						YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
						                                      fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale);


						// A flipping panel past an edge is drawn a second time shifted by 5 ×
						// PANEL_SIZE_VER in x or 6 × PANEL_SIZE_VER in y; unlike the link arrow,
						// several checks can apply at once, so a panel past a corner shifts on
						// both axes. The right edge is fixed at x 397.
						bool bLooped = false;
						float fLoopedDrawPosX = fDrawPosX;
						float fLoopedDrawPosY = fDrawPosY;

						if(m_MAD.FlippingPanels[ nLine, nSide ].NowPos.x < GameDefine.PFRAME_POS_X_VER)
						{
							fLoopedDrawPosX += 5*GameDefine.PANEL_SIZE_VER;
							bLooped = true;
						}
						if(m_MAD.FlippingPanels[ nLine, nSide ].NowPos.x > 397.0f)
						{
							fLoopedDrawPosX -= 5*GameDefine.PANEL_SIZE_VER;
							bLooped = true;
						}
						if(m_MAD.FlippingPanels[ nLine, nSide ].NowPos.y < GameDefine.PFRAME_POS_Y_VER+GameDefine.PANEL_SIZE_VER)
						{
							fLoopedDrawPosY += 6*GameDefine.PANEL_SIZE_VER;
							bLooped = true;
						}
						if(m_MAD.FlippingPanels[ nLine, nSide ].NowPos.y > GameDefine.PFRAME_POS_Y_VER+6*GameDefine.PANEL_SIZE_VER)
						{
							fLoopedDrawPosY -= 6*GameDefine.PANEL_SIZE_VER;
							bLooped = true;
						}
						if(bLooped == true)
						{
							pClipKey = string.Format("CHANGEEFFECT_{0}_{1}_looped", nLine, nSide);

							YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
							                              fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);
							YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fLoopedDrawPosX + GameDefine.PANEL_SIZE_VER/2,
							                                      fLoopedDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale);
						}

						// The arrow is drawn in the colour last set for the base unless it is
						// changing plain; its wrapped copy takes the pulsed scale but keeps the
						// looped position without the pulse offset.
						GetPanelArrowTexIDUV(ref m_MAD.Panels[m_MAD.FlippingPanels[ nLine, nSide ].nPanelID], ref nTexID, ref fU, ref fV);

						pClipKey = string.Format("CHANGEEFFECT2_{0}_{1}", nLine, nSide);
						YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
														fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);

						fAnmScale = 1.0f;
						if(m_MAD.Panels[m_MAD.FlippingPanels[ nLine, nSide ].nPanelID].bChangingPlain == true)
						{
							float fParam = 0.5f + (float)(System.Math.Sin(m_MAD.Panels[ m_MAD.FlippingPanels[ nLine, nSide ].nPanelID ].fChangingPlainAnmParam) * 0.5f);
							fRGB *= 0.3f + fParam * 0.7f;

							Graphic2DSprite.SetSpriteColor(fRGB, fRGB, fRGB, fAlpha);

							float fChangingPlainAnmScaleVal = 1.0f - (1.0f - fParam)*0.65f + 0.5f;
							YT.YTClasses.Defines.YTmacro.CLAMP_MAX(ref fChangingPlainAnmScaleVal, 1.0f);

							fAnmScale *= fChangingPlainAnmScaleVal;

							fDrawPosX += GameDefine.PANEL_SIZE_VER * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
							fDrawPosY -= GameDefine.PANEL_SIZE_VER * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
						}

						YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
						                                       fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale * fAnmScale);

						if(bLooped == true)
						{
							pClipKey = string.Format("CHANGEEFFECT2_{0}_{1}_looped", nLine, nSide);
							YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
							                              fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);
							YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fLoopedDrawPosX + GameDefine.PANEL_SIZE_VER/2,
							                                      fLoopedDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale * fAnmScale);
						}
					}
				}
			}
			// The held panel is drawn after the other panels at 1.3× scale, so it lies over the
			// board. fOfsPos is half the extra size, 0.15 × the panel size, taken off x and added
			// to y.
			if(m_MAD.nSlidingPanelID != -1)
			{
				float fAlpha = 1.0f;

				float fRGB = 1.0f;
				float fSlideScale = 1.3f;

				Classes.GarsaDex.GraphicsID.TextureID nTexID = Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_None;
				float fU = 0.0f;
				float fV = 0.0f;
				GetPanelBaseTexIDUV(ref m_MAD.Panels[m_MAD.nSlidingPanelID],  ref nTexID, ref fU,  ref fV);

				pClipKey = string.Format("SLIDINGPANEL_00");

				Graphic2DSprite.SetSpriteColor(1.0f, 1.0f, 1.0f, 1.0f);

				YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
				                               fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);

				float fOfsPos;

				if(IsScreenVertical() == true)
				{
					fOfsPos = (GameDefine.PANEL_SIZE_VER * fSlideScale - GameDefine.PANEL_SIZE_VER)/2;
				}
				else
				{
					fOfsPos = (fPFPanelSize * fSlideScale - fPFPanelSize)/2;
				}

				float fDrawPosX = m_MAD.SlidingPanelWorldPos.x - fOfsPos;
				float fDrawPosY = m_MAD.SlidingPanelWorldPos.y + fOfsPos;

				fDrawPosY += fPFY;

				Graphic2DSprite.SetSpriteColor(fRGB, fRGB, fRGB, fAlpha);

				SetPausedPanelColor(ref m_MAD.Panels[ m_MAD.nSlidingPanelID]);

				YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
				                                       fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale * fSlideScale);

				GetPanelArrowTexIDUV(ref m_MAD.Panels[m_MAD.nSlidingPanelID], ref nTexID, ref fU, ref fV);

				pClipKey = string.Format("SLIDINGPANEL_01");

				Graphic2DSprite.SetSpriteColor(1.0f, 1.0f, 1.0f, 1.0f);
				
				YTTextureManager.SetImageClip(pClipKey, nTexID, fU * 2.0f, fV * 2.0f, fPFPanelSize, fPFPanelSize,
				                               fPFPanelSize * 2.0f, fPFPanelSize * 2.0f, 0);
				fAnmScale = 1.0f;
				// The pulse offset uses PANEL_SIZE_VER on a vertical screen and PANEL_SIZE_HEL
				// otherwise; the final scale multiplies panel scale, the 1.3 slide scale and the
				// pulse.
				if(m_MAD.Panels[m_MAD.nSlidingPanelID].bChangingPlain == true)
				{
					float fParam = 0.5f + (float)(System.Math.Sin(m_MAD.Panels[ m_MAD.nSlidingPanelID ].fChangingPlainAnmParam) * 0.5f);
					fRGB *= 0.3f + fParam * 0.7f;

					Graphic2DSprite.SetSpriteColor(fRGB, fRGB, fRGB, fAlpha);

					float fChangingPlainAnmScaleVal = 1.0f - (1.0f - fParam)*0.65f + 0.5f;
					YT.YTClasses.Defines.YTmacro.CLAMP_MAX(ref fChangingPlainAnmScaleVal, 1.0f);

					fAnmScale *= fChangingPlainAnmScaleVal;

					if(IsScreenVertical() == true)
					{
						fDrawPosX += GameDefine.PANEL_SIZE_VER * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
						fDrawPosY += GameDefine.PANEL_SIZE_VER * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
					}
					else
					{
						fDrawPosX += GameDefine.PANEL_SIZE_HEL * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
						fDrawPosY += GameDefine.PANEL_SIZE_HEL * (1.0f - fChangingPlainAnmScaleVal) * 0.5f;
					}
				}

				YTTextureManager.DrawClippedTexWithID(pClipKey, nTexID, fDrawPosX + GameDefine.PANEL_SIZE_VER/2,
				                                       fDrawPosY + GameDefine.PANEL_SIZE_VER/2, fPFPanelScale * fSlideScale * fAnmScale);
			}



			// The HUD goes over the field; then, while stopped outside tutorial mode, a
			// full-screen black rectangle at 0.8 alpha dims everything drawn before it.
			RenderHUD();

			if(pGameMain.GetGameStopFlg() == true)
			{
				if(m_MAD.bTutorialMode == false)
				{
					Graphic2DSprite.SetSpriteColor(0.0f, 0.0f, 0.0f, 0.8f);

					YTTextureManager.SetImageClip("HUD_PAUSE", Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_RESIDENT_RECT, 0.0f, 0.0f, 544.0f, 960.0f, 32.0f, 32.0f);
					YTTextureManager.DrawClippedTexWithID("HUD_PAUSE", Classes.GarsaDex.GraphicsID.TextureID.TEX_ID_RESIDENT_RECT, 0.0f, 0.0f, 1.0f);
				}
			}

			// true is returned both here and on the skipped alternate call at the top.
			return true;
		}
	}
}
