using MagicArrows.Classes.GarsaDex.Defines;
using MagicArrows.PSMobile;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Math = System.Math;

namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// 演出データ 種類列挙型
	/// </summary>
	public enum EffectKind : int
	{
		/// <summary>
		/// -1 marks an unused slot; real kinds start at 0 so they can serve as indexes.
		/// </summary>
		EK_None = -1,		//!< 未設定 

		EK_Test00 = 0,		//!< テスト00

		EK_BubbleVanish,	//!< バブルパネル消失演出
		EK_PlainVanish,		//!< ふつうパネル消失演出
		EK_LinkedVanish,	//!< 共鳴パネル消失演出
		EK_OverLink,		//!< OVER表示演出
		
		EK_ChainCounter,	//!< 逐次消失パネル数カウンタ演出
		EK_LinkCounter,		//!< 共鳴パネル数カウンタ演出
		EK_ComboCounter,	//!< スコア加算数カウンタ演出
		EK_GameStartTelop,	//!< ゲーム開始テロップ演出
		EK_LevelUpTelop,	//!< レベルアップテロップ演出

		EK_StimulateRestart, //!< 刺激により(フリーバージョン仕様の)タイムカウンタの逐次減少演出が再開された時の演出

		EK_ScreenFlash,		//!< フリーバージョン終了時の画面全体フラッシュ演出

		/// <summary>
		/// EK_MAX is the count of real kinds, so it can size arrays indexed by kind.
		/// </summary>
		EK_MAX
	}

	// 演出データ
	public struct EffectData
	{
		public bool			bActive;	//!< 有効か

		public EffectKind	Kind;		//!< 種類
		public fXY			Pos;		//!< 位置
		public float		fScale;		//!< 拡縮値
		public float		fAlpha;		//!< 透明度
		public int			nAnimeCnt;	//!< アニメ状態カウンタ
		public int			nAnimeTimer;	//!< アニメタイマー

		/// <summary>
		/// Work is a reference array, so copying the struct shares it.
		/// </summary>
		public int[]		Work;		//!< ワーク
	}
}
