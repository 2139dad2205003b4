using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core;

namespace MagicArrows.PSMobile
{
	/// <summary>
	/// Tracks screen orientation from the accelerometer; Update must be called every frame for
	/// detection to follow the device.
	/// </summary>
	public class PSMApplication
	{
		public const bool SCREEN_TYPE_HORIZONTAL = true;	// Horizontal ( 横画面 )
		public const bool SCREEN_TYPE_VERTICAL   = false;	// Vertical   ( 縦画面 )
		private static bool m_ScreenChange = true;			// Enable Detection of direction
		private static bool m_ScreenType   = SCREEN_TYPE_HORIZONTAL;		// current screen direction
		private static float m_ScreenChangeAccelerationX = 0.3f;			// Value of classification for accelerometer

		private static Vector3 m_Acceleration;				// Acceleration
		private static Vector3 m_Velocity;					// Speed

		// Whether the detection of the screen direction
		public static void ScreenChangeEnable( bool enable )
		{
			m_ScreenChange = enable;
		}

		// set screen-type
		public static void SetScreenType( bool type )
		{
			m_ScreenType = type;
		}

		// get screen-type
		public static bool GetScreenType()
		{
			return m_ScreenType;
		}

		// Procedure of screen-mode change detection
		private static void ScreenChangeProc()
		{
			// Acceleration X above 0.3 means vertical, anything else horizontal. There is no
			// hysteresis, so values near 0.3 can switch every frame.
			m_ScreenType = (m_Acceleration.X > m_ScreenChangeAccelerationX) ? SCREEN_TYPE_VERTICAL : SCREEN_TYPE_HORIZONTAL;
		}

		// Update
		public static void Update()
		{
			// set current acceleration
			MotionData motion = Motion.GetData(0);
			m_Acceleration = motion.Acceleration;
			m_Velocity     = motion.AngularVelocity;

			if( m_ScreenChange == true )
			{
				ScreenChangeProc();
			}
		}
	}
}
