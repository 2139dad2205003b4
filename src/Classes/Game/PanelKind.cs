namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// パネルの種類
	/// </summary>
	public enum PanelKind : int
	{
		PK_None = -1,		//!< 未設定

		/// <summary>
		/// The values match array indexes, so reordering the members changes what they index.
		/// </summary>
		PK_Arrow = 0,		//!< 矢印(数値は配列のインデックスと一致させる) 

		PK_Link,			//!< 連結(仕様は矢印パネル)

		PK_Obstacle,		//!< ジャマ(仕様は矢印パネル)

		PK_Plain,			//!< ふつう(矢印だが、人糞は１種類なので別)

		PK_Bubble,			//!< バブル

		PK_Wall,			//!< 壁（パズルモード専用クラス)

		PK_MAX
	}

}
