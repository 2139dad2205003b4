/*
 * Checks the single shared boot, in which the splash gives way to the main menu and its music.
 * Also checks that storage slots saved to persistent memory win over later unsaved writes and over
 * defaults.
 */
using MagicArrows.YT.YTClasses.Components;
using Xunit;

namespace MagicArrows.Tests
{
	public class BootTests
	{
		[Fact]
		public void BootReachesTheMainMenuWithTheOpeningBgmAfterTheSplash()
		{
			Assert.InRange(Game.SplashFrames, 260, 290);
			Assert.True(Game.MainMenuAfterSplash);
			Assert.True(Game.OpeningBgmAfterSplash);
			Assert.False(Game.OpeningBgmBeforeBoot);
		}

		[Fact]
		public void SavedSlotsAreReadBackAndKeptOverTheirDefaults()
		{
			YTStorageManager storage = YTStorageManager.GetSharedInstance();
			// The boot counted itself in slot 19 and saved it.
			Game.Step(1);
			// The in-memory slot is zeroed first, so the 1 can only come back from the saved data.
			storage.SetUIntToUserSet(0, 19);
			storage.LoadUIntALL();
			Assert.Equal(1u, storage.GetUIntFromUserSet(19));

			storage.SetBoolToUserSet(true, 40);
			storage.SetIntArrayToUserSet(new uint[] { 7, 8, 9 }, 2, 41);
			storage.WaitSynchronizedOfUserSet();
			storage.SetBoolToUserSet(false, 40);
			storage.SetIntArrayToUserSet(new uint[] { 1 }, 1, 41);
			// The second pair of writes was never synchronized, so loading restores the saved true
			// and the array saved with length 2, giving {7, 8} rather than {7, 8, 9}.
			storage.LoadBoolALL();
			storage.LoadIntArrayALL();
			Assert.True(storage.GetBoolFromUserSet(40));
			Assert.Equal(new uint[] { 7, 8 }, storage.GetIntArrayFromUserSet(41));

			// A default does not replace a slot that already holds a value.
			storage.SetDefaultBoolToUserSet(false, 40);
			Assert.True(storage.GetBoolFromUserSet(40));
		}
	}
}
