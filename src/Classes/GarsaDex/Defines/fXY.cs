namespace MagicArrows.Classes.GarsaDex.Defines
{
	///　ｘｙ座標
	public struct fXY
	{
		/// <summary>
		/// Plain float pair; as a value type, assigning it copies both fields.
		/// </summary>
		public float 	x;	//!< ｘ値
		public float 	y;	//!< ｙ値
	}
}
