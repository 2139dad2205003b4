using MagicArrows.Classes.GarsaDex.Defines;

namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// パネルデータ
	/// </summary>
	public struct PanelData
	{
		/// <summary>
		/// This is a struct, so a copy read from a list or property has its own fields and changes
		/// must go to the stored element. default leaves bActive false and every timer zero.
		/// </summary>
		public bool		bActive;						//!< 盤上にあるか

		public PanelKind	Kind;						//!< 種類
		public PanelColor	Color;						//!< 色
		public PanelDir		Dir;						//!< 方向
		public PanelDir		NextDir;					//!< ふつうパネルが次に向く方向
		public PanelDir		LastDir;					//!< ふつうパネルになる前の方向

		public iXY		WorldPos;						//!< 位置
		public iXY		PanelFrameIdx;					//!< パネルフレームインデックス
		public iXY		TmpPanelFrameIdx;				//!< パネルフレームインデックス（確定値）
		public uint		uStayFrameCnt;					//!< 止まってからのフレーム数

		public bool		bSliding;						//!< ドラッグ中か
		public bool		bPushSliding;					//!< 押し出され中か
		public fXY		PushSlidingNowPos;				//!< 押し出され中の位置
		public bool		bFlipping;						//!< 回転中か
		public bool		bBumping;						//!< ぶつかり中か
		public bool		bBumpingReserve;				//!< ぶつかり後に回転を予約しているか
		public int		nBumpingAnmCnt;					//!< ぶつかりアニメカウンタ
		public bool		bWaitingFalling;				//!< 落下待ちか
		public bool		bFalling;						//!< 落下中か

		public bool		bChangingPlain;					//!< ふつうパネルに変化中か
		public float	fChangingPlainAnmParam;			//!< ふつうパネル変化アニメ値
		public float	fChangingPlainAnmScaleVal;		//!< ふつうパネル変化スケール値

		public bool		bHorizontallyMatched;			//!< 横にそろったか
		public bool		bVerticallyMatched;				//!< 縦にそろったか
		public bool		bVanishing;						//!< 消失中か
		public int		nVanishingFlashAnmTimer;		//!< 消失前の点滅タイマー
		public int		nVanishingAnmTimer;				//!< 消失アニメタイマー
		public int		nVanishingAnmCnt;				//!< 消失アニメカウンタ
		public float	fVanishingFadeAlpha;			//!< 消失フェード値
		public float	fVanishingScaleAnime;			//!< 消失スケール値
		public int		nElectricEffAnmCnt;				//!< 電撃演出アニメカウンタ
		public bool		bVanishingToChange;				//!< 共鳴パネルへ変化するための消失か
		public bool		bVanishingToChangeLeaderPanel;	//!< 共鳴パネルへ変化するパネルか
		/// <summary>
		/// This is an array, so copies of one PanelData share its elements; default leaves it null,
		/// not empty.
		/// </summary>
		public fXY[]	VanishingToChangeEffWorldPos;	//!< 変化演出の軌跡（x が負なら未使用）
		public float	fVanishingToChangeFadeAlpha;	//!< 変化演出の矢印フェード値

		public bool		bLinking;						//!< 連結中か
		public int		nLinkingID;						//!< 連結ID（-1 は連結なし）
		public int		nLinkingCnt;					//!< 連結数
		public int		nLinkingOverLinkCnt;			//!< OVER連結数
		public int		nLinkingWaitTimer;				//!< 連結待ちタイマー
		public int		nLinkingSupportTimer;			//!< 連結支援タイマー
		public uint		uComboNum;						//!< コンボ番号
		public bool		bLinkMoveEff;					//!< 連結移動演出中か
		public fXY		LinkMoveEffPos;					//!< 連結移動演出の位置
		public PanelDir	LinkMoveEffDir;					//!< 連結移動演出の方向
		public bool		bLinkMoveEffBumping;			//!< 連結移動演出がぶつかったか
		public int		nLinkMoveEffBumpingAnmCnt;		//!< 連結移動演出ぶつかりアニメカウンタ
	}
}
