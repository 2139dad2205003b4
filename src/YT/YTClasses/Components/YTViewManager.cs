using MagicArrows.YT.YTClasses.Core;

namespace MagicArrows.YT.YTClasses.Components
{
	/// <summary>
	/// ビューマネージャー.
	/// シングルトンクラス. On PSM its hooks have nothing to do: AppMain.Render clears the screen and
	/// Graphics2D.Render presents it.
	/// </summary>
	public class YTViewManager : YTTask
	{
		static private YTViewManager		SharedInstance = new YTViewManager();

		static public YTViewManager CreateTask ( YTTask pParentTask )
		{
			if ( pParentTask != null ) {
				SharedInstance.SetParent( pParentTask );
			}

			SharedInstance.ProcAfterCreateTask();

			return SharedInstance;
		}

		static public void Prerender ()
		{
		}

		static public void Postrender ()
		{
		}

		static public void SurfaceCreated ()
		{
		}

		static public void SurfaceChanged ( int iWidth, int iHeight )
		{
		}

		static public void SurfaceDestory ()
		{
		}
	}
}
