/*
 * Drives the application's lifecycle through static methods. boot creates the GameMain task under
 * the task manager's root and starts the frame timer at the configured FPS. Each mainLoop call
 * runs one frame of update, prerender, render and postrender, timing each phase and counting
 * frames. suspend and resume halt and restart the game task, all sound and the timer together, and
 * terminate forwards to the game task. State lives in static fields shared by these calls: init
 * resets the timings, flags and frame count, and surface events are handed to the view manager.
 */
using MagicArrows;
using MagicArrows.Classes.GarsaDex.GameMain;
using MagicArrows.YT.YTClasses.Components;
using MagicArrows.YT.YTClasses.Graphics;
using MagicArrows.PSMobile;
using MagicArrows.Util;
using Sce.PlayStation.Core;

namespace MagicArrows.YT.YTClasses.Core
{
	public class YTAppMain
	{
		public YTAppMain()
		{
		}

		public static int clock()
		{
			return 0;
		}

		/// <summary>
		/// Runs InitMembers once, guarded by bInitialized, and returns the single instance created
		/// when the class loads.
		/// </summary>
		public static YTAppMain GetSharedInstance()
		{
			if (bInitialized == false) {
				SharedInstance.InitMembers ();
				bInitialized = true;
			}
			return SharedInstance;
		}

		public static bool SetGameMain(GameMain pGameMain)
		{
			GetSharedInstance ();
			// A null game is rejected with false, and any game stored earlier is kept.
			if (pGameMain == null)
				return false;
			m_pGameMain = pGameMain;
			return true;
		}

		public static GameMain GetGameMain()
		{
			GetSharedInstance ();
			return m_pGameMain;
		}

		public static bool IsSuspended()
		{
			return m_bSuspended;
		}

		public static uint GetFrameCnt()
		{
			return m_uFrameCnt;
		}

		public static void SetDispProcBarGraph(bool bDisp)
		{
			GetSharedInstance ();
		}

		public void InitMembers()
		{
		}

		public static void init()
		{
			m_bProcBarGraphShown = false;
			m_fProcTime_update1 = 0;
			m_fProcTime_update2 = 0;
			m_fProcTime_render1 = 0;
			m_fProcTime_render2 = 0;
			m_fProcTime_render3 = 0;
			m_bAppStarted = false;
			m_bSuspended = false;
			m_uFrameCnt = 0;
		}

		public static void boot()
		{
			YTTask pRootTask = YTTaskManager.GetRootTask();
			// The game becomes a child of the root task, so the per-frame task traversal updates
			// and renders it.
			GameMain pGameMain = GameMain.CreateTask( pRootTask );
			SetGameMain( pGameMain );

			int nFPS = YTAppParam.GetFPS();
			GameTimer pGameTimer = GameTimer.GetInstance ();
			pGameTimer.SetTimerWithFPS( nFPS );
		}

		public static void mainLoop()
		{
			// Ticks divided by CLOCKS_PER_SEC give seconds; the differences between these reads
			// become the five phase durations drawn by renderProcBarGraph.
			double proc_start = (double)clock() / CLOCKS_PER_SEC;

			mainUpdate();

			double proc_end1 = (double)clock() / CLOCKS_PER_SEC;

			// Read straight after proc_end1 with nothing in between, so m_fProcTime_update2
			// measures only the gap between the two reads.
			double before_render = (double)clock() / CLOCKS_PER_SEC;

			YTViewManager.Prerender();

			double proc_end2 = (double)clock() / CLOCKS_PER_SEC;

			mainRender();

			double after_render = (double)clock() / CLOCKS_PER_SEC;

			YTViewManager.Postrender();

			double proc_end3 = (double)clock() / CLOCKS_PER_SEC;

			m_fProcTime_update1 = (float)(proc_end1-proc_start);
			m_fProcTime_update2 = (float)(before_render-proc_end1);

			m_fProcTime_render1 = (float)(proc_end2-before_render);
			m_fProcTime_render2 = (float)(after_render-proc_end2);
			m_fProcTime_render3 = (float)(proc_end3-after_render);

			// As a uint this wraps to 0 after 4294967295 frames.
			m_uFrameCnt++;

			// The splash fade starts after the first full frame has been updated and rendered;
			// init clears m_bAppStarted, so the fade would fire again after another init.
			if( m_bAppStarted == false ){
				SplashFadeStart();
			}

			m_bAppStarted = true;
		}

		public static void mainUpdate()
		{
			YTTaskManager.UpdateAllTasks();
		}

		public static void mainRender()
		{
			YTTaskManager.RenderAllTasks();
			// Draws the timing bar after every task has rendered; it returns at once unless
			// m_bProcBarGraphShown is set.
			renderProcBarGraph();
		}

		public static void suspend()
		{
			//とりあえずすぐに一時停止する.
			GameMain pGameMain = GetGameMain();
			// GetGameMain gives null if SetGameMain was never called, as before boot, hence the
			// check.
			if( pGameMain != null ) pGameMain.Suspend();

			SoundManager.PauseAllSound ();
			GameTimer pGameTimer = GameTimer.GetInstance();
			pGameTimer.StopTimer();

			m_bSuspended = true;
		}

		public static void resume()
		{
			//*ファイルシステム未実装なので起動時のFPS
			int nFPS = YTAppParam.GetFPS();
			// The timer restarts at YTAppParam's startup FPS, replacing any rate set earlier
			// through SetTimer or SetTimerWithFPS.
			GameTimer pGameTimer = GameTimer.GetInstance();
			pGameTimer.SetTimerWithFPS( nFPS );

			GameMain pGameMain = GetGameMain();
			if( pGameMain != null ) pGameMain.Resume();

			SoundManager.UnpauseAllSound ();

			m_bSuspended = false;
		}

		public static void terminate()
		{
			GameMain pGameMain = GetGameMain();
			if( pGameMain != null ) pGameMain.Terminate();
		}

		public static void SetTimer(long lInterval)
		{
			// A zero or negative interval is ignored and the running timer is left as it was.
			if( lInterval <= 0.0f ) return;
			GameTimer pGameTimer = GameTimer.GetInstance();
			// The timer is stopped before the new interval is stored in m_lTimeInterval and
			// applied.
			pGameTimer.StopTimer();
			m_lTimeInterval = lInterval;
			pGameTimer.SetTimer( m_lTimeInterval );
		}

		public static void SetTimerWithFPS(int nFPS)
		{
			// A zero or negative FPS is ignored and leaves the timer unchanged.
			if( nFPS <= 0 ) return;
			GameTimer pGameTimer = GameTimer.GetInstance();
			pGameTimer.SetTimerWithFPS( nFPS );
		}

		public static void StopTimer()
		{
			GameTimer pGameTimer = GameTimer.GetInstance();
			pGameTimer.StopTimer();
		}

		public static void FireTimer()
		{
			GameTimer pGameTimer = GameTimer.GetInstance();
			pGameTimer.FireTimer();
		}

		public static void renderProcBarGraph()
		{
			if( m_bProcBarGraphShown == false ) return;

			// Bars sit at y 20; the 4-high background spans 100 units, the width one whole frame
			// takes, and 2-high phase segments lie over it from left to right.
			float baseline = 20.0f;
			int nFPS = YTAppParam.GetFPS();
			float frame_time = 1.0f/nFPS;
			// Phase seconds divided by the frame time give its share of the frame. At 30 FPS
			// frame_time is about 0.0333, so a 0.01 s update gives rate 0.3 and width 30.
			float rate_update1	= m_fProcTime_update1/frame_time;
			float rate_update2	= m_fProcTime_update2/frame_time;
			float rate_render1	= m_fProcTime_render1/frame_time;
			float rate_render2	= m_fProcTime_render2/frame_time;
			float rate_render3	= m_fProcTime_render3/frame_time;
			float total_rate	= (rate_update1+rate_update2+rate_render1+rate_render2+rate_render3);
			float p_update1		= 100.0f*rate_update1;
			float p_update2		= 100.0f*rate_update2;
			float p_render1		= 100.0f*rate_render1;
			float p_render2		= 100.0f*rate_render2;
			float p_render3		= 100.0f*rate_render3;

			// The background turns red once the five phases together take one frame or longer.
			if( total_rate < 1.0f ){
				YTPrimitiveDrawer.SetColor( 0.2f, 0.2f, 0.2f, 1.0f );
			}else{						//赤バー
				YTPrimitiveDrawer.SetColor( 1.0f, 0.0f, 0.0f, 1.0f );
			}
			YTPrimitiveDrawer.RenderRect( 0.0f, baseline, 100.0f, 4.0f );

			float current_pos = 0.0f;
			YTPrimitiveDrawer.SetColor( 0.0f, 0.0f, 1.0f, 1.0f );
			YTPrimitiveDrawer.RenderRect( current_pos, baseline, p_update1, 2.0f );

			// current_pos moves right by each segment's width, so the segments follow each other
			// without overlapping.
			current_pos += p_update1;
			YTPrimitiveDrawer.SetColor( 1.0f, 1.0f, 0.0f, 1.0f );
			YTPrimitiveDrawer.RenderRect( current_pos, baseline, p_update2, 2.0f );

			current_pos += p_update2;
			YTPrimitiveDrawer.SetColor( 0.0f, 0.5f, 0.0f, 1.0f );
			YTPrimitiveDrawer.RenderRect( current_pos, baseline, p_render1, 2.0f );

			current_pos += p_render1;
			YTPrimitiveDrawer.SetColor( 0.0f, 1.0f, 0.0f, 1.0f );
			YTPrimitiveDrawer.RenderRect( current_pos, baseline, p_render2, 2.0f );

			current_pos += p_render2;
			YTPrimitiveDrawer.SetColor( 0.0f, 0.5f, 0.0f, 1.0f );
			YTPrimitiveDrawer.RenderRect( current_pos, baseline, p_render3, 2.0f );
		}

		public static void SurfaceCreated()
		{
			YTViewManager.SurfaceCreated ();
		}

		public static void SurfaceChanged(int iWidth, int iHeight)
		{
			YTViewManager.SurfaceChanged (iWidth, iHeight);
		}

		public static void SurfaceDestory()
		{
			YTViewManager.SurfaceDestory ();
		}

		public static void SplashFadeStart()
		{
			MagicArrows.Util.Common.SplashFadeStart ();
		}
	
		private static bool bInitialized = false;
		private static YTAppMain SharedInstance = new YTAppMain();

		/// <summary>
		/// Ticks per second assumed for clock(), so one tick counts as one millisecond.
		/// </summary>
		private const int		CLOCKS_PER_SEC = 1000;

		private static GameMain	m_pGameMain = null;

		private static long			m_lTimeInterval = 0;
		private static bool			m_bProcBarGraphShown;
		private static float		m_fProcTime_update1;
		private static float		m_fProcTime_update2;
		private static float		m_fProcTime_render1;
		private static float		m_fProcTime_render2;
		private static float		m_fProcTime_render3;
		private static bool			m_bAppStarted;
		private static bool			m_bSuspended;
		private static uint			m_uFrameCnt;
	}
}
