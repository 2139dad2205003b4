/*
 * Holds process-wide screen metrics as public static fields: scale, position and adjusted
 * variants, logical, display and frame-buffer sizes, and default touch position and density. It
 * also declares two singleton accessors. Common returns its static instance field. GameTimer
 * creates its single instance when the type is initialized.
 */
using Sce.PlayStation.Core.Graphics;
using MagicArrows.YT.YTClasses.Core;
using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Components;

namespace MagicArrows.Util
{
	/// <summary>
	/// Commonクラス
	/// </summary>
	public class Common
	{
		public static float fScreenScaleNotAd = 0;
		/// <summary>
		/// Everything below starts at 0 or false and is meant to be assigned elsewhere before use.
		/// </summary>
		public static float fScreenScale = 0;		// 画面スケール
		public static int iScreenPosX = 0;
		public static int iScreenPosY = 0;
		public static float fScreenAdjustScale = 0;
		public static int iScreenAdjustPosX = 0;
		public static int iScreenAdjustPosY = 0;

		/// <summary>
		/// The logical size is the coordinate space the game draws in, which can differ from the
		/// display and buffer sizes below.
		/// </summary>
		public static int iScreenWidth = 0;		// 論理解像度の横サイズ
		public static int iScreenHeight = 0;		// 論理解像度の縦サイズ
		public static int iDisplayWidth = 0;		// 表示解像度の横サイズ
		public static int iDisplayHeight = 0;		// 表示解像度の縦サイズ
		public static int iBufferWidth = 0;		// フレームバッファの横サイズ
		public static int iBufferHeight = 0;		// フレームバッファの縦サイズ

		public static float fTouchDefaultPosX = 0;
		public static float fTouchDefaultPosY = 0;
		public static float fDensity = 0;

		public static bool bRandomTouch = false;

		// singletonインスタンス
		private static Common instance;

		/// <summary>
		/// Returns the static field as is; nothing here creates or assigns it.
		/// </summary>
		public static Common GetInstance()
		{
			return instance;
		}

		public static void SplashFadeStart()
		{
		}
	}

	/// <summary>
	/// GameTimerクラス
	/// </summary>
	public class GameTimer
	{
		// シングルトンにする
		private static GameTimer instance = new GameTimer();	// singletonインスタンス

		public void SetTimer(long lInterval)
		{
		}

		public void SetTimerWithFPS(int nFPS)
		{
		}

		public void StopTimer()
		{
		}

		public void FireTimer()
		{
		}

		public static GameTimer GetInstance()
		{
			// Created by the static initializer, so every call returns the same object.
			return instance;
		}
	}
}
