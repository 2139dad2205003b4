/*
 * Checks drawing results in the shared scene: clips for two textures under one sprite-list name
 * must add one sprite list per texture, a rect sprite must be created and disposed, and a label
 * drawn in horizontal mode must keep a zero angle.
 */
using System.Linq;
using MagicArrows.Classes.GarsaDex.GraphicsID;
using MagicArrows.PSMobile;
using MagicArrows.YT.YTClasses.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace MagicArrows.Tests
{
	public class ScreenTests
	{
		[Fact]
		public void EachTexturesSpriteListReachesTheSceneAndARectDisposesCleanly()
		{
			Game.Step(1);
			YTTextureManager.SetImageClipForSpriteList("LISTED", TextureID.TEX_ID_GAME_PANELS_00, 0.0f, 0.0f, 60.0f, 60.0f, 60.0f, 60.0f);
			YTTextureManager.SetImageClipForSpriteList("LISTED", TextureID.TEX_ID_GAME_PANELS_01, 0.0f, 0.0f, 60.0f, 60.0f, 60.0f, 60.0f);
			Assert.Equal(2, Graphics2D.GetScene().Children.OfType<SpriteList>().Count());

			Graphic2DSprite rect = new Graphic2DSprite();
			rect.CreateRect();
			rect.Dispose();
		}

		[Fact]
		public void ALabelReusedInTheHorizontalScreenIsNotRotated()
		{
			Game.Step(1);
			// Clearing the font list first means the assertion finds the label created by this
			// test's draw call.
			GraphicFont.ClearFontList();
			PSMApplication.SetScreenType(PSMApplication.SCREEN_TYPE_HORIZONTAL);
			GraphicFont.DrawString(10, 10, "ACROSS");
			// The check runs after the switch back to vertical, so the later screen type must not
			// rotate the earlier label.
			PSMApplication.SetScreenType(PSMApplication.SCREEN_TYPE_VERTICAL);
			Assert.Equal(0.0f, Graphics2D.GetScene().Children.OfType<Label>().First(label => label.Text == "ACROSS").Angle);
		}
	}
}
