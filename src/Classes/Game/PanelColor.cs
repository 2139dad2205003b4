namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// 色列挙型
	/// </summary>
	public enum PanelColor : int
	{
		PC_None = -1,	//!< 未設定

		PC_Red = 0,		//!< 赤
		PC_Yellow,		//!< 黄
		PC_Blue,		//!< 青
		PC_Green,		//!< 緑
		PC_Pink,		//!< 桃
		PC_Orange,		//!< 橙

		/// <summary>
		/// Link comes after the six plain colors, so the colors run 0..5.
		/// </summary>
		PC_Link,		//!< 連結パネル

		PC_MAX
	}
}
