/*
 * Numbers sound channels from 0, with -1 meaning no channel and CH_ID_MAX, here 6, giving the
 * channel count.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicArrows.Classes.GarsaDex.SoundTable
{
	public enum ChannelID
	{
		CH_ID_None = -1,
		CH_ID_MUSIC = 0,
		CH_ID_MENU,
		CH_ID_FLIP,
		CH_ID_VANISH,
		CH_ID_LINK,
		CH_ID_LEVEL_UP,
		CH_ID_MAX
	}
}
