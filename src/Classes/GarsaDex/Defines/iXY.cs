namespace MagicArrows.Classes.GarsaDex.Defines
{
	/// <summary>
	/// Ｘｙ座標 ＣＨＡＲ
	/// </summary>
	public struct iXY
	{
		/// <summary>
		/// Integer pair, used here for grid indexes and pixel positions.
		/// </summary>
		public int	x;	//!< ｘ値
		public int	y;	//!< ｙ値
	}
}
