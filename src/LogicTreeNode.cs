/*
 * Holds one node of a logic tree over cells: its type, its cell, its child and parent links, and
 * flags that other code sets. OutFlag becomes 1 only when the cell has no successors.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace TelmeRel
{
	public class LogicTreeNode
	{
		public LogicTreeNodeType Type;
		public BaseCell Cell;
		public ArrayList ChildNodes;
		public LogicTreeNode Parent;
		public int OutFlag;
		public Boolean IsMPSChild;
		public Boolean IsMPS;
		public string StackOp;
		

		public LogicTreeNode(LogicTreeNodeType type, BaseCell cell)
		{
			Cell = cell;
			Type = type;
			ChildNodes = new ArrayList();
			Parent = null;
			StackOp = "";
			IsMPSChild = false;
			IsMPS = false;
			if (cell.AftNodeList.Count == 0)
				OutFlag = 1;

			
			
		}


	}
}
