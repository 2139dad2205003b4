/*
 * Drives the shared boot through Game's scripted touches and checks which panel id sits in which
 * cell afterwards. A tap swaps an arrow with the panel it points at, wrapping across the edge. A
 * tap on a panel whose target is busy bumps and flips later. A drag along an arrow pushes each
 * passed panel back one cell. A drag against the arrow, or a tap off the board, leaves the frame
 * table unchanged.
 */
using System.Linq;
using MagicArrows.Classes.Game;
using Xunit;

namespace MagicArrows.Tests
{
	public class BoardTests
	{
		[Fact]
		public void ATapOnTheMainMenuStartsAnEndlessGameWithNoRunOfThree()
		{
			Game.Menu.SetDisp(MenuID.MID_MAIN, true);
			Game.Tap(2, 3);
			Game.Step(5);

			MagicArrow ma = Game.Arrows;
			Assert.False(Game.Menu.IsDisp(MenuID.MID_MAIN));
			Assert.True(ma.m_MAD.bEndlessMode);
			Assert.True(Game.Main.GetResumableFlg());
			Assert.Equal(1u, ma.m_MAD.uLevel);
			Assert.Equal(0u, ma.m_MAD.uScore);
			// Game.Board's loop shows 5 columns by rows 1 to 6, or 30 cells, so no panel is
			// vanishing on the freshly dealt board.
			Assert.Equal(30, ma.m_MAD.Panels.Count(panel => panel.bActive && !panel.bVanishing));
			Assert.Contains("SCORE 0", Game.Words());
			Assert.Contains("LEVEL 1", Game.Words());
		}

		[Fact]
		public void ATapOnAnArrowSwapsItWithThePanelItPointsAtAcrossTheEdgeToo()
		{
			Game.Board("13a3>", "42a4>");
			int arrow = Game.Id(1, 3), target = Game.Id(2, 3);
			Game.Tap(1, 3);
			Game.Step(8);
			Assert.Equal(arrow, Game.Id(2, 3));
			Assert.Equal(target, Game.Id(1, 3));

			int edgeArrow = Game.Id(4, 2), wrapped = Game.Id(0, 2);
			Game.Tap(4, 2);
			Game.Step(8);
			Assert.Equal(edgeArrow, Game.Id(0, 2));
			Assert.Equal(wrapped, Game.Id(4, 2));
			// The moved arrow's own frame index must also name the wrapped cell, not only the
			// frame table.
			Assert.Equal(new[] { 0, 2 }, new[] { Game.Cell(0, 2).PanelFrameIdx.x, Game.Cell(0, 2).PanelFrameIdx.y });
		}

		[Fact]
		public void ATapWhoseTargetIsBusyBumpsAndFlipsOnceItIsFree()
		{
			Game.Board("13a3>", "33a4<");
			int a = Game.Id(1, 3), b = Game.Id(2, 3), c = Game.Id(3, 3);
			Game.Tap(1, 3);
			// The first swap still holds (2, 3), the target of the left arrow at (3, 3). That
			// arrow bumps and keeps its cell, then flips with a, which by then sits at (2, 3).
			Game.Tap(3, 3);
			Assert.True(Game.Cell(3, 3).bBumping);
			Assert.Equal(c, Game.Id(3, 3));

			Game.Step(20);
			Assert.Equal(b, Game.Id(1, 3));
			Assert.Equal(c, Game.Id(2, 3));
			Assert.Equal(a, Game.Id(3, 3));
			Assert.False(Game.Cell(2, 3).bBumping);
		}

		[Fact]
		public void ADragAlongAnArrowPushesThePassedPanelsBackOneCellEach()
		{
			Game.Board("03a3>", "13a4^", "23a5v");
			int dragged = Game.Id(0, 3), first = Game.Id(1, 3), second = Game.Id(2, 3);
			Game.Drag(0, 3, 1, 3, 2, 3);
			Game.Step(8);
			Assert.Equal(dragged, Game.Id(2, 3));
			Assert.Equal(first, Game.Id(0, 3));
			Assert.Equal(second, Game.Id(1, 3));
			Assert.False(Game.Cell(2, 3).bSliding);
			Assert.False(Game.Cell(0, 3).bPushSliding);
		}

		[Fact]
		public void ADragAgainstTheArrowAndATapOffTheGridChangeNothing()
		{
			MagicArrow ma = Game.Board("23a3>");
			int[,] before = (int[,])ma.m_MAD.PanelFrame.Clone();
			// The drag runs against the > arrow, and row 0 lies outside the played rows 1 to 6, so
			// neither input should move or flip anything.
			Game.Drag(2, 3, 1, 3);
			Game.Tap(2, 0);
			Game.Step(8);
			Assert.Equal(before, ma.m_MAD.PanelFrame);
			Assert.False(ma.m_MAD.bPanelsFlipping);
		}
	}
}
