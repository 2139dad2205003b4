/*
 * Builds boards with Game.Board and checks runs of three, link relays, scoring, the score cap and
 * level-up. Expected scores come from the endless score table rather than fixed numbers, so they
 * track any change to its values. Test panels use colours 3 and up, so a lower-coloured arrow
 * shows that the game dealt a new panel after a vanish.
 */
using System.Collections.Generic;
using System.Linq;
using MagicArrows.Classes.Game;
using MagicArrows.Classes.Game.Tables;
using MagicArrows.PSMobile;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace MagicArrows.Tests
{
	public class MatchTests
	{
		private static EndlessScoreCalcParam Param { get { return EndlessScoreCalcParamTable.s_EndlessScoreCalcParam; } }

		/// <summary>
		/// A panel of the level-1 game put in by the game, not by the test (whose colours are 3 up).
		/// </summary>
		private static bool IsNewArrow(PanelData panel)
		{
			return panel.Kind == PanelKind.PK_Arrow && !panel.bVanishing && (int)panel.Color < 3;
		}

		private static uint LinkScore(int linkCnt, int overLinkCnt)
		{
			// One relay step scores the per-panel value times the chain adjustment at index
			// linkCnt - 1, times one more than the over-link count. For example, the third step
			// with one over link uses LinkScoreAdjTbl[2] * 2.
			return Param.uLinkScorePerPanel * Param.LinkScoreAdjTbl[linkCnt - 1] * (uint)(overLinkCnt + 1);
		}

		[Fact]
		public void ThreeArrowsOfOneColourVanishAndTheMiddleBecomesALinkPanel()
		{
			// Row 3 holds three colour-3 arrows, while row 5 puts colour 4 in its middle, so only
			// row 3 matches.
			MagicArrow ma = Game.Board("03a3^", "13a3>", "23a3v", "05a3^", "15a4^", "25a3^");
			int leader = Game.Id(1, 3);
			Game.Step(1);
			Assert.True(Game.Cell(0, 3).bVanishing);
			Assert.Equal(Param.uVanishScorePerPanel * 3 * Param.SameTimeVanishScoreAdjTbl[0], ma.m_MAD.uScore);

			// The score is unchanged after the flash time and 15 more frames, so the leader
			// turning into a link adds nothing.
			Game.Step(ma.m_MAD.nPanelVanishingFlashAnmTime + 15);
			Assert.Equal(leader, Game.Id(1, 3));
			Assert.Equal(PanelKind.PK_Link, Game.Cell(1, 3).Kind);
			Assert.Equal(PanelColor.PC_Link, Game.Cell(1, 3).Color);
			// The middle panel keeps its id and its > direction when it becomes the link.
			Assert.Equal(PanelDir.PD_Right, Game.Cell(1, 3).Dir);
			Assert.True(IsNewArrow(Game.Cell(0, 3)));
			Assert.True(IsNewArrow(Game.Cell(2, 3)));
			Assert.Equal(Param.uVanishScorePerPanel * 3 * Param.SameTimeVanishScoreAdjTbl[0], ma.m_MAD.uScore);
			// Mixed colours stay.
			Assert.Equal(PanelColor.PC_Green, Game.Cell(0, 5).Color);
			Assert.False(Game.Cell(1, 5).bVanishing);
		}

		[Fact]
		public void ATappedLinkRelaysAlongTheArrowsAndTheChainVanishesWithItsScore()
		{
			// link > down, arrow v, link-coloured link > into a wall: the chain ends there.
			MagicArrow ma = Game.Board("03l6>", "13a3v", "14l6>");
			Game.Tap(0, 3);
			Assert.True(Game.Cell(0, 3).bLinking);

			Game.Step(3 * ma.m_MAD.nPanelLinkingWaitTime + 30);
			// The first two steps score with no over link; the third, reaching the second link, is
			// scored with one.
			Assert.Equal(LinkScore(1, 0) + LinkScore(2, 0) + LinkScore(3, 1), ma.m_MAD.uScore);
			Assert.True(IsNewArrow(Game.Cell(0, 3)));
			Assert.True(IsNewArrow(Game.Cell(1, 3)));
			Assert.True(IsNewArrow(Game.Cell(1, 4)));
			Assert.False(ma.m_MAD.bPanelsLinking);
			Assert.Equal(ma.m_MAD.nPanelNumForNextLevel - 3, ma.m_MAD.nPanelNumForNextLevel_AHEAD);
		}

		[Fact]
		public void ARelayOverTheTopEdgeDrawsItsArrowsCopyInTheBottomRowOnly()
		{
			// The link arrows of column 0 are drawn at x 5 + 20: the screen's Y in the upright game.
			MagicArrow ma = Game.Board("06l6v", "01a3>");
			Game.Tap(0, 6);
			List<float> arrowYs = new List<float>();
			for (int frame = 0; frame < 3 * ma.m_MAD.nPanelLinkingWaitTime; frame++) {
				Game.Step(1);
				arrowYs.AddRange(Graphics2D.GetScene().Children.OfType<SpriteUV>().Where(sprite => sprite.Position.Y == 25).Select(sprite => sprite.Position.X));
			}
			// Entering row 1 from above, the copy leaves row 6 downward; at rest in row 1 it has none.
			Assert.Contains(782f, arrowYs);
			Assert.All(arrowYs, y => Assert.InRange(y, 145f, 806f));
		}

		[Fact]
		public void AChainThatMeetsAVanishingPanelStopsThereAndVanishes()
		{
			MagicArrow ma = Game.Board("03l6>", "12a3^", "13a3^", "14a3^");
			Game.Tap(0, 3);
			// Column 1 at rows 2 to 4 is a run of three already vanishing, so the relay that
			// reaches (1, 3) after one wait plus the support time stops there.
			Game.Step(ma.m_MAD.nPanelLinkingWaitTime + ma.m_MAD.nPanelLinkingSupportTime + 2);
			Assert.True(Game.Cell(0, 3).bVanishing);
			Assert.False(Game.Cell(1, 3).bLinking);

			Game.Step(ma.m_MAD.nPanelVanishingFlashAnmTime);
			Assert.True(IsNewArrow(Game.Cell(0, 3)));
			Assert.Equal(PanelKind.PK_Link, Game.Cell(1, 3).Kind);
			// The vertical run of three plus the single relay step from the tapped link; (1, 3) is
			// the middle of that run, so it becomes the link.
			Assert.Equal(Param.uVanishScorePerPanel * 3 * Param.SameTimeVanishScoreAdjTbl[0] + LinkScore(1, 0), ma.m_MAD.uScore);
		}

		[Fact]
		public void TheScoreStopsAtTheCounterStop()
		{
			MagicArrow ma = Game.Board("03l6>");
			// One below the cap, so the first relay step would pass the cap and the score is
			// clamped during the tap's own frames.
			ma.m_MAD.uScore = Param.uCounterStopScore - 1;
			Game.Tap(0, 3);
			Assert.Equal(Param.uCounterStopScore, ma.m_MAD.uScore);
		}

		[Fact]
		public void EnoughRelaysRaiseTheLevelWithItsBonusAndHoldTapsMeanwhile()
		{
			// A snake through rows 1 to 5 from a link: 25 panels, as many as level 1 needs.
			string[] snake = new string[26];
			for (int n = 0; n < 25; n++) {
				// Odd rows run left to right and even rows right to left, each turning down at its
				// last cell. Colours alternate 3 and 4 by the parity of x + y, so no row or column
				// holds three of one colour.
				int y = 1 + n / 5, x = (y % 2 == 1) ? n % 5 : 4 - n % 5;
				char dir = (n % 5 == 4) ? 'v' : (y % 2 == 1) ? '>' : '<';
				snake[n] = string.Format("{0}{1}{2}{3}{4}", x, y, n == 0 ? 'l' : 'a', n == 0 ? 6 : 3 + (x + y) % 2, dir);
			}
			snake[25] = "06a5>";
			MagicArrow ma = Game.Board(snake);
			Game.Tap(0, 1);
			// The level-up bonus plus each of the 25 relay steps, all with no over link.
			uint expected = Param.uLevelUpBonusScore;
			for (int cnt = 1; cnt <= 25; cnt++) expected += LinkScore(cnt, 0);

			int frames = 0;
			while (!ma.m_MAD.bLevelUp && frames++ < 1000) Game.Step(1);
			Assert.Equal(2u, ma.m_MAD.uLevel);
			Assert.Equal(expected, ma.m_MAD.uScore);
			Assert.Contains("LEVEL UP", Game.Words());

			int held = Game.Id(0, 6);
			// During the level-up pause, a tap on the > arrow at (0, 6) is held and does not swap.
			Game.Tap(0, 6);
			Game.Step(8);
			Assert.Equal(held, Game.Id(0, 6));

			Game.Step((int)MagicArrows.Classes.GarsaDex.Defines.GameDefine.LEVEL_UP_BLANK_TIME);
			Assert.False(ma.m_MAD.bLevelUp);
			Assert.DoesNotContain("LEVEL UP", Game.Words());
			Game.Tap(0, 6);
			Game.Step(8);
			// Once the pause is over, the same tap swaps the arrow into (1, 6).
			Assert.Equal(held, Game.Id(1, 6));
		}
	}
}
