using MagicArrows.Classes.GarsaDex.Defines;

namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// 回転パネルデータ
	/// </summary>
	public struct FlippingPanel
	{
		public int	nPanelID;	//!< パネルID

		/// <summary>
		/// Stored by value inside the struct, as a snapshot of the panel.
		/// </summary>
		public PanelData	PDReplica;									//!< リアクションパネルデータの複製

		public fXY	NowPos;	//!< 位置
		public fXY	NxtPos;	//!< 位置

		public iXY	NowPanelFrameIdx;	//!< パネルフレームインデックス
		public iXY	NxtPanelFrameIdx;	//!< パネルフレームインデックス

		public int nTimer;	//!< カウンタタイマー
	}
}
