/*
 * Singleton device task: capability flags are fixed in InitMembers, and the date getters read the
 * local clock through DateTime.Now. GetSharedInstance initializes it once and attaches it to the
 * root task if it has no parent; CreateTask can then reparent it and run its setup. Reset, Update
 * and Render only return true.
 */
using System;

using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Core;

namespace MagicArrows.YT.YTClasses.Components
{
	/// <summary>
	/// デバイスマネージャー.
	/// シングルトンクラス.
	/// </summary>
	public class YTDeviceManager : YTTask
	{
		static private bool				bInitialized = false;
		static private YTDeviceManager		SharedInstance = new YTDeviceManager();
		public bool						m_bSimulator;					// If Mobile Simulator is used, enables this option
		public bool						m_bRetinaDisplay;		// Retina Display device is checked
		public bool						m_bMultitaskingSupported;
		public bool						m_bGameCenterAvailable;
		public bool						m_DBG_bFileSharingMode;
				
		/// <summary>
		/// Goes through GetSharedInstance, so repeated calls reuse one instance and only change its
		/// parent.
		/// </summary>
		static public YTDeviceManager CreateTask ( YTTask pParentTask )
		{
			YTDeviceManager pDevMgSg = GetSharedInstance();
			
			if ( pParentTask != null ) {
				pDevMgSg.SetParent( pParentTask );
			}
			
			pDevMgSg.ProcAfterCreateTask();

			return pDevMgSg;
		}
		
		/// <summary>
		/// The first call runs InitMembers and links the instance to the root task; later calls
		/// return it unchanged.
		/// </summary>
		static public YTDeviceManager GetSharedInstance ()
		{
			if ( !bInitialized ) {
				SharedInstance.InitMembers();
				bInitialized = true;
				
				if ( null == SharedInstance.GetParent() ) {
					YTTask rootTask = YTTaskManager.GetRootTask();
					SharedInstance.SetParent( rootTask );
				}
			}
			
			return SharedInstance;
		}		

		protected void InitMembers ()
		{
			m_bSimulator = false;
			m_bRetinaDisplay = true;
			m_bMultitaskingSupported = true;
			m_bGameCenterAvailable = false;
			m_DBG_bFileSharingMode = false;
		}

		bool ProcAfterCreateTask ()
		{
			return true;
		}
		
		public override bool Reset ()
		{
			return true;
		}
		
		public override bool Update ()
		{
			return true;
		}
		
		public override bool Render ()
		{
			return true;
		}
		
		public bool	IsSimulator ()
		{
			return m_bSimulator;
		}
		
		public bool	IsRetinaDisplay ()
		{
			return m_bRetinaDisplay;
		}
		
		public bool	IsMultitaskingSupported ()
		{
			return m_bMultitaskingSupported;
		}
		
		public bool	IsGameCenterAvailable ()
		{
			return m_bGameCenterAvailable;
		}

		public bool IsFileSharingMode ()
		{
			return m_DBG_bFileSharingMode;
		}

		public void SetAutoLock ( bool bOn )
		{
		}

		/// <summary>
		/// Each getter reads the clock on its own, so year, month and day taken by separate calls
		/// can come from different moments, for example across midnight.
		/// </summary>
		public uint GetDateYear ()
		{
			return (uint)System.DateTime.Now.Year;
		}
		
		public uint GetDateMonth ()
		{
			return (uint)System.DateTime.Now.Month;
		}

		public uint GetDateDay ()
		{
			return (uint)System.DateTime.Now.Day;
		}

		public uint GetDateHour ()
		{
			return (uint)System.DateTime.Now.Hour;
		}
		
		public uint GetDateMinute ()
		{
			return (uint)System.DateTime.Now.Minute;
		}
		
		public uint GetDateSecond ()
		{
			return (uint)System.DateTime.Now.Second;
		}

		public bool CanOpenURL ( String pCStringURL )
		{
			return true;
		}
		
		public void OpenURL ( String pCStringURL )
		{
		}
		
		public bool IsLanguageJapanese ()
		{
			return true;
		}
	}
}
