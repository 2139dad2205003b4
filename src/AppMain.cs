/*
 * Runs the application: it sets up graphics, screen orientation, fonts and the game systems once,
 * then loops forever. Each pass handles system events, clears the font cache, sleeps to hold the
 * frame rate to a cap, measures the frame time, then calls Update and Render. Update takes touch
 * input, clears the sprite lists and advances the game. Render clears the screen, draws the game,
 * draws glowing frame strips around the play area and, when debug drawing is on, the FPS and touch
 * position. All state lives in static fields shared by these methods.
 */
using System.Diagnostics;
using System.Threading;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using MagicArrows.PSMobile;
using MagicArrows.YT.YTClasses.Core;
using MagicArrows.YT.YTClasses.Components;
using MagicArrows.YT.YTClasses.Graphics;
using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.Classes.GarsaDex;
using TextureID = MagicArrows.Classes.GarsaDex.GraphicsID.TextureID;
using GameDefine = MagicArrows.Classes.GarsaDex.Defines.GameDefine;

namespace MagicArrows
{
	public class AppMain
	{
		private static GraphicsContext graphics;
		private static Stopwatch stopwatch = new Stopwatch();
		private static long prevFpsTime;
		/// <summary>
		/// Minimum milliseconds per frame, set by SetUpperLimitFps; 0 turns the sleep off.
		/// </summary>
		private static long waitFpsTime;
		private static float nowFps;
		private static float nowMs;

		public static void Main (string[] args)
		{
			Initialize();

			while (true) {
				SystemEvents.CheckEvents();

				GraphicFont.ClearFontList();	// フォント用キャッシュテーブルのクリア

				// dif_time is the time since the previous frame started; the sleep tops it up to
				// waitFpsTime, e.g. 10 ms elapsed with a 16 ms target sleeps 6 ms.
				long nowFpsTime = stopwatch.ElapsedMilliseconds;
				long dif_time = nowFpsTime - prevFpsTime;
				// 上限FPSに合わせて待機
				if (0 < dif_time && dif_time < waitFpsTime) {
					Thread.Sleep((int)(waitFpsTime - dif_time));
				}
				// Reads the clock again so the measured frame time includes the sleep.
				nowFpsTime = stopwatch.ElapsedMilliseconds;
				if ((nowFpsTime - prevFpsTime) > 0) {
					nowMs = nowFpsTime - prevFpsTime;
					// For example, a 16 ms frame gives 62.5 FPS.
					nowFps = 1000f / nowMs;
				} else {
					// A frame under 1 ms has zero elapsed time, so the FPS is reported as 0 to
					// avoid dividing by zero.
					nowMs = (nowFpsTime - prevFpsTime);
					nowFps = 0f;
				}
				prevFpsTime = nowFpsTime;

				Update ();
				Render ();
			}
		}

		public static void Initialize ()
		{
			// Create a graphics context (automatically creates a render surface)
			graphics = new GraphicsContext();

			PSMApplication.ScreenChangeEnable (false);	// 縦画面維持
			PSMApplication.SetScreenType (false);	// 縦画面

			// The graphics context must exist before Graphics2D is given it.
			Graphics2D.Initialize (graphics);
			Graphics2D.RunWithScene();

			GraphicFont.Initialize();
			// 各システム初期化
			YTAppMain.init();
			YTAppMain.boot();

			// FPS制限初期化
			SetUpperLimitFps (GameDefine.FPS);

			// StopWatch開始
			stopwatch.Start();
			// Setting this to 0 while the stopwatch starts from 0 makes the first frame measure
			// from the start of timing.
			prevFpsTime = 0;
		}

		public static void SetUpperLimitFps (int LimitFps)
		{
			if (LimitFps > 0) {
				// Integer division, so the wait rounds down, e.g. a limit of 60 gives 16 ms, which
				// is a little over 60 FPS.
				waitFpsTime = 1000/LimitFps;
			} else {
				waitFpsTime = 0;
			}
		}

		public static float GetFps ()
		{
			return nowFps;
		}

		private static bool first_loop = true;
		private static void Update ()
		{
			// Touch processing is skipped on the very first frame only.
			if (first_loop == true) {
				first_loop = false;
			} else {
				// タッチイベント処理
				YTTouchManager.TouchProc();
			}

			// テクスチャの描画バッファクリア
			YTTextureManager.ClearAllSpriteList();

			// Sprite lists are cleared before the game loop runs, so mainLoop fills them again for
			// this frame.
			PSMApplication.Update ();

			// ゲーム更新
			YTAppMain.mainLoop();

			Graphics2D.Update ();
		}

		public static void Render ()
		{
			// Clears to fully transparent black before the game draws.
			graphics.SetClearColor(0.0f, 0.0f, 0.0f, 0.0f);
			graphics.Clear();

			// ゲーム内部描画
			YTAppMain.mainRender();

			// 発光枠を描画する
			int thickness = 800;
			// Frame geometry: the top strip is 800 high and drawn at y = 105 - 800 = -695, so it
			// ends at y 105. The bottom strip starts at y 855. The side strips are 800 - 105 + 855
			// + 800 = 2350 high, covering -695 to 1655. The left strip sits at x = 5 - 100 = -95,
			// so it ends at x 5. The right strip starts at x 539.
			int thickness_side = 100;

			// No frames are drawn during the splash screen.
			if (YTAppMain.GetGameMain().IsSplashScreen() == false) {
				Graphic2DSprite.SetSpriteColor(0.0f, 0.0f, 0.0f, 1.0f);
				// 上の発光枠
				YTTextureManager.SetImageClip ("GAME_FRAME_TOP", TextureID.TEX_ID_RESIDENT_RECT,
					0.0f, 0.0f, 544.0f, thickness, 32.0f, 32.0f);
				YTTextureManager.DrawClippedTexWithID ("GAME_FRAME_TOP", TextureID.TEX_ID_RESIDENT_RECT,
					0.0f, 105 - thickness, 1.0f);
				// 下の発光枠
				YTTextureManager.SetImageClip( "GAME_FRAME_BOTTOM", TextureID.TEX_ID_RESIDENT_RECT,
					0.0f, 0.0f, 544.0f, thickness, 32.0f, 32.0f );
				YTTextureManager.DrawClippedTexWithID ("GAME_FRAME_BOTTOM", TextureID.TEX_ID_RESIDENT_RECT,
					0.0f, 855.0f, 1.0f );
				// 左の発光枠
				YTTextureManager.SetImageClip( "GAME_FRAME_LEFT", TextureID.TEX_ID_RESIDENT_RECT,
					0.0f, 0.0f, thickness_side, thickness - 105 + 855 + thickness, 32.0f, 32.0f );
				YTTextureManager.DrawClippedTexWithID ("GAME_FRAME_LEFT", TextureID.TEX_ID_RESIDENT_RECT,
					5 - thickness_side,
					105 - thickness, 1.0f );
				// 右の発光枠
				YTTextureManager.SetImageClip( "GAME_FRAME_RIGHT", TextureID.TEX_ID_RESIDENT_RECT,
					0.0f, 0.0f, thickness_side, thickness - 105 + 855 + thickness, 32.0f, 32.0f );
				YTTextureManager.DrawClippedTexWithID ("GAME_FRAME_RIGHT", TextureID.TEX_ID_RESIDENT_RECT,
					539.0f,
					105 - thickness, 1.0f );
			}

			if (GameDefine.debug_draw == true) {
				// デバック用: FPS
				GraphicFont.DrawString (50, 30, string.Format("FPS : {0:f1}", GetFps()));
				YTPoint touch_pos = new YTPoint();
				YTTouchManager.GetDragPos (ref touch_pos, 0);
				// A negative X is shown with 40 added.
				GraphicFont.DrawString (70, 50, string.Format("Touch X : {0:f1}", touch_pos.x < 0 ? touch_pos.x + 40 : touch_pos.x));
				GraphicFont.DrawString (70, 70, string.Format("Touch Y : {0:f1}", touch_pos.y));
			}

			// Called last, so the frames and debug text drawn above are included in the output.
			Graphics2D.Render ();
		}
	}
}
