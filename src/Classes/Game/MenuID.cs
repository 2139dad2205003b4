namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// ページIDenum.
	/// </summary>
	public enum MenuID : int
	{
		/// <summary>
		/// -1 marks no menu; MID_MAX is the count of real IDs.
		/// </summary>
		MID_None = -1,				//!< 未設定

		MID_MAIN = 0,				//!< メイン画面（連続プレイ）

		MID_PAUSE,					//!< ポーズ画面
		MID_GAME_OVER,				//!< ゲームオーバー画面

		MID_PUZZLE_SELECT,			//!< パズル　一覧画面
		MID_PUZZLE_CLEAR,			//!< パズル　クリア画面
		MID_PUZZLE_FAILED,			//!< パズル　失敗画面
		MID_PUZZLE_INSTRUCTION,		//!< パズル　読み方

		MID_OPTIONS,				//!< オプション画面
		MID_COLORBLIND_ADJUST,		//!< 色覚調整

		MID_RECORDS,				//!< 記録
		MID_CREDITS,				//!< リソース表示

		MID_HELP,					//!< 遊びかた

		MID_PUZZLE_ENDING,			//!< パズルモード　終了画面
		MID_FREE_VER_ENDING,		//!< 体験版終了画面

		MID_MAX
	};

}
