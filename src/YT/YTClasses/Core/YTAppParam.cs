/*
 * Holds fixed screen and timing settings in one lazily set-up instance: the first getter call runs
 * InitMembers, which sets a 320 by 480 screen, its halves, 30 FPS and the matching frame interval.
 */
namespace MagicArrows.YT.YTClasses.Core
{
	public class YTAppParam
	{
		public static float GetScreenW() { return GetSharedInstance().m_fScreenW; }
		public static float GetScreenH() { return GetSharedInstance().m_fScreenH; }

		public static float GetScreenWh() { return GetSharedInstance().m_fScreenWh; }
		public static float GetScreenHh() { return GetSharedInstance().m_fScreenHh; }
		
		public static int GetFPS() { return GetSharedInstance().m_nFPS; }
		public static float GetFrameInterval() { return GetSharedInstance().m_fFrameInterval; }

		public static YTAppParam GetSharedInstance()
		{
			if (bInitialized == false) {
				SharedInstance.InitMembers ();
				bInitialized = true;
			}
			return SharedInstance;
		}

		private void InitMembers()
		{							//ファイルシステム未実装なので起動時のFPS
			m_fScreenW = 320.0f;
			m_fScreenH = 480.0f;
			// Halves are precomputed as 160 and 240 so callers need not divide.
			m_fScreenWh = m_fScreenW*0.5f;
			m_fScreenHh = m_fScreenH*0.5f;
			m_nFPS = 30;
			// 1/30 is about 0.0333 seconds per frame; this relies on m_nFPS being set on the line
			// before.
			m_fFrameInterval = 1.0f/m_nFPS;
		}

		public YTAppParam()
		{
		}

		private static bool bInitialized = false;
		private static YTAppParam SharedInstance = new YTAppParam();

		private float	m_fScreenW;
		private float	m_fScreenH;

		private float	m_fScreenWh;
		private float	m_fScreenHh;

		private int		m_nFPS;
		private float	m_fFrameInterval;
	}
}
