/*
 * Base game-main task that owns the splash-fade state (flag, alpha, phase, wait) used by
 * subclasses. Update and Render only forward to the virtual fade hooks, which do nothing here.
 * Suspend, Resume and Terminate are empty hooks for subclasses to override.
 */
using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Core;
using MagicArrows.YT.YTClasses.Components;
using MagicArrows.YT.YTClasses.Graphics;
using MagicArrows.Classes.GarsaDex.GraphicsID;

using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using MagicArrows.PSMobile;

namespace MagicArrows.YT.YTClasses.Core
{
	public class YTGameMain : YTTask
	{
		protected bool		m_bSplashScreenFade;
		protected float		m_fSplashScreenFadeAlpha;
		protected int		m_iPhase;
		/// <summary>
		/// Not set by InitMembers; the subclass zeroes it when phase 0 ends.
		/// </summary>
		protected int		m_iWait;

		public YTGameMain ()
		{
			InitMembers();
		}
		
		~YTGameMain ()
		{
			
		}
		
		public static YTGameMain CreateTask ( YTTask pParentTask )
		{
			YTGameMain task = new YTGameMain();
			
			if ( pParentTask != null ) {
				task.SetParent( pParentTask );
			}
			
			task.ProcAfterCreateTask();
			
			return task;
		}
		
		protected void InitMembers ()
		{
			m_bSplashScreenFade = false;
			m_fSplashScreenFadeAlpha = 0.0f;
			
			m_iPhase = 0;
		}
		
		bool ProcAfterCreateTask ()
		{
			return true;
		}
		
		/// <summary>
		/// Puts the splash back at phase 0 and alpha 0, with no fade running.
		/// </summary>
		public override bool Reset ()
		{
			InitMembers();
			
			return true;
		}
		
		public override bool Update ()
		{
			UpdateAllFade();
			
			return true;
		}
		
		public override bool Render ()
		{
			RenderSplashScreenFade();
			
			return true;
		}
		
		public virtual void Suspend ()
		{
			
		}
		
		public virtual void Resume ()
		{
			
		}
		
		public virtual void Terminate ()
		{
			
		}
		
		/// <summary>
		/// Draws whatever the splash renderer draws; the base version draws nothing.
		/// </summary>
		public virtual void RenderBootBlank ()
		{
			RenderSplashScreenFade();
		}
		
		public virtual void StartSplashScreenFade ()
		{
			
		}
				
		public virtual void UpdateAllFade ()
		{
			
		}
		
		public virtual void RenderSplashScreenFade ()
		{
			
		}
	}
}
