/*
 * Holds the game's shared settings as named values: version label, frame rate, board layout for
 * two screen variants, board dimensions, endless-mode and puzzle-mode tuning, home-screen limits,
 * save-data keys, angle constants and debug switches. Nearly every member is const, so the C#
 * compiler copies its value into each place that reads it, and a change reaches only code that is
 * rebuilt. PFRAME_POS_Y_VER and the three debug flags are static fields instead, read at run time
 * and changeable while the game runs. The class carries no instance state.
 */
using MagicArrows.YT.YTClasses.Defines;

namespace MagicArrows.Classes.GarsaDex.Defines
{
	/// <summary>
	/// ゲーム内共通定数
	/// </summary>
    public class GameDefine
	{
		// アプリケーション
		public const string	 APP_VER_STR			= "Ver. 1.01";

		
		// 全般
		public const int	FPS						= 30;					// 現在のフレームレート
		
		
		// 座標計算
		public const int PANEL_SIZE = 60;					// パネル1マスのサイズ

		// マジックアローズVerFeel
		public const float	SCREEN_SCALE_VER	= 1.65f;				// (デバイスのサイズ/ロジック上のサイズ)*表示スケール
		public const int	PANEL_SIZE_VER		= 98;					// パネル1マスのサイズ
		public const int	PFRAME_POS_X_VER	= 5;					// パネルフレームの配置X座標
		public const int	PFRAME_POS_LEFT_VER	= 5;					// パネルフレームの配置X座標
		public const int	PFRAME_POS_TOP_VER	= 70;					// パネルフレームの配置Y座標
		
		/// <summary>
		/// Unlike its neighbours this is a mutable static field, so other code may move the frame
		/// vertically at run time, and readers see the current value rather than 165.
		/// </summary>
		public static int PFRAME_POS_Y_VER = 165;					// パネルフレームの配置Y座標

		// マジックアローズHelmy
		public const float	SCREEN_SCALE_HEL	= 1.0f;					// (デバイスのサイズ/ロジック上のサイズ)*表示スケール
		public const int	PANEL_SIZE_HEL		= 60;					// パネル1マスのサイズ
		public const int	PFRAME_POS_X_HEL	= 10;					// パネルフレームの配置X座標
		public const int	PFRAME_POS_Y_HEL	= 50;					// パネルフレームの配置Y座標
		
		/// <summary>
		/// With PANEL_SIZE_HEL of 60 the 5-by-8 board spans 300 by 480 units; with PANEL_SIZE_VER
		/// of 98 it spans 490 by 784.
		/// </summary>
		public const int	PFRAME_SIZE_X		= 5;					// パネルデータのサイズX
		public const int	PFRAME_SIZE_Y		= 8;					// パネルデータのサイズY
		/// <summary>
		/// Derived from the two dimensions, so 5 times 8 gives 40, and a change to either size
		/// updates it.
		/// </summary>
		public const int	PANEL_MAX	=		PFRAME_SIZE_X*PFRAME_SIZE_Y;	// パネルデータの最大個数
		public const int	STATUS_BAR_HEIGHT	= 20;					// ステータスバーを表示するためのスペース
		public const int	HUD_HEIGHT			= 80;					// 下部操作ボタンを配置するＨＵＤのスペース
		// チュートリアル
		public const float TUTORIAL_SCREEN_ADJ_X			= 0.0f;
		public const float TUTORIAL_SCREEN_ADJ_Y			= -52.0f;
		
		
		// エンドレスモード
		public const int ENDLESS_LEVEL_MAX = 99;			// 最大のレベル
		public const int PANELS_MATCHING_NUM = 3;			// パネルをマッチングする数
		public const float PANEL_FALL_WAIT_TIME = 8.1f;		// パネルをおくことができるまでに必要な時間
		
		public const int PANEL_FALL_SPEED = 20;				// パネルの落下に適応されるスピード

		public const float PANEL_BUMPING_TIME = 9.0f;		// 着いたブロックのアニメーション時間
		public const int PANEL_BUMPING_ANM_VAL = 6;			// パネルのアニメーションに適用する数値
		public const int PANEL_FLIPPING_MAX = 3;			// 回転の最大回数
		public const float PANEL_FLIPPING_ANM_TIME = 6.0f;	// 回転のアニメーション時間
		public const float PANEL_FLIPPING_ANM_SPEED = 0.5f;	// 回転のアニメーションスピード
		public const float PANEL_PUSHSLIDING_ANM_TIME = 6.0f;
		public const float PANEL_PUSHSLIDING_ANM_SPEED = 0.5f;

		public const int PANEL_VANISHING_ANM_TIME = 2;		// アニメーション時間
		public const int PANEL_NEUTRAL_ANIME_TIME = 2;		// アニメーション時間
		public const int PLAIN_TIMER_MAX = 1000;			// ボーナスゲージの最大値
		public const float LEVEL_UP_BLANK_TIME = 75.0f;		// レベルアップした際に待機する時間
		public const float PINCH_START_NUM = 23.099998f;	// ピンチ発生の境界値
		public const int BUBBLE_VANISH_ANM_TIME = 3;		// アニメーション時間
		public const int LINKED_VANISH_ANM_TIME = 1;		// アニメーション時間
		public const int ELECTRIC_EFF_ANM_TIME = 2;			// アニメーション時間
		public const float ENDLESS_CHANGING_BGM_BLANK_TIME = 72.0f; // BGM変更するまでの猶予時間	
		public const int ENDLESS_CHANGING_BGM_LEVEL_1ST = 20;		// BGM変更するレベル001
		public const int ENDLESS_CHANGING_BGM_LEVEL_2ND = 50;		// BGM変更するレベル002
		/// <summary>
		/// The three BGM thresholds ascend 20, 50, 99; the last equals ENDLESS_LEVEL_MAX, while
		/// ENDLESS_MASTER_LEVEL below sits one above that maximum at 100.
		/// </summary>
		public const int ENDLESS_CHANGING_BGM_LEVEL_3RD = 99;		// BGM変更するレベル003
		public const int ENDLESS_MASTER_LEVEL = 100;		// マスター判定するレベル

		// パズルモード
		public const int PUZZLE_LEVEL_MAX	= 6;			// ステージ毎に登場するパネルの最大個数--暫定的な値
		public const int PUZZLE_NUMBER_MAX  = 10;			// ステージ総数--暫定的な値
        /// <summary>
        /// Equals PUZZLE_LEVEL_MAX times PUZZLE_NUMBER_MAX (6 × 10 = 60), but it is written as a
        /// literal, so it does not follow changes to either; PUZZLE_ENDING_LEVEL likewise repeats
        /// PUZZLE_LEVEL_MAX's 6 as a literal.
        /// </summary>
        public const int PUZZLE_STAGE_MAX   = 60;           // ステージ総数--暫定的な値
        public const int PUZZLE_ENDING_LEVEL= 6;            // CP 全クリと判定されるレベル数
		
		// チュートリアル
		public const int TUTORIAL_STAGE_MAX	=	8;			// チュートリアルステージの最大個数

		// ホーム画面
		public const int NUMBER_LIMIT		= 999999999;	// 表示できる数値:9は8個まで表示可能
		public const string URL_SHIFT_WEBSITE = "http://www.maker.example/i";	// ウェブサイト

        public const string URL_STORE_EN = "http://itunes.apple.com/us/app/id466252160?mt=8" ;
        public const string URL_STORE_JP = "http://itunes.apple.com/jp/app/magic-arrows/id466252160?mt=8" ;
        public const string URL_SCHEME_FULL_VER_APP = "SampleAppMagicArrows:";
        public const string URL_SCHEME_LITE_VER_APP = "SampleAppMagicArrowsFree:";


		// ランキングデータ
		public const string GC_LEADERBOARD_CATEGORY_ENDLESS = "EndlessModeScore";	// Game Center用のランキングID

		// セーブデータ
		// *** 一度リリースしたIDは変更してはいけません。 ***
		// *** パフォーマンス向上のため、リストで精査していない数値を利用しています。 ***
		// *** リリースしたIDを使わないようにしただけでも精査対象にしてください。 ***
		
		
		// 精査済みリスト(3.2.2)
		// ************************************************************
		public const int KEY_APP_LAST_APP_VERSION					= 0;	// 最後に起動したアプリのバージョン
		/// <summary>
		/// The save keys run from 0 through 29, each value held by exactly one constant, with no
		/// gaps.
		/// </summary>
		public const int KEY_APP_FIRST_BOOT_FLG						= 1;	// 初回起動フラグ
		public const int KEY_SETTINGS_MASTER_VOLUME					= 2;	// ゲーム内全般の設定

		public const int KEY_SETTINGS_COLORBLIND_ADJUST_TYPE		= 3;	// 色覚サポートでの補色設定		[2.2 MA_ASD-345]
		public const int KEY_GAME_ENDLESS_RESUME_FLG				= 4;	// エンドレスモードのレジュームが可能か		[3.0]
		public const int KEY_GAME_PUZZLE_RESUME_FLG					= 5;	// パズルモードのレジュームが可能か			[3.4]
		public const int KEY_GAME_PUZZLE_FIRST_PLAY_FLG				= 6;	// パズル初プレイ【】のとき表示
		public const int KEY_GAME_PUZZLE_CLEARED_ALL_FLG			= 7;	// 全てのパズルをクリアしたことがあるときON
		public const int KEY_GAME_PUZZLE_CLEARED_STAGES				= 8;	// クリアしたパズルのステージ数【】
		public const int KEY_RECORDS_ENDLESS_DAILY_BEST_SCORE		= 9;	// 最新か1日以内のスコア
		public const int KEY_RECORDS_ENDLESS_DAILY_BEST_SCORE_DATE	= 10;	// 最新か1日以内のスコアの取得日
		public const int KEY_RECORDS_ENDLESS_LOCAL_BEST_SCORE		= 11;	// 個別記録:ベストスコア
		public const int KEY_RECORDS_ENDLESS_LOCAL_BEST_SCORE_LEVEL	= 12;	// 個別記録:ベストスコア達成時のレベル
		public const int KEY_RECORDS_ENDLESS_LOCAL_BEST_SCORE_DATE	= 13;	// 個別記録:ベストスコア達成日
		public const int KEY_RECORDS_ENDLESS_LOCAL_BEST_MAGIC_MAKE	= 14;	// 個別記録:マジック作成数
		public const int KEY_RECORDS_ENDLESS_LOCAL_BEST_MAGIC_START	= 15;	// 個別記録:発動マジック数
		public const int KEY_RECORDS_ENDLESS_LOCAL_BEST_LINK_NUM	= 16;	// 個別記録:リンク数
		public const int KEY_RECORDS_ENDLESS_LOCAL_BEST_COMBO_NUM	= 17;	// 個別記録:リンク数
		public const int KEY_RECORDS_ENDLESS_LOCAL_BEST_SAME_TIME_VANISH_NUM = 18;	// 個別記録:リンク数
		public const int KEY_FUNSTAT_APP_START_COUNT				= 19;	// Flurryアプリ起動回数
		public const int KEY_FUNSTAT_APP_PLAY_TIME_MINUTE			= 20;	// Flurryプレイ時間
		public const int KEY_FUNSTAT_ENDLESS_PLAY_COUNT				= 21;	// Flurryエンドレスプレイ時間
		public const int KEY_FUNSTAT_ENDLESS_PLAY_TIME_MINUTE		= 22;	// Flurryエンドレスプレイ回数
		public const int KEY_FUNSTAT_PUZZLE_PLAY_COUNT				= 23;	// Flurryパズルプレイ時間
		public const int KEY_FUNSTAT_PUZZLE_PLAY_TIME_MINUTE		= 24;	// Flurryパズルプレイ回数
		public const int KEY_FUNSTAT_PUZZLE_TRY_COUNT_TO_CLEAR		= 25;	// Flurryパズルクリアトライ回数
		public const int KEY_FUNSTAT_TOTAL_VANISHED_PANELS_COUNT	= 26;	// Flurryパネル消失総数
		public const int KEY_RESUMEDATA_ENDLESS						= 27;	// エンドレスモードのレジュームデータ
		public const int KEY_RESUMEDATA_PUZZLE						= 28;	// パズルモードのレジュームデータ
		public const int KEY_GAMECENTER_BACKUP_LEADERBOARD			= 29;	// ゲームセンターランキングボードバックアップ
		
		
		// ゲーム内数式
		// ***********************************************************
		public const float M_PI = 3.1415f;					// m.pi だと切り捨てで小さな値となる
		/// <summary>
		/// 6.283 is exactly 2 × M_PI (2 × 3.1415), but as a separate literal it will not follow a
		/// change to M_PI; both fall short of the true values 3.14159… and 6.28318….
		/// </summary>
		public const float M_PI2 = 6.283f;
		
		
		//表示モード
		public static bool debug_draw= false;
		/// <summary>
		/// Static rather than const, so these can be toggled at run time; all start false.
		/// </summary>
		public static bool debug_puzzle_force_ending = false;
		
		
		public static bool debug_endlessmode_highlevel_start = false;
		
		/// <summary>
		/// Every member is const or static, so instances made with this empty constructor carry no
		/// state.
		/// </summary>
		public GameDefine()
		{
		}

	}


}
