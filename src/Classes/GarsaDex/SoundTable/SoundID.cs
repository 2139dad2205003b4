/*
 * Numbers music tracks and sound effects from 0 in declaration order, with -1 meaning no sound.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicArrows.Classes.GarsaDex.SoundTable
{
	public enum SoundID
	{
		SND_ID_None	= -1,
		
		SND_ID_OPENING = 0,
		SND_ID_BGM_00,
		SND_ID_BGM_01,
		SND_ID_BGM_02,
		SND_ID_BGM_03,
		SND_ID_BGM_04,
		SND_ID_PUZZLE_ENDING,
		SND_ID_FREE_VER_ENDING,
		SND_ID_DECIDE,
		SND_ID_CANCEL,
		SND_ID_FLIP,
		SND_ID_VANISH,
		SND_ID_LINK_00,
		SND_ID_LINK_02,
		SND_ID_LINK_04,
		SND_ID_LINK_06,
		SND_ID_LINK_07,
		SND_ID_OVER_LINK,
		SND_ID_LINK_VANISH,
		SND_ID_BUBBLE_VANISH,
		SND_ID_LEVEL_UP,
		SND_ID_CONGRATS,
		SND_ID_ELECTRIC,
		SND_ID_CHANGE_LINK,
		SND_ID_GAME_OVER,
		SND_ID_NEW_RECORD,
		SND_ID_ALERT,
		/// <summary>
		/// Equals 27, the count of real sounds. Adding a member just above it leaves earlier values
		/// unchanged, but inserting one higher up shifts every later value.
		/// </summary>
		SND_ID_MAX
	}
}
