/*
 * Fills the single shared s_EndlessScoreCalcParam with the endless mode's fixed score constants
 * and three lookup tables. Initialize allocates each table from the matching static length field,
 * then writes every slot by hand. It must run before any code reads s_EndlessScoreCalcParam, and
 * calling it again replaces the arrays with new ones holding the same values.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace MagicArrows.Classes.Game.Tables
{
	//////////////////////////////////////////////////////////////////////////
	// エンドレスモードのスコア計算用パラメータのテーブル
	//////////////////////////////////////////////////////////////////////////
	public class EndlessScoreCalcParamTable
	{
	
		/// <summary>
		/// These lengths are used only when Initialize allocates the arrays, so each must equal the
		/// number of assignments that follow it. A larger value leaves trailing slots at zero, and
		/// a smaller one makes the last assignments throw IndexOutOfRangeException. They are
		/// writable statics, so changing one after Initialize does not resize arrays already built.
		/// </summary>
		public static int SAME_TIME_VANISH_SCORE_ADJ_TBL_NUM = 7;
		public static int LINK_SCORE_ADJ_TBL_NUM			= 30;
		public static int PARAM_ADJ_BY_COMBO_TBL_NUM = 20;
		
		/// <summary>
		/// Initialize writes this instance's fields in place rather than building a new instance,
		/// so every reader sees whatever Initialize last wrote.
		/// </summary>
		public static EndlessScoreCalcParam s_EndlessScoreCalcParam;
	


		public static void Initialize( )
		{
			//////////////////////////////////////////////////////////////////////////
			// スコア計算用のパラメータ
			//////////////////////////////////////////////////////////////////////////
			s_EndlessScoreCalcParam.uVanishScorePerPanel			= 10;	// 1マス消すとき加算スコア(消す数×0.1秒以内に連続して消していると、しだいに多く入る)

			// Seven entries rising from 1 to 12: 1, then 2, then up by 2 per slot.
			s_EndlessScoreCalcParam.SameTimeVanishScoreAdjTbl = new uint[SAME_TIME_VANISH_SCORE_ADJ_TBL_NUM];

			s_EndlessScoreCalcParam.SameTimeVanishScoreAdjTbl[0] = 1;
			s_EndlessScoreCalcParam.SameTimeVanishScoreAdjTbl[1] = 2;
			s_EndlessScoreCalcParam.SameTimeVanishScoreAdjTbl[2] = 4;
			s_EndlessScoreCalcParam.SameTimeVanishScoreAdjTbl[3] = 6;
			s_EndlessScoreCalcParam.SameTimeVanishScoreAdjTbl[4] = 8;
			s_EndlessScoreCalcParam.SameTimeVanishScoreAdjTbl[5] = 10;
			s_EndlessScoreCalcParam.SameTimeVanishScoreAdjTbl[6] = 12;

			s_EndlessScoreCalcParam.uLinkScorePerPanel      = 100;
			// Thirty powers of two from 1 to 1024. From slot 4 on, each power repeats over a run
			// of slots: 16 twice, 32 three times, then 64, 128, 256 and 512 five times each. The
			// value therefore doubles only every few entries, and slot 29 alone holds 1024.
			s_EndlessScoreCalcParam.LinkScoreAdjTbl = new uint[LINK_SCORE_ADJ_TBL_NUM];
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[0] = 1;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[1] = 2;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[2] = 4;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[3] = 8;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[4] = 16;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[5] = 16;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[6] = 32;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[7] = 32;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[8] = 32;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[9] = 64;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[10] = 64;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[11] = 64;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[12] = 64;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[13] = 64;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[14] = 128;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[15] = 128;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[16] = 128;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[17] = 128;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[18] = 128;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[19] = 256;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[20] = 256;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[21] = 256;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[22] = 256;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[23] = 256;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[24] = 512;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[25] = 512;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[26] = 512;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[27] = 512;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[28] = 512;
			s_EndlessScoreCalcParam.LinkScoreAdjTbl[29] = 1024;

			s_EndlessScoreCalcParam.uLevelUpBonusScore		= 10000;// 同種魔法が消えたときのスコア
			s_EndlessScoreCalcParam.uVanishScorePerBubblePanel		= 0;// バブルを壊したときの加算スコア
			s_EndlessScoreCalcParam.uCounterStopScore		= 9999999;// 止まる数字（ストッパー）
			

			// Twenty entries that never increase: slots 0 to 3 hold 100, then values fall from 84
			// at slot 4 to 8 at slot 19.
			s_EndlessScoreCalcParam.ParamAdjByComboTbl = new uint[PARAM_ADJ_BY_COMBO_TBL_NUM];
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[0] = 100;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[1] = 100;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[2] = 100;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[3] = 100;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[4] = 84;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[5] = 78;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[6] = 70;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[7] = 64;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[8] = 58;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[9] = 50;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[10] = 48;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[11] = 44;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[12] = 40;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[13] = 38;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[14] = 34;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[15] = 28;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[16] = 20;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[17] = 14;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[18] = 10;
			s_EndlessScoreCalcParam.ParamAdjByComboTbl[19] = 8;

		}


	}
}
