/*
 * Boot task of the game. ProcAfterCreateTask builds the framework managers and game tasks, gives
 * numbered storage slots their defaults and loads saved values over them. It then settles version,
 * first-boot, launch-count, daily-login and treasure-array state before writing storage once.
 * Update drives the splash fade started at boot and adds one play minute per FPS * 60 frames,
 * while Render draws the splash. Suspend and Terminate save resume data through the MagicArrow
 * task when the resumable flag is set; Suspend returns at once in puzzle mode and otherwise may
 * also raise the pause menu.
 */
using System;

using MagicArrows.Classes.GarsaDex.GameMain;
using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Core;
using MagicArrows.YT.YTClasses.Components;
using MagicArrows.YT.YTClasses.Graphics;
using MagicArrows.Classes.Game;
using MagicArrows.Classes.GarsaDex.GraphicsID;
using MagicArrows.Classes.GarsaDex.Defines;

using MagicArrows.PSMobile;

namespace MagicArrows.Classes.GarsaDex.GameMain
{
	/// <summary>
	/// ゲーム管理クラス.
	/// </summary>
	public class GameMain : YT.YTClasses.Core.YTGameMain
	{
		bool				m_bStartingMessageIsShown;				// Welcome and Updated messages
		bool				m_bGameCenterStarted;					// GameCenter start flag
		bool				m_bResendedGameCenterBackup;			// Resended GameCenter data flag
		bool				m_bGameStopFlg;							// PauseMode flag
		bool				m_bResumableFlg;						// ResumeMode flag
		/// <summary>
		/// Frames since the last counted minute; Update resets it each time it reaches FPS * 60.
		/// </summary>
		uint				m_uAppPlayFrameCnt;						// ゲーム起動中のフレーム数
		/// <summary>
		/// Set in ProcAfterCreateTask; Suspend, SaveAllGameData, LoadAllGameData and GetMagicArrows
		/// use it, so they rely on that call having run.
		/// </summary>
		MagicArrow			m_pMagicArrows;

		public GameMain ()
		{
			InitMembers();
		}
		
		~GameMain ()
		{
			
		}
		
		/// <summary>
		/// The constructor runs InitMembers, and the parent is attached before ProcAfterCreateTask,
		/// so the boot work runs with the task already in the tree.
		/// </summary>
		public static GameMain CreateTask ( YTTask pParentTask )
		{
			GameMain task = new GameMain();
			
			if ( pParentTask != null ) {
				task.SetParent( pParentTask );
			}
			
			task.ProcAfterCreateTask();
			
			return task;
		}
		
		/// <summary>
		/// The base constructor runs first and clears the splash fields; this resets only the flags
		/// and frame counter declared in this class.
		/// </summary>
		void InitMembers ()
		{
			SetName( "GameMain" );
			m_bStartingMessageIsShown = false;
			m_bGameCenterStarted = false;
			m_bResendedGameCenterBackup = false;
			m_bGameStopFlg = false;
			m_bResumableFlg = false;
			m_uAppPlayFrameCnt = 0;
		}

		public override bool ProcAfterCreateTask()
		{
			// Device and storage managers are children of the root task, not of this one, and
			// storage exists before any slot default is set below.
			YTTask rootTask = YTTaskManager.GetRootTask();
			
			YTDeviceManager.CreateTask( rootTask );
			YTStorageManager.CreateTask( rootTask );
			
			YTStorageManager pStrgSg = YTStorageManager.GetSharedInstance();
			
			// Sixty all-false entries, used only as the default for the daily-record slot 8.
			bool [] todaysTreasure = new bool[60];
			
			for ( int i = 0; i < 60; i++ ) {
				todaysTreasure[i] = false;
			}
						
			// Each default takes effect only where the slot is still empty; the bare numbers are
			// the same keys read and written further down (4, 5, 7, 8, 9, 10).
			pStrgSg.SetDefaultUIntToUserSet		( 0, GameDefine.KEY_APP_LAST_APP_VERSION );	// Version
			pStrgSg.SetDefaultBoolToUserSet		( true, GameDefine.KEY_APP_FIRST_BOOT_FLG );	// FirstBootFlg
			
			pStrgSg.SetDefaultFloatToUserSet	( 0.8f, GameDefine.KEY_SETTINGS_MASTER_VOLUME );	// SoundVolume
			pStrgSg.SetDefaultUIntToUserSet		( 0, 3 );		// VisitCnt
			
			pStrgSg.SetDefaultBoolToUserSet		( false, 4 );	// SealingFlgJewel
			pStrgSg.SetDefaultBoolToUserSet		( false, 5 );	// SealingFlgSilver

			pStrgSg.SetDefaultBoolToUserSet			( true, 6 );	// FirstDailyLoginFlg
			pStrgSg.SetDefaultBoolToUserSet			( false, 7 );	// Possibility DailyReward
			pStrgSg.SetDefaultBoolArrayToUserSet	( todaysTreasure, 60, 8 );	// Daily record (60 days)
			pStrgSg.SetDefaultUIntToUserSet			( 0, 9 );		// Today's login count
			pStrgSg.SetDefaultDateToUserSet			( 2012, 1, 1, 0, 0, 0, 10 );	// Login record date
			
			pStrgSg.SetDefaultUIntToUserSet		( 0, 11 );	// Continued login days
			pStrgSg.SetDefaultUIntToUserSet		( 0, 12 );	// Max continued login days

			pStrgSg.SetDefaultDateToUserSet		( 2012, 1, 1, 0, 0, 0, 13 );// Today's longest play date
			pStrgSg.SetDefaultUIntToUserSet		( 0, 14 );	// Today's longest play time(minute)
			pStrgSg.SetDefaultUIntToUserSet		( 0, 15 );	// Whole play count
			
			pStrgSg.SetDefaultUIntToUserSet		( 0, 16 );	// Total number of ranking game
			pStrgSg.SetDefaultUIntToUserSet		( 0, 17 );	// Flower capture count
			pStrgSg.SetDefaultUIntToUserSet		( 0, 18 );	// Total increase of experience
			pStrgSg.SetDefaultUIntToUserSet		( 0, GameDefine.KEY_FUNSTAT_APP_START_COUNT );	// Login count
			pStrgSg.SetDefaultUIntToUserSet		( 0, GameDefine.KEY_FUNSTAT_APP_PLAY_TIME_MINUTE );	// Accumulated playing hours
			pStrgSg.SetDefaultUIntToUserSet		( 0, 21 );	// Acquired diamond
			pStrgSg.SetDefaultUIntToUserSet		( 0, 22 );	// Acquired Tanzanite
			pStrgSg.SetDefaultUIntToUserSet		( 0, 23 );	// Found treasure
			pStrgSg.SetDefaultUIntToUserSet		( 0, 24 );	// Found bonus
			pStrgSg.SetDefaultUIntToUserSet		( 0, 25 );	// Found present
			pStrgSg.SetDefaultUIntToUserSet		( 0, 26 );	// Finished frozen flower
			
			// Loads come after the defaults, so a saved value replaces its default and a slot
			// absent from the save keeps it; LoadUIntALL also brings in the date slots 10 and 13.
			pStrgSg.LoadBoolALL();
			pStrgSg.LoadUIntALL();
			pStrgSg.LoadFloatALL();
			pStrgSg.LoadBytesArrayALL();
			pStrgSg.LoadIntArrayALL();
			
			// The texture manager is created ahead of StartSplashScreenFade, which loads the logo
			// textures through it.
			YTViewManager.CreateTask( rootTask );
			YTTextureManager.CreateTask( rootTask );
			YTTouchManager.CreateTask( rootTask );
			
			// MagicArrow, EffectManager and MenuManager are children of this task, unlike the
			// managers above.
			m_pMagicArrows = MagicArrow.CreateTask( this );
			EffectManager.CreateTask( this );
			MenuManager.CreateTask( this );

			StartSplashScreenFade();
			
			MenuManager pMenuMgSg = MenuManager.GetSharedInstance();
			
			pMenuMgSg.SetDisp( MenuID.MID_MAIN, true );
			
			YTAppMain.SetDispProcBarGraph( true );
			
			// Read after loading, so a saved volume replaces the 0.8 default.
			float fMasterVolume = pStrgSg.GetFloatFromUserSet( GameDefine.KEY_SETTINGS_MASTER_VOLUME );
			SoundManager.SetMasterVolume( fMasterVolume );
			
			bool isUpdate = false;
			uint uSavingVer = pStrgSg.GetUIntFromUserSet( GameDefine.KEY_APP_LAST_APP_VERSION );
			// Example: a fresh save holds the default 0, which differs from 10000, so isUpdate is
			// set; 0 / 100 = 0 and 10000 / 100 = 100 differ, so sealing slots 4 and 5 are cleared.
			// A saved 10001 gives 100 on both sides and only the version is rewritten.
			uint uAppVer = 10000;
			
			if ( uSavingVer != uAppVer ) {
				isUpdate = true;
				
				if ( uSavingVer / 100 != uAppVer / 100 ) {
					pStrgSg.SetBoolToUserSet( false, 4 );		// SealingFlgJewel;
					pStrgSg.SetBoolToUserSet( false, 5 );		// SealingFlgTanzanite;
				}
				
				pStrgSg.SetUIntToUserSet( uAppVer, GameDefine.KEY_APP_LAST_APP_VERSION );
			}
			
			bool bFirstBootFlg = pStrgSg.GetBoolFromUserSet( GameDefine.KEY_APP_FIRST_BOOT_FLG );

			// First boot wins over the update notice, so a fresh install, which also counts as an
			// update, shows only the welcome message; clearing the flag makes later boots skip it.
			if ( bFirstBootFlg ) {
				PopFirstBootMessage();
				pStrgSg.SetBoolToUserSet( false, GameDefine.KEY_APP_FIRST_BOOT_FLG );
			} else if ( isUpdate ) {
				PopUpdatedMessage();
			}

			// Counted on every boot, first boot included.
			pStrgSg.CountUpUIntInUserSet( GameDefine.KEY_FUNSTAT_APP_START_COUNT );

			// Runs after the loads, so it compares the saved login date with today's date.
			CheckDailyRecord();
			
			// Pads a saved daily record shorter than 60 entries: 30 saved entries, for example,
			// are copied to indices 0 to 29 while 30 to 59 stay false. A record of 60 or more is
			// left as it is.
			uint uBoolArrayNum = pStrgSg.GetBoolArrayNumFromUserSet(8);
			
			if ( 60 > uBoolArrayNum ) {

				bool[] bTreasure = new bool[60];

				for ( int i = 0; i < 60; i++ ) {
					bTreasure[i] = false;
				}
				
				for ( int i = 0; i < (int)uBoolArrayNum; i++ ) {
					bTreasure[i] = pStrgSg.GetValueInBoolArrayFromUserSet( i, 8);
				}
				
				pStrgSg.SetBoolArrayToUserSet( bTreasure, 60, 8);
				// Slot 7 is cleared only when the record had to be padded.
				pStrgSg.SetBoolToUserSet ( false, 7 );
			}

			// One write carries the default, version, first-boot, count and padding changes above
			// to persistent memory together.
			pStrgSg.WaitSynchronizedOfUserSet();
			
			return true;
		}
		
		/// <summary>
		/// Does not call the base Reset, so splash phase, alpha and the frame counter keep their
		/// values.
		/// </summary>
		public override bool Reset ()
		{
			m_bGameStopFlg = false;
			m_bResumableFlg = false;
			m_bResendedGameCenterBackup = false;
			
			return true;
		}
		
		/// <summary>
		/// Replaces the base Update, so the fade is advanced here explicitly.
		/// </summary>
		public override bool Update ()
		{
			// The starting-message flag drops on the first frame where no alert is reported as
			// shown.
			if ( m_bStartingMessageIsShown ) {
				if ( !YTAlertMessage.IsMessageShown() ) {
					m_bStartingMessageIsShown = false;
				}
			}
			
			UpdateAllFade();
			
			++m_uAppPlayFrameCnt;

			// With an FPS of 60 this fires every 3600 frames; counted minutes follow frames run,
			// not wall-clock time.
			if ( m_uAppPlayFrameCnt >= YTAppParam.GetFPS() * 60 ) {
				m_uAppPlayFrameCnt = 0;
				
				YTStorageManager pStrgSg = YTStorageManager.GetSharedInstance();
				
				// Changes only the in-memory slot; it reaches persistent memory at the next
				// WaitSynchronizedOfUserSet.
				pStrgSg.CountUpUIntInUserSet( GameDefine.KEY_FUNSTAT_APP_PLAY_TIME_MINUTE );
			}
			
			return true;
		}

		public override bool Render ()
		{
			RenderSplashScreenFade();
			
			return true;
		}
		
		public override void Suspend ()
		{
			MenuManager pMenuMgSg = MenuManager.GetSharedInstance();
			YTStorageManager pStrgSg = YTStorageManager.GetSharedInstance();
			
			// In puzzle mode it returns before saving resume data or writing storage.
			if ( m_pMagicArrows.IsPuzzleMode() ) {
				return;
			}

			if ( GetResumableFlg() ) {
				SaveAllGameData();
			}

			// Storage is written even when no resume data was saved.
			pStrgSg.WaitSynchronizedOfUserSet();
			
			// The pause menu is raised only when no menu is shown, the game is not already stopped
			// and pause is not up; setting the stop flag first makes a second Suspend return
			// early.
			if ( !pMenuMgSg.IsNoDisp() ) {
				return;
			}
			
			if ( GetGameStopFlg() ) {
				return;
			}
			
			if ( pMenuMgSg.IsDisp( MenuID.MID_PAUSE ) ) {
				return;
			}
			
			SetGameStopFlg ( true );
			
			pMenuMgSg.SetDisp ( MenuID.MID_PAUSE, true );
			
			YTAppMain.FireTimer();
		}
		
		public override void Resume ()
		{
			
		}
		
		/// <summary>
		/// Same save-and-write path as Suspend, without the puzzle-mode check or the pause menu.
		/// </summary>
		public override void Terminate ()
		{
			YTStorageManager pStrgSg = YTStorageManager.GetSharedInstance();
			
			if ( GetResumableFlg() ) {
				SaveAllGameData();
			}

			pStrgSg.WaitSynchronizedOfUserSet();
		}
		
		public override void RenderBootBlank ()
		{
			RenderSplashScreenFade();
		}
		
		/// <summary>
		/// The fade starts from alpha 0 at whatever m_iPhase holds, which is 0 after construction
		/// or the base Reset.
		/// </summary>
		public override void StartSplashScreenFade ()
		{
			YTTextureManager.LoadTexture( TextureID.TEX_ID_GAME_LOGO_00, YTdefine.SPLASH_SCREEN_PNG_NAME, false );
			YTTextureManager.LoadTexture( TextureID.TEX_ID_GAME_LOGO_01, YTdefine.HAMSTERLOGO_PNG_NAME, false );
			m_bSplashScreenFade = true;
			
			m_fSplashScreenFadeAlpha = 0.0f;
		}

		/// <summary>
		/// At 1/45 per frame each fade takes about 45 frames. Phase 0 fades in; phases 1 and 2 each
		/// hold full alpha for 91 frames, since m_iWait is incremented before the &gt; 90 test.
		/// Phase 3 fades out, starts the opening BGM once and moves to phase 4, which no case
		/// matches.
		/// </summary>
		public override void UpdateAllFade ()
		{
			float fSplashScreenFadeSpeed = 1.0f / 45.0f;

			if ( m_bSplashScreenFade ) {
				switch( m_iPhase ) {
				case 0:
					m_fSplashScreenFadeAlpha += fSplashScreenFadeSpeed;
					YTmacro.CLAMP_MAX( ref m_fSplashScreenFadeAlpha, 1.0f );
					
					if ( m_fSplashScreenFadeAlpha >= 1.0f ) {
						m_fSplashScreenFadeAlpha = 1.0f;
						// Zeroing the wait here makes phase 1 count from 0; phase 1 zeroes it
						// again for phase 2.
						m_iWait = 0;
						m_iPhase++;
					}
					break;
	
				case 1:
					m_iWait ++;
					if ( m_iWait > 90 ) {
						m_iWait = 0;
						m_iPhase++;
					}
					break;
					
				case 2:
					m_iWait ++;
					if ( m_iWait > 90 ) {
						m_iWait = 0;
						m_iPhase++;
					}
					break;
	
				case 3:
					m_fSplashScreenFadeAlpha -= fSplashScreenFadeSpeed;
					YTmacro.CLAMP_MIN( ref m_fSplashScreenFadeAlpha, 0.0f );
					
					if ( m_fSplashScreenFadeAlpha <= 0.0f ) {
						// Clearing the flag also stops RenderSplashScreenFade and makes
						// IsSplashScreen return false.
						m_bSplashScreenFade = false;
						SoundManager.CreateBGM( "/Application/asset/sound/opening_00.mp3" );
	
						SoundManager.PlayBGM( false );
						m_iPhase++;
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Phases 0 and 1 draw logo 01, and phases 2 and 3 draw logo 00. The first logo fades in
		/// and holds, then the second replaces it at full alpha, holds and fades out.
		/// </summary>
		public override void RenderSplashScreenFade ()
		{
			if ( !m_bSplashScreenFade ) {
				return;
			}
			
			switch( m_iPhase ) {
			case 0:
			case 1:
				Graphic2DSprite.SetSpriteColor	( 1.0f, 1.0f, 1.0f, m_fSplashScreenFadeAlpha );
				// The clip covers a 544 by 960 area from the texture origin and draws it at 0,0 at
				// scale 1.
				YTTextureManager.SetImageClip	( "DEFAULT_01", TextureID.TEX_ID_GAME_LOGO_01, 0.0f, 0.0f, 544.0f, 960.0f, 544.0f, 960.0f );
				YTTextureManager.DrawClippedTexWithID ( "DEFAULT_01", TextureID.TEX_ID_GAME_LOGO_01, 0.0f, 0.0f, 1.0f );
				break;
				
			case 2:
			case 3:
				Graphic2DSprite.SetSpriteColor	( 1.0f, 1.0f, 1.0f, m_fSplashScreenFadeAlpha );
				YTTextureManager.SetImageClip	( "DEFAULT_00", TextureID.TEX_ID_GAME_LOGO_00, 0.0f, 0.0f, 544.0f, 960.0f, 544.0f, 960.0f );
				YTTextureManager.DrawClippedTexWithID ( "DEFAULT_00", TextureID.TEX_ID_GAME_LOGO_00, 0.0f, 0.0f, 1.0f );
				break;
			}
		}
		
		public void SetGameStopFlg ( bool flg )
		{
			m_bGameStopFlg = flg;
		}
		
		public bool	GetGameStopFlg ()
		{
			return m_bGameStopFlg;
		}
		
		public void SetResumableFlg ( bool flg )
		{
			m_bResumableFlg = flg;
		}
		
		public bool	GetResumableFlg ()
		{
			return m_bResumableFlg;
		}
		
		/// <summary>
		/// Checks the resumable flag itself, so even a caller that skips the check saves only while
		/// the flag is set.
		/// </summary>
		public void SaveAllGameData ()
		{
			if ( !GetResumableFlg() ) {
				return;
			}
			
			m_pMagicArrows.SaveResumeData();
		}
		
		public void LoadAllGameData ()
		{
			m_pMagicArrows.LoadResumeData();
		}
		
		public void PopFirstBootMessage ()
		{
			YTAlertMessage.PopAlertMessageLocalized ( "WelcomeDialogTitle", "WelcomeDialogMessage1" );
				
			m_bStartingMessageIsShown = true;
		}
		
		/// <summary>
		/// Each version part is padded to two digits; values 1, 2 and 3 would give "Ver.01.02.03".
		/// That string is used as the raw title, with a localized message key.
		/// </summary>
		public void PopUpdatedMessage ()
		{
			String verstr;
			
			verstr = String.Format( "Ver.{0:00}.{1:00}.{2:00}", YTdefine.YT_VER_110000, YTdefine.YT_VER_001100, YTdefine.YT_VER_000011 );
			
			YTAlertMessage.PopAlertMessageLocalizedMsg ( verstr, "UpdateDialogMessage1" );
			
			m_bStartingMessageIsShown = true;
		}
		
		public void StartGameCenter ()
		{
			if ( m_bGameCenterStarted ) {
				return;
			}
		}
		
		public void ResendGameCenterBackup ()
		{
			if ( !m_bGameCenterStarted ) {
				return;
			}
		}
		
		/// <summary>
		/// Resets only the login count in slot 9, when the saved date in slot 10 differs from today
		/// in year, month or day, and writes storage at once in that case. A date still at its
		/// default, for example, differs from today, so slot 9 becomes 0.
		/// </summary>
		public void CheckDailyRecord ()
		{
			YTDeviceManager pDevMgSg = YTDeviceManager.GetSharedInstance();
			YTStorageManager pStrgSg = YTStorageManager.GetSharedInstance();
			
			uint uStrgDateYear = pStrgSg.GetYearInDateFromUserSet( 10 );
			uint uStrgDateMonth = pStrgSg.GetMonthInDateFromUserSet( 10 );
			uint uStrgDateDay = pStrgSg.GetDayInDateFromUserSet( 10 );
			
			uint uDevDateYear = pDevMgSg.GetDateYear();
			uint uDevDateMonth = pDevMgSg.GetDateMonth();
			uint uDevDateDay = pDevMgSg.GetDateDay();
			
			if ( uStrgDateYear != uDevDateYear || uStrgDateMonth != uDevDateMonth || uStrgDateDay != uDevDateDay ) {
				pStrgSg.SetUIntToUserSet( 0, 9 );
				pStrgSg.WaitSynchronizedOfUserSet();
			}
		}
		
		public MagicArrow GetMagicArrows ()
		{
			return m_pMagicArrows;
		}
		
		/// <summary>
		/// True from StartSplashScreenFade until the phase 3 fade-out ends.
		/// </summary>
		public bool IsSplashScreen ()
		{
			return m_bSplashScreenFade;
		}
	}
}
