/*
 * Keeps a tree of named nodes using first-child and sibling links instead of child lists. A parent
 * points only to its first child, and the rest follow through the younger-brother chain. Only the
 * first child holds a parent pointer; later children reach it by walking back through their older
 * brothers. SetParent unlinks a node from its current place and appends it as the last child of
 * the new parent. The node's own subtree comes along with it.
 */
using MagicArrows.YT.YTClasses.Core;

namespace MagicArrows.YT.YTClasses.Core
{
	public class YTNode
	{
		public const int NODE_NAME_MAX = 32;

		/// <summary>
		/// Defaults to "Node"; SetName keeps any non-empty string, and NODE_NAME_MAX is not checked
		/// here.
		/// </summary>
		private string m_Name;
		private YTNode m_pParent = null;	/*親へのポインタ*/
		private YTNode m_pChild = null;		/*子へのポインタ*/
		private YTNode m_pOBrother = null;	/*兄へのポインタ*/
		private YTNode m_pYBrother = null;	/*弟へのポインタ*/

		//**********************************************************
		//　コンストラクタ・デストラクタ・初期化
		//**********************************************************
		/* <summary>
		* 初期化
		* </summary>
		*/
		public YTNode()
		{
			InitMembers();
		}

		~YTNode()
		{
		}

		/* <summary>
		* メンバ変数の初期化
		* </summary>
		*/
		protected void InitMembers()
		{
			SetName("Node");
			m_pParent	= null;
			m_pChild	= null;
			m_pOBrother	= null;
			m_pYBrother	= null;
		}

		//**********************************************************
		//　SET関数
		//**********************************************************
		/* <summary>
		* 名前をセット
		* </summary>

		* <param name="pNewName">設定するノード名のアドレス</param>

		* <returns>
		* true:成功 /false:失敗
		* </returns>
		*/
		public bool SetName(string pNewName)
		{
			// An empty name is rejected and the old name is kept.
			if (pNewName == "") return false;
			m_Name = pNewName;
			return true;
		}

		/* <summary>
		* 親をセット
		* </summary>

		* <param name="pNewParent">設定する親ノード</param>

		* <returns>
		* true:成功 /false:失敗
		* </returns>
		*/
		public bool SetParent(YTNode pNewParent)
		{
			YTNode	pChild;
		
			// A null parent returns false with all links left unchanged.
			if (pNewParent == null) return false;
		
			// 元について
			if (m_pParent!=null) {
				if (m_pYBrother!=null) {
					m_pYBrother.m_pParent		= m_pParent;
					m_pParent.m_pChild		= m_pYBrother;
					m_pYBrother.m_pOBrother	= null;
					m_pYBrother				= null;
					m_pParent					= null;
				} else {
					m_pParent.m_pChild		= null;
					m_pParent					= null;
				}
			} else if (m_pOBrother!=null){
				if (m_pYBrother!=null) {
					m_pYBrother.m_pOBrother	= m_pOBrother;
					m_pOBrother.m_pYBrother	= m_pYBrother;
					m_pYBrother				= null;
					m_pOBrother				= null;
				} else {
					m_pOBrother.m_pYBrother	= null;
					m_pOBrother				= null;
				}
			}
		
			//新たについて
			if (pNewParent.m_pChild !=null) {
				// Walks to the youngest existing child, e.g. children A then B gives B, and links
				// this node after it. The new node's parent pointer stays null, because only the
				// first child keeps one.
				for (pChild=pNewParent.m_pChild; pChild.m_pYBrother!=null ; pChild = pChild.m_pYBrother);
				this.m_pOBrother = pChild;
				pChild.m_pYBrother = this;
			} else {
				this.m_pParent	= pNewParent;
				pNewParent.m_pChild	= this;
			}
			return true;
		}

		//**********************************************************
		//　GET関数
		//**********************************************************
		public YTNode GetParent() { return m_pParent; }
		public YTNode GetChild() { return m_pChild; }
		public YTNode GetOBrother() { return m_pOBrother; }
		public YTNode GetYBrother() { return m_pYBrother; }
	}
}
