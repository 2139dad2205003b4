using MagicArrows.Classes.GarsaDex.Defines;

namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// マジックアローズ データ構造体
	/// </summary>
	public struct MagicArrowsData
	{
		// ゲーム本編で使用する変数群
		public uint		uScore;					//!< スコア
		public uint		uLevel;					//!< 現在窯焼きレベル
		/// <summary>
		/// Panels, PanelFrame and FlippingPanels are arrays, so copying this struct shares them and
		/// does not duplicate the board.
		/// </summary>
		public PanelData[]	Panels;				//!< パネルデータ（本変数を包含するクラスが破棄するまで、内容物を変更しない前提で参照変数であるが、ここではポインタ変数とせず、インスタンスを包含しておく。さすがに１つのpublicクラスにリソースクリーン処理を組み込むのは可読性も含めて悪い）
		public int[,]	PanelFrame;			//!< パネルフレーム（ＸＹで一次元配列にするか配列に入れるか悩みどころだが、コード上の表現の都合でこのような１次元配列にする。１次元に入れたほうが平易でコード記述上読みやすく産卵できるのは利点だが、ソースコード内では、XYが分かりにくくなる欠点がある）
		public bool		bSettingsDone;			//!< ゲーム設定が完了しているか

		public bool		bEndlessMode;			//!< エンドレスモードか
		public bool		bPuzzleMode;			//!< パズルモードか
		public bool		bPuzzleEndingMode;		//!< パズルエンディングか
		public bool		bPuzzleEditMode;		//!< パズル編集モードか
		public bool		bTutorialMode;			//!< チュートリアルモードか

		public bool		bPanelsFlipping;		//!< パネルが反転中か
		public bool		bPanelsLinking;			//!< パネルが連結中か
		public bool		bPanelsVanishing;		//!< パネルが消失中か
		public bool		bPanelsFalling;			//!< パネルが自然落下中か（オープニングデモ含む）
		public bool		bOpeningDemo;			//!< オープニングデモか
		public bool		bLevelUp;				//!< level up 演出中か
		public bool		bGameOver;				//!< ゲームオーバーたか（演出中か）
		public bool		bPinched;				//!< ゲームオーバー間際か

		public float	fPinchedAnmVal;			//!< ゲームオーバー間際時の背景アニメーション値

		public FlippingPanel[,]	FlippingPanels;	//!< 回転パネルデータ


		public int	nOpeningTimer;				//!< オープニングタイマー
		public float	fOpeningPopVal;			//!< オープニングパネルのポップ値
		public int	nGameOverTimer;				//!< ゲームオーバーカウンタ（ゲームオーバー演出のときのカウンタ値）
		public int	nPlainTimer;				//!< 次のふつうパネル変化までのタイマー

		public float	fNormaGaugeDrawPer;		//!< ノルマゲージ描画割合

		public int		nNormaGaugeAnmStopTimer;//!< ノルマゲージ発光演出停止タイマー
		public bool		bNormaGaugeBright;		//!< ノルマゲージ発光中か
		public int	nLevelUpTelopTimer;			//!< レベルアップテロップ表示タイマー

		public float	fVanishingFlashMasterAnmParam;	//!< 消失中のフラッシュアニメーション デバッグ用のみ

		public uint	uDrawScore;					//!< 描画用スコア
		public uint	uLocalBestScoreTmp;			//!< ローカルベストスコア一時格納用	
		public uint	uDailyBestScoreTmp;			//!< デイリーベストスコア一時格納用
		public uint	uMagicMakeCnt;				//!< 魔法使い作成回数
		public uint	uMagicStartCnt;				//!< 魔法使い起動回数
		public uint	uBestLinkCnt;				//!< ベスト連結数
		public uint	uBestComboCnt;				//!< ベストコンボ数
		public uint	uBestSameTimeVanishingCnt;	//!< 同時消去パネルベスト
		public uint	uComboCnt;					//!< コンボ数

		public int	nChangingMusicTimer;		//!< みゅーじっくちぇんじゃー
		public int	nChangingMusicSoundID;		//!< 次に変わるBGMのSOUND-ID

		public bool		bEndlessMaster;			//!< エンドレスマスター認定か

		// パズル
		public int	nSlidingPanelID;			//!< スライド対象のパネルＩＤ
		public bool		bSlidingMoved;			//!< 移動中か
		public iXY	SlidingPanelWorldPos;		//!< スライドしたパネル位置上にパネル回転ＡＬが描画できないため、そのパネルの位置情報を内容しておくための変数
		public iXY	SlidingPanelStartPos;		//!< スライド先の位置
		public iXY	SlidingStartPos;			//!< スライド開始位置

		// END ゲーム本編で使用する変数群

		// エディタ用メンバ
		public int	nPanelNumForNextLevel_AHEAD;//!< 次のレベルまで必要なパネル数(AHEAD)
		public int	nPanelNumForNextLevel_KEEP; //!< 次のレベルまでに一度に消失させる必要があるパネル数(KEEP)
		public int	nPanelNumForNextLevel;      //!< 次のレベルまで必要なパネル数

		public uint	uSafetyTime;				//!< パネルが固定される状態で放置されてもさらには変化しない時間(m_nPlainTimerが加算される前提)
		public int	nPlainChangeMaxNum;			//!< エディットモードレベル選択によって選択してもらえる値の最大値
		public int	nPlainTimerSpeed;			//!< m_nPlainTimerが増えるスピード
		public int	nPlainTimerSpeedAcceleration;//!< m_nPlainTimerが増えるスピードを加算させるのに必要なパネル消失数(表示上では絶対値が判断しにくいため、加速は一度のみと説明をする。なお加速は初期値の倍、絶対値 * 5 倍)
		/// <summary>
		/// Example from the comment: a start of 5 counts reaches a top of 25, five times.
		/// </summary>
		public int	nPlainTimerSpeedMax;		//!< m_nPlainTimerが増えるスピードの上限値(表示上では上限があることを伝えない。初期値が5カウントでは最大値は25カウント、絶対値 * 5 倍)
		public int	nChangingPlainTimer;		//!< m_nPlainTimerが上限値に達したらからの猶予時間。上限者に達したら、パネルが一定期間変化するかを指定

		public int	nPanelColorNum;				//!< 使用するパネルの色の種類（リンクパネルは使用パネル数に入らない）
		/// <summary>
		/// Example: a 10x10 board allows at most (10-4)*(10-4) = 36.
		/// </summary>
		public int	nLinkPanelMaxNum;			//!< 共鳴パネルが使用するパネルの最大数	※使用可能最大値は、(m_W - 4) * (m_H - 4)	※両設定があまり高すぎるのは難しすぎるためサブルーチンにて調整をする
		public int	nLinkPanelPopPer;
		public int	nPlainPanelMaxNum;			//!< ふつうパネルが使用するパネルの最大数
		public int	nPlainPanelPopPer;
		public int	nObstaclePanelMaxNum;		//!< ジャマパネルが使用するパネルの最大数
		public int	nObstaclePanelPopPer;
		public int	nLinkColorObstaclePopPer;
		public int	nBubblePanelMaxNum;			//!< バブルパネルが使用するパネルの最大数
		public int	nBubblePanelPopPer;
		public int	nPanelVanishingFlashAnmTime;//!< パネルが消失する際に点滅する時間
		public int	nPanelLinkingWaitTime;		//!< 共鳴パネルができはじめのフレーム数（色調感が変わって設定）
		public int	nPanelLinkingSupportTime;	//!< 共鳴パネルの色調感（共鳴パネルの開始と終了の隙間を埋める）

		public int	nPlainChangeNum;			//!< ふつうパネルに変化したパネル数
		public int	nLinkPanelNum;				//!< 共鳴パネル数		※配置の時点での値であり、共鳴数ではない
		public int	nPlainPanelNum;				//!< ふつうパネル数
		public int	nObstaclePanelNum;			//!< ジャマパネル数
		public int	nBubblePanelNum;			//!< バブルパネル数

		public int	nPuzzleStage;				//!< パズルモード選択中のステージ番号
		public int	nPuzzleStep;				//!< パズルモード選択中のチャプター番号
		public bool		bPuzzleCleared;			//!< 現在選択したパズル問題をクリア済みか
		public bool		bAllPuzzleCleared;		//!< すべてのパズルが終了したか

		// 統計データ
		public uint	uPlayFrameCnt;				//!< ゲームをプレイした累計時間
		public uint	uPlayMinuteCnt;				//!< ゲームをプレイした累計時間 分単位（リザルトでも分を表示するため）
	}
}
