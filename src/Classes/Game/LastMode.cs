namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// 最後に遊んだモード
	/// </summary>
	public enum LastMode : int
	{
		/// <summary>
		/// LM_None is 0, so a default value means no mode has been recorded.
		/// </summary>
		LM_None = 0,		//!< 未設定

		LM_Endless,			//!< エンドレスモード
		LM_PuzzleEnding,	//!< パズルエンディング
		LM_Puzzle,			//!< パズルモード
		LM_Tutorial			//!< チュートリアルモード
	}
}
