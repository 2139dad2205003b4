/*
 * Holds absolute device paths under /Application/ for two splash images, and a version number
 * split across three integer constants.
 */
namespace MagicArrows.YT.YTClasses.Defines
{
	/// <summary>
	/// Splash images and the version, 01.00.00.
	/// </summary>
	public class YTdefine
	{
		public const string SPLASH_SCREEN_PNG_NAME	= "/Application/asset/img/splash_00.png";
		public const string HAMSTERLOGO_PNG_NAME	= "/Application/asset/img/splash_01.png";

		public const int YT_VER_110000 = 1;
		public const int YT_VER_001100 = 0;
		public const int YT_VER_000011 = 0;
	}
}
