/*
 * Extends the node tree into a task tree. It adds virtual hooks for post-creation setup, reset,
 * update and render, each of which succeeds by default. The constructors run in order, so a new
 * task is first named "Node" and then "Task". CreateTask builds a new task, links it under an
 * optional parent and runs its post-creation hook before returning it.
 */
using MagicArrows.YT.YTClasses.Core;

namespace MagicArrows.YT.YTClasses.Core
{
	public class YTTask : YTNode
	{
		/*--------------------------------------------------*/
		/* コンストラクタ/デストラクタ/初期化               */
		/*--------------------------------------------------*/
		public YTTask()
		{
			InitMembers();
		}

		~YTTask()
		{
		}

		/*--------------------------------------------------*/
		/* 構造                                             */
		/*--------------------------------------------------*/
		public YTTask CreateTask( YTTask pParentTask )
		{
			// Always creates a plain YTTask whatever the type of the calling instance, so the hook
			// below runs YTTask's own version.
			YTTask pTask = new YTTask();
			// With a null parent the task is left detached.
			if( pParentTask != null ){
				pTask.SetParent( pParentTask );
			}
			pTask.ProcAfterCreateTask();
			return pTask;
		}

		/*--------------------------------------------------*/
		/* メンバ変数初期化                                 */
		/*--------------------------------------------------*/
		public void InitMembers()
		{
			// Hides YTNode.InitMembers rather than overriding it, so the links are not reset here;
			// only the name changes.
			SetName( "Task" );
		}

		/*--------------------------------------------------*/
		/* 振る舞い                                         */
		/*--------------------------------------------------*/
		// タスク作成後の初期化処理
		public virtual bool ProcAfterCreateTask()
		{
			return true;
		}

		public virtual bool Reset()
		{
			return true;
		}

		public virtual bool Update()
		{
			return true;
		}

		public virtual bool Render()
		{
			return true;
		}
	}
}
