namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// パズル枠のメンバ
	/// </summary>
	public enum PuzzleFramePartsKind : int
	{
		/// <summary>
		/// The parts start at 0 with Space, so each value can index a table of frame pieces.
		/// </summary>
		PFPK_None = -1,		//!< 未設定

		PFPK_Space = 0,		//!< 描画しないメンバ	(Spaceは一文字確保(01行目,50行目)だが、絶対に位置言及のループ変数と対応するメンバ値は        0,  ,  ,  ,  ,  ,  ,  ,  , 0 のため、行内に存在しない)

		PFPK_RB_C,			//!< 右下外角
		PFPK_RT_C,			//!< 右上外角
		PFPK_LB_C,			//!< 左下外角
		PFPK_LT_C,			//!< 左上外角

		PFPK_RB,			//!< 右下内角
		PFPK_RT,			//!< 右上内角
		PFPK_LB,			//!< 左下内角
		PFPK_LT,			//!< 左上内角

		PFPK_B,				//!< 下直線
		PFPK_T,				//!< 上直線
		PFPK_R,				//!< 右直線
		PFPK_L				//!< 左直線
	}
}
