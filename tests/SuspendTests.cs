/*
 * Checks how the app lifecycle hooks interact with a running game: suspend pauses and saves, a tap
 * resumes, and terminate saves data that loading writes back into the board and game state.
 */
using MagicArrows.Classes.Game;
using MagicArrows.Classes.GarsaDex.Defines;
using MagicArrows.YT.YTClasses.Components;
using MagicArrows.YT.YTClasses.Core;
using Xunit;

namespace MagicArrows.Tests
{
	public class SuspendTests
	{
		/// <summary>
		/// Reloads every stored int array before reading, so the result reflects what the lifecycle
		/// hook last wrote; index 1 holds the score.
		/// </summary>
		private static uint[] SavedBoard()
		{
			YTStorageManager storage = YTStorageManager.GetSharedInstance();
			storage.LoadIntArrayALL();
			return storage.GetIntArrayFromUserSet(GameDefine.KEY_RESUMEDATA_ENDLESS);
		}

		[Fact]
		public void SuspendPausesAndSavesTheGameAndATapResumesIt()
		{
			MagicArrow ma = Game.Board("13a3>");
			ma.m_MAD.uScore = 321;
			int arrow = Game.Id(1, 3);
			YTAppMain.suspend();
			Assert.True(Game.Menu.IsDisp(MenuID.MID_PAUSE));
			Assert.True(Game.Main.GetGameStopFlg());

			uint[] saved = SavedBoard();
			Assert.Equal(321u, saved[1]);
			// Row 3, column 1: kind, colour, direction.
			int cell = 2 + 3 * (5 * 2 + 1);
			// The offset works out to 2 + 3 * 11 = 35, so the slice compares entries 35, 36 and
			// 37.
			Assert.Equal(new uint[] { (uint)PanelKind.PK_Arrow, 3, (uint)PanelDir.PD_Right }, saved[cell..(cell + 3)]);

			// The first tap only resumes, so the arrow must still be at the same cell.
			Game.Tap(1, 3);
			Game.Step(8);
			Assert.Equal(arrow, Game.Id(1, 3));
			Assert.False(Game.Menu.IsDisp(MenuID.MID_PAUSE));
			Assert.False(Game.Main.GetGameStopFlg());

			// Only this second tap moves the arrow, here to column 2.
			Game.Tap(1, 3);
			Game.Step(8);
			Assert.Equal(arrow, Game.Id(2, 3));
		}

		[Fact]
		public void SuspendOnTheMainMenuOpensNoPauseMenu()
		{
			// With the main menu up, suspend must leave the game neither paused nor stopped.
			Game.Menu.SetDisp(MenuID.MID_MAIN, true);
			YTAppMain.suspend();
			Assert.False(Game.Menu.IsDisp(MenuID.MID_PAUSE));
			Assert.False(Game.Main.GetGameStopFlg());
		}

		[Fact]
		public void TerminateSavesAndLoadingRestoresTheSavedGame()
		{
			MagicArrow ma = Game.Board("13a3>", "24l6v");
			ma.m_MAD.uLevel = 3;
			ma.m_MAD.uScore = 4567;
			YTAppMain.terminate();
			Assert.Equal(4567u, SavedBoard()[1]);

			// Loading a different board first shows that the asserted values come from the save
			// and not from the current board.
			Game.Board("13a4<");
			Game.Main.LoadAllGameData();
			Assert.Equal(3u, ma.m_MAD.uLevel);
			Assert.Equal(4567u, ma.m_MAD.uScore);
			Assert.Equal(PanelColor.PC_Green, Game.Cell(1, 3).Color);
			Assert.Equal(PanelDir.PD_Right, Game.Cell(1, 3).Dir);
			Assert.Equal(PanelKind.PK_Link, Game.Cell(2, 4).Kind);
			Assert.Equal(PanelKind.PK_Wall, Game.Cell(0, 1).Kind);
		}
	}
}
