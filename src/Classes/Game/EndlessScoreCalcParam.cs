namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// エンドレスモードのスコア計算パラメータ
	/// （パネルの連鎖消失処理で使用する）
	/// </summary>
	public struct EndlessScoreCalcParam
	{
		/// <summary>
		/// The tables below are arrays, so copies of this struct share their contents.
		/// </summary>
		public uint		uVanishScorePerPanel;			//!< 通常消失時の基本スコア ＝ 消せるパネル１個あたり連鎖レベル数に関わらず固定スコア値 

		public uint[]	SameTimeVanishScoreAdjTbl;		//!< 共鳴以外の消失パネル数に対して、同時消失数が多いほど高スコアになるためのスコア調整値 [0] ... 一列消失 ... 0ptアップ,  [1] ... ２列以上消失 ... 50ptアップ,  [2] ... 11個以上消失 ... 150ptアップ等

		public uint		uLinkScorePerPanel;				//!< 共鳴パネル消失時の基本スコア ＝ 消せるパネル１個あたりのスコア値（連鎖レベルの影響がない）＝ 50
		public uint[]	LinkScoreAdjTbl;				//!< 通常の９倍のスコアが入るため、[0] ... ★ブロックへの影響による ... 0ptアップ,  [1] ... ９つ消い ... 50ptアップ,  [2] ... ２連鎖以上 ... 150ptアップ等の効果を与える

		public uint		uLevelUpBonusScore;				//!< レベルアップボーナス時の基本スコア
		public uint		uVanishScorePerBubblePanel;		//!< バブルパネル消失時の基本スコア
		public uint		uCounterStopScore;				//!< 刺激パネルを消した時に得られるスコア

		public uint[]	ParamAdjByComboTbl;				//!< 3連鎖以降のコンボによる補正値※コンボが4以上の時に1以上のを各要素に設定する。たとえば「3」の場合、[0] にコンボボーナスがかかり、[1] にかからない等で指定。 4コンボの場合は [0] と [1] にコンボボーナスがかかる
	}
}
