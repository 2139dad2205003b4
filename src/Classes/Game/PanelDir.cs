namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// 方向列挙型
	/// </summary>
	public enum PanelDir : int
	{
		/// <summary>
		/// The four directions run 0..3, so PD_MAX can size arrays indexed by direction.
		/// </summary>
		PD_None = -1,		//!< 未設定

		PD_Up = 0,			//!< 上
		PD_Down,			//!< 下
		PD_Left,			//!< 左
		PD_Right,			//!< 右

		PD_MAX
	}
}
