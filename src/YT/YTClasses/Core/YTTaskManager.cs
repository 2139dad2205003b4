/*
 * Owns the root of a task tree and walks that tree, calling Reset, Update or Render on every task.
 * The three walkers share one iterative depth-first pass over GetChild, GetYBrother, GetOBrother
 * and GetParent links and differ only in the method they call. A task is handled before its
 * children, and its children before its next GetYBrother. A failing task does not stop the pass;
 * the walker only returns false at the end. The root task is created on first access.
 */
namespace MagicArrows.YT.YTClasses.Core
{
	public class YTTaskManager
	{
		public YTTaskManager ()
		{
		}

		public static YTTaskManager GetSharedInstance()
		{
			if (bInitialized == false) {
				SharedInstance.InitMembers ();
				bInitialized = true;
			}
			return SharedInstance;
		}

		public static YTTask GetRootTask()
		{
			return GetSharedInstance().m_pRootTask;
		}

		/// <summary>
		/// With root R whose children are A (which has child A1) and B, the order is R, A, A1, B.
		/// The first branch descends through children, and the second climbs until it finds a
		/// GetYBrother link to continue from.
		/// </summary>
		public static bool ResetAllTasks()
		{
			bool		bRet = true;
			YTTask	pRootTask = GetRootTask ();
			YTTask	pTask = pRootTask;
			
			bool bFetchChild = true;
			bool bRepeat = true;
			// bFetchChild switches between descending and climbing; bRepeat ends the pass once
			// climbing reaches the root.
			while( bRepeat ){
				if( bFetchChild ){
					while(true){
						bool bSucceeded = pTask.Reset();
						// A failure is recorded, but the pass goes on, so every task is still
						// visited.
						if( bSucceeded == false ) bRet = false;
						
						if( pTask.GetChild() != null ){
							pTask = (YTTask)pTask.GetChild();
						}else{
							bFetchChild = false;
							break;
						}
					}
				}else{
					while(true){
						//自身か子に兄弟がいたら移動
						if( pTask.GetYBrother() != null ){
							pTask = (YTTask)pTask.GetYBrother();
							bFetchChild = true;
							break;
						}
						//親がいたら、親に戻る
						if( pTask.GetParent() != null ){
							pTask = (YTTask)pTask.GetParent();
						}else{
							//最終地点についていたら終了
							if( pTask == pRootTask ){
								bRepeat = false;
								break;
							}
							
							//親兄弟タスクがいたら
							while( pTask.GetOBrother () != null ){
								// A parentless task other than the root walks back along
								// GetOBrother links and continues from the first sibling's parent;
								// the pass relies on this chain leading back to the root.
								pTask = (YTTask)pTask.GetOBrother();
							}
							pTask = (YTTask)pTask.GetParent();		//トップの親か、その一つ上へ
						}
					}
				}
			}
			
			return bRet;
		}
		
		/// <summary>
		/// Same traversal as ResetAllTasks, calling Update; mainUpdate runs it once per frame.
		/// </summary>
		public static bool UpdateAllTasks()
		{
			bool bRet = true;
			YTTask pRootTask = GetRootTask ();
			YTTask pTask = pRootTask;
			
			bool bFetchChild = true;
			bool bRepeat = true;
			while( bRepeat ){
				if( bFetchChild ){
					while(true){
						bool bSucceeded = pTask.Update();
						if( bSucceeded == false ) bRet = false;
						
						if( pTask.GetChild() != null ){
							pTask = (YTTask)pTask.GetChild();
						}else{
							bFetchChild = false;
							break;
						}
					}
				}else{
					while(true){
						//自身か子に兄弟がいたら移動
						if( pTask.GetYBrother() != null ){
							pTask = (YTTask)pTask.GetYBrother();
							bFetchChild = true;
							break;
						}
						//親がいたら、親に戻る
						if( pTask.GetParent() != null ){
							pTask = (YTTask)pTask.GetParent();
						}else{
							//最終地点についていたら終了
							if( pTask == pRootTask ){
								bRepeat = false;
								break;
							}
							
							//親兄弟タスクがいたら
							while( pTask.GetOBrother() != null ){
								pTask = (YTTask)pTask.GetOBrother();
							}
							pTask = (YTTask)pTask.GetParent();		//トップの親か、その一つ上へ
						}
					}
				}
			}
			return bRet;
		}

		/// <summary>
		/// Same traversal again, calling Render; mainRender runs it after the prerender step.
		/// </summary>
		public static bool RenderAllTasks()
		{
			bool bRet = true;
			YTTask pRootTask = GetRootTask ();
			YTTask pTask = pRootTask;
			
			bool bFetchChild = true;
			bool bRepeat = true;
			while( bRepeat ){
				if( bFetchChild ){
					while(true){
						
						bool bSucceeded = pTask.Render();
						if( bSucceeded == false ) bRet = false;
						
						if( pTask.GetChild() != null ){
							pTask = (YTTask)pTask.GetChild();
						}else{
							bFetchChild = false;
							break;
						}
					}
				}else{
					while(true){
						//自身か子に兄弟がいたら移動
						if( pTask.GetYBrother() != null ){
							pTask = (YTTask)pTask.GetYBrother();
							bFetchChild = true;
							break;
						}
						//親がいたら、親に戻る
						if( pTask.GetParent() != null ){
							pTask = (YTTask)pTask.GetParent();
						}else{
							//最終地点についていたら終了
							if( pTask == pRootTask ){
								bRepeat = false;
								break;
							}
							
							//親兄弟タスクがいたら
							while( pTask.GetOBrother() != null ){
								pTask = (YTTask)pTask.GetOBrother();
							}
							pTask = (YTTask)pTask.GetParent();		//トップの親か、その一つ上へ
						}
					}
				}
			}
			return bRet;
		}
		
		private void InitMembers()
		{
			// Created here, so GetRootTask does not return null once the instance has been set up.
			m_pRootTask = new YTTask();
		}
		
		private static bool bInitialized = false;
		private static YTTaskManager SharedInstance = new YTTaskManager();

		private YTTask m_pRootTask;
	}
}
