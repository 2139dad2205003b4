/*
 * Lists texture slots as consecutive integers: -1 for no texture, then resident entries from 0,
 * then the game's own textures, then an end marker. Members without an explicit value each take
 * the previous value plus one. So TEX_ID_MAX equals the number of real slots, and inserting a
 * member shifts every value after it.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicArrows.Classes.GarsaDex.GraphicsID
{
	public enum TextureID
	{
		/// <summary>
		/// -1 lies outside the 0 to TEX_ID_MAX - 1 range, so it can never equal a real slot.
		/// </summary>
		TEX_ID_None = -1,
		
		TEX_ID_RESIDENT_RECT = 0,
		TEX_ID_RESIDENT_DEBUG_FONT_00,
		
		TEX_ID_GAME_LOGO_00,
		TEX_ID_GAME_LOGO_01,
		TEX_ID_GAME_PANELS_00,
		TEX_ID_GAME_PANELS_01,
		TEX_ID_GAME_PANELS_03,
		TEX_ID_GAME_FRAME_00,
		TEX_ID_GAME_HELP_FRAME_00,
		TEX_ID_GAME_EFF_COUNTER_00,
		TEX_ID_GAME_EFF_PROGRESS_00,
		TEX_ID_GAME_EFF_ELECTRIC_00,
		TEX_ID_GAME_HUD_00,
		TEX_ID_GAME_UI_MAIN_MENU_00,
		TEX_ID_GAME_UI_MAIN_MENU_01,
		TEX_ID_GAME_UI_MAIN_MENU_02,
		TEX_ID_GAME_UI_PAUSE_MENU_00,
		TEX_ID_GAME_UI_GAME_OVER_MENU_00,
		TEX_ID_GAME_UI_PUZZLE_SELECT_MENU_00,
		TEX_ID_GAME_UI_PUZZLE_RESULT_MENU_00,
		TEX_ID_GAME_UI_PUZZLE_HELP_MENU_00,
		TEX_ID_GAME_UI_OPTIONS_MENU_00,
		TEX_ID_GAME_UI_OPTIONS_MENU_01,
		TEX_ID_GAME_UI_COLORBLIND_ADJUST_MENU_00,
		TEX_ID_GAME_UI_COLORBLIND_ADJUST_MENU_01,
		TEX_ID_GAME_UI_RECORDS_MENU_00,
		TEX_ID_GAME_UI_RECORDS_MENU_01,
		TEX_ID_GAME_UI_CREDITS_MENU_00,
		TEX_ID_GAME_UI_HELP_MENU_00,
		TEX_ID_GAME_UI_HELP_MENU_TEXT_00,
		TEX_ID_GAME_UI_HELP_MENU_PICT_00,
		TEX_ID_GAME_UI_HELP_MENU_PICT_07,
		TEX_ID_GAME_UI_FINGER_00,
		TEX_ID_GAME_UI_PUZZLE_ENDING_MENU_00,
		TEX_ID_GAME_UI_FREE_VER_ENDING_MENU_00,
		TEX_ID_GAME_UI_SCREEN_FRAME,
		
		/// <summary>
		/// Declared after the screen frame, so its value is 36, not next to TEX_ID_GAME_FRAME_00
		/// (7).
		/// </summary>
		TEX_ID_GAME_FRAME_01,
		
		/// <summary>
		/// Equals 37: two resident entries, thirty-four game entries and TEX_ID_GAME_FRAME_01.
		/// </summary>
		TEX_ID_MAX
	}
}
