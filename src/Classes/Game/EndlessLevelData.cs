/*
 * Holds one endless level's tuning values. MagicArrow.SetLevelParam picks the current level's row
 * from EndlessLevelDataTable, reusing the last row past its end, and copies each field into the
 * game data.
 */
namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// エンドレスモードの LEVEL ごとのデータ: the level's values of MagicArrowsData, in its order.
	/// </summary>
	public struct EndlessLevelData
	{
		/// <summary>
		/// SetLevel copies this into a countdown, and CheckLevelUp goes up a level once that
		/// countdown is 0 or below.
		/// </summary>
		public int	nPanelNumForNextLevel;
		public uint	uSafetyTime;
		public int	nPlainChangeMaxNum;
		public int	nPlainTimerSpeed;
		public int	nPlainTimerSpeedAcceleration;
		public int	nPlainTimerSpeedMax;
		public int	nChangingPlainTimer;

		/// <summary>
		/// New non-link panels take colour Random.Next(nPanelColorNum), so a colour from 0 to this
		/// count minus one.
		/// </summary>
		public int	nPanelColorNum;
		public int	nLinkPanelMaxNum;
		/// <summary>
		/// Each PopPer is a percent tested against Random.Next(100), in the order plain, bubble,
		/// obstacle, link, and only while fewer than its MaxNum of that kind are active. The first
		/// hit wins, so with plain 50 and bubble 50 a bubble comes about a quarter of the time.
		/// </summary>
		public int	nLinkPanelPopPer;
		public int	nPlainPanelMaxNum;
		public int	nPlainPanelPopPer;
		public int	nObstaclePanelMaxNum;
		public int	nObstaclePanelPopPer;
		public int	nLinkColorObstaclePopPer;
		public int	nBubblePanelMaxNum;
		public int	nBubblePanelPopPer;

		public int	nPanelVanishingFlashAnmTime;
		public int	nPanelLinkingWaitTime;
		public int	nPanelLinkingSupportTime;

		public EndlessLevelData( int nPanelNumForNextLevel, int uSafetyTime, int nPlainChangeMaxNum, int nPlainTimerSpeed,
		                         int nPlainTimerSpeedAcceleration, int nPlainTimerSpeedMax, int nChangingPlainTimer,
		                         char nPanelColorNum, char nLinkPanelMaxNum, char nLinkPanelPopPer, char nPlainPanelMaxNum,
		                         char nPlainPanelPopPer, char nObstaclePanelMaxNum, char nObstaclePanelPopPer,
		                         char nLinkColorObstaclePopPer, char nBubblePanelMaxNum, char nBubblePanelPopPer,
		                         int nPanelVanishingFlashAnmTime, int nPanelLinkingWaitTime, int nPanelLinkingSupportTime )
		{
			this.nPanelNumForNextLevel = nPanelNumForNextLevel;
			// In an unchecked context a negative value wraps, so -1 becomes 4294967295.
			this.uSafetyTime = (uint)uSafetyTime;
			this.nPlainChangeMaxNum = nPlainChangeMaxNum;
			this.nPlainTimerSpeed = nPlainTimerSpeed;
			this.nPlainTimerSpeedAcceleration = nPlainTimerSpeedAcceleration;
			this.nPlainTimerSpeedMax = nPlainTimerSpeedMax;
			this.nChangingPlainTimer = nChangingPlainTimer;

			// The char arguments widen to int by their character code.
			this.nPanelColorNum = nPanelColorNum;
			this.nLinkPanelMaxNum = nLinkPanelMaxNum;
			this.nLinkPanelPopPer = nLinkPanelPopPer;
			this.nPlainPanelMaxNum = nPlainPanelMaxNum;
			this.nPlainPanelPopPer = nPlainPanelPopPer;
			this.nObstaclePanelMaxNum = nObstaclePanelMaxNum;
			this.nObstaclePanelPopPer = nObstaclePanelPopPer;
			this.nLinkColorObstaclePopPer = nLinkColorObstaclePopPer;
			this.nBubblePanelMaxNum = nBubblePanelMaxNum;
			this.nBubblePanelPopPer = nBubblePanelPopPer;

			this.nPanelVanishingFlashAnmTime = nPanelVanishingFlashAnmTime;
			this.nPanelLinkingWaitTime = nPanelLinkingWaitTime;
			this.nPanelLinkingSupportTime = nPanelLinkingSupportTime;
		}
	}
}
