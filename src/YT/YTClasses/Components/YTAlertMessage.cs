/*
 * Static alert entry points backed by a shared instance that is set up on first use.
 * IsMessageShown reports the static m_bShown flag, which GameMain polls each frame to clear its
 * starting-message flag.
 */
using MagicArrows.YT.YTClasses.Defines;

namespace MagicArrows.YT.YTClasses.Components
{
	/// <summary>
	/// アラート管理クラス.
	/// </summary>
	public class YTAlertMessage
	{
		#region <SharedInstance>
		
		static private bool				m_bShown = false;
		static private bool				bInitialized = false;
		static private YTAlertMessage		SharedInstance = new YTAlertMessage();
		
		/// <summary>
		/// The first call runs InitMembers once; later calls return the same instance.
		/// </summary>
		static public YTAlertMessage GetSharedInstance ()
		{
			if ( !bInitialized ) {
				SharedInstance.InitMembers();
				bInitialized = true;
			}
			
			return SharedInstance;
		}
		
		#endregion
		
		static public void PopAlertMessage ( string pTitle, string pMsg )
		{
		}
		
		static public void PopAlertMessageLocalized ( string pTitleL, string pMsgL )
		{
		}
		
		static public void PopAlertMessageLocalizedMsg ( string pTitle, string pMsgL )
		{
		}

		static public bool IsMessageShown ()
		{
			GetSharedInstance();
			
			return m_bShown;
		}
				
		protected void InitMembers ()
		{
		}
	}
}
