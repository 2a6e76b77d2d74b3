/*
 * Edits and lays out ladder-diagram nets stored as graphs of BaseCell nodes. Each cell lists its
 * predecessors in PreNodeList and its successors in AftNodeList, and LINE cells act as split or
 * merge points. GetCell turns a row and column into an existing cell or a temporary BRNB/NOTBRNB
 * placeholder, and the cell-editing methods rewire links around that position, returning 0, or 1
 * when they refuse. CalCordinate then recomputes Row, Col and Row3 for every reachable cell, while
 * ResetNetList and ResetNetID keep nets stacked by row and numbered from 1. The walks share each
 * cell's Update, Index and Index2 fields, so ResetNet or ResetIndex2 must run before a walk that
 * relies on them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelmeRel
{
	public static class AOV
	{
        //获得在图形元素网络中确定位置的基本组成单元。
		public static void GetCell(Net net, int row, int col, ref BaseCell fcscell)
		{
			BaseCell Cell;
			// Cells are tested in CellList order, and the first cell that passes any of the three
			// tests decides the result.
			foreach(BaseCell cell in net.CellList)
			{
                // An element at exactly this row and column is returned itself; LINE and END cells
                // are never returned this way.
                if(cell.Type!=BaseCell.LINE && cell.Type!=BaseCell.END && cell.Row==row && cell.Col==col)
				{
					fcscell=cell;
					return;
				}
				else if(cell.Type==BaseCell.LINE && cell.Col<col && cell.Row<=row && cell.Row3>=row)
				{
					// A LINE to the left whose span Row..Row3 covers the row leaves a gap when one
					// of its successors is an END further right on that row.
					foreach(BaseCell aftcell in cell.AftNodeList)
					{
						if(aftcell.Type==BaseCell.END && aftcell.Row==row && aftcell.Col>col)
						{
							// The placeholder is linked only in its own lists: neither neighbour
							// refers to it and it is not added to CellList.
							fcscell=new BaseCell(BaseCell.BRNB,row,col,net);
							fcscell.PreNodeList.Add(cell);
							fcscell.AftNodeList.Add(aftcell);
							return;
						}
					}
				}
                else if (cell.Type != BaseCell.LINE && cell.Type < BaseCell.END && cell.Row == row && cell.Col < col)
				{
                    // An element to the left on the same row leaves a gap when its first successor
                    // is a LINE or an END-or-higher cell at or right of the column.
                    Cell = (BaseCell)cell.AftNodeList[0];
                    if ((Cell.Type >= BaseCell.END || Cell.Type == BaseCell.LINE) && col <= Cell.Col)
					{
                        fcscell = new BaseCell(BaseCell.BRNB, row, col, net);
						fcscell.PreNodeList.Add(cell);
                        fcscell.AftNodeList.Add((BaseCell)cell.AftNodeList[0]);
						return;
					}
				}
			}
            // With no match on the net's first drawing row, the row just below net.Row where
            // CalCordinate starts, the placeholder has no predecessor and links to that row's END.
            // Any other position yields an unlinked NOTBRNB.
            if (row == (net.Row + 1))
			{
                fcscell = new BaseCell(BaseCell.BRNB, row, col, net);
				foreach(BaseCell cell in net.CellList)
				{
                    if (cell.Type == BaseCell.END && cell.Row == row)
					{
						fcscell.AftNodeList.Add(cell);
						return;
					}
				}
			}
            else fcscell = new BaseCell(BaseCell.NOTBRNB, row, col, net);
		}

        //返回选中的网络位置.
		public static int GetNet(ArrayList netlist, int row, int col)
		{
			int index=0;
			foreach(Net net in netlist)
			{
				// Returns the index of the first net whose Row..Row2 range holds the row; for nets
				// on rows 1..4 and 5..9, row 7 gives 1.
				if(row>=net.Row && row<=net.Row2) return index;
				index++;
			}
			// A row outside every range yields the last index, and an empty list yields -1.
			return index-1;
		}

        //检查选中的元素是否可以添加输入线.
		public static int CanAddCas(Net net, BaseCell fcscell)
		{
            // Returns 1 when a series element may be added at fcscell and 0 otherwise; a BRNB
            // placeholder is always accepted.
            if (fcscell.Type == BaseCell.BRNB) return 1;
            BaseCell Cell = (BaseCell)fcscell.AftNodeList[0];
            // A following LINE further right, or a following END while fcscell is left of column
            // 10, leaves room.
            if ((Cell.Type == BaseCell.LINE && Cell.Col > fcscell.Col) ||
                (Cell.Type == BaseCell.END && fcscell.Col < 10))
                return 1;
            else
            {
                // Otherwise the rightmost column of any cell typed below END is found, and only
                // column 10 refuses; END cells are laid at column 11.
                int col = -1;
                foreach (BaseCell cell in net.CellList)
                    if (cell.Type < BaseCell.END && cell.Col > col) col = cell.Col;
                if (col == 10) return 0;
                return 1;
            }
		}

        //添加输入线指令.
		public static int AddCascade(Net net, BaseCell cell, BaseCell fcscell)
		{
			// A refused position returns 1 with the graph unchanged.
			if(CanAddCas(net,fcscell)==0) return 1;
            BaseCell Cellprev, Cellaft;
            if (fcscell.Type == BaseCell.BRNB)
            {
                if (fcscell.PreNodeList.Count != 0) Cellprev = (BaseCell)fcscell.PreNodeList[0];
                else Cellprev = null;
                Cellaft = (BaseCell)fcscell.AftNodeList[0];
            }
            else
            {
                // A VNB cell is put in front of fcscell with no predecessor; any other cell goes
                // between fcscell and its first successor.
                if (cell.Type == BaseCell.VNB)
                {
                    Cellprev = null;
                    Cellaft = fcscell;
                }
                else
                {
                    Cellprev = fcscell;
                    Cellaft = (BaseCell)fcscell.AftNodeList[0];
                }
            }

            if (Cellprev != null)
            {
                // The new cell takes the old link's exact slot in both lists, keeping branch order
                // for CalCordinate and CalRow. Cellprev and Cellaft must already list each other.
                int index = Cellprev.AftNodeList.IndexOf(Cellaft);
                Cellprev.AftNodeList.RemoveAt(index);
                Cellprev.AftNodeList.Insert(index, cell);
                index = Cellaft.PreNodeList.IndexOf(Cellprev);
                Cellaft.PreNodeList.RemoveAt(index);
                Cellaft.PreNodeList.Insert(index, cell);
                cell.PreNodeList.Add(Cellprev);
                cell.AftNodeList.Add(Cellaft);
                net.CellList.Add(cell);
            }
            else
            {
                // Without a predecessor the cell becomes another cell with no predecessors;
                // GetInput takes the first such cell in CellList as the start.
                Cellaft.PreNodeList.Add(cell);
                cell.AftNodeList.Add(Cellaft);
                net.CellList.Add(cell);
            }
			return 0;
		}

        //添加并联指令.
		public static int AddParallel(Net net, BaseCell cell, BaseCell fcscell)
		{
            // Puts cell in parallel with fcscell behind a shared split LINE and a shared merge
            // LINE, reusing neighbours that already are LINE cells; it always returns 0.
            BaseCell Cellprev, Cellaft, Cellnew;
			if(fcscell.PreNodeList.Count==0)
				Cellprev=null;
			else Cellprev=(BaseCell)fcscell.PreNodeList[0];

            Cellaft = (BaseCell)fcscell.AftNodeList[0];

			int index;
			if(Cellprev!=null)
			{
                if(Cellprev.Type==BaseCell.LINE)
				{
					// Inserting right after fcscell makes the new branch the next one laid out
					// after fcscell's.
					index=Cellprev.AftNodeList.IndexOf(fcscell);
					Cellprev.AftNodeList.Insert(index+1,cell);
					cell.PreNodeList.Add(Cellprev);
				}
				else
				{
                    // The new LINE's Row and Col are provisional, since CalCordinate assigns them
                    // again. It is appended to the predecessor's successors, not put in fcscell's
                    // old slot.
                    Cellnew = new BaseCell(BaseCell.LINE, fcscell.Row, fcscell.Col, fcscell.PrntNet);
					Cellprev.AftNodeList.Remove(fcscell);
					Cellprev.AftNodeList.Add(Cellnew);
					fcscell.PreNodeList.Remove(Cellprev);
					fcscell.PreNodeList.Add(Cellnew);
					cell.PreNodeList.Add(Cellnew);
					Cellnew.PreNodeList.Add(Cellprev);
					Cellnew.AftNodeList.Add(fcscell);
					Cellnew.AftNodeList.Add(cell);
					net.CellList.Add(Cellnew);
				}
			}
			else
			{
                Cellnew = new BaseCell(BaseCell.LINE, fcscell.Row, fcscell.Col, net);
				fcscell.PreNodeList.Add(Cellnew);
				cell.PreNodeList.Add(Cellnew);
				Cellnew.AftNodeList.Add(fcscell);
				Cellnew.AftNodeList.Add(cell);
				net.CellList.Add(Cellnew);
			}
            // The merge side mirrors the split side, using Cellaft's predecessor list.
            if (Cellaft.Type == BaseCell.LINE)
			{
				index=Cellaft.PreNodeList.IndexOf(fcscell);
				Cellaft.PreNodeList.Insert(index+1,cell);
				cell.AftNodeList.Add(Cellaft);
			}
			else
			{
                Cellnew = new BaseCell(BaseCell.LINE, fcscell.Row, fcscell.Col, net);
				Cellaft.PreNodeList.Remove(fcscell);
				Cellaft.PreNodeList.Add(Cellnew);
				fcscell.AftNodeList.Remove(Cellaft);
				fcscell.AftNodeList.Add(Cellnew);
				cell.AftNodeList.Add(Cellnew);
				Cellnew.AftNodeList.Add(Cellaft);
				Cellnew.PreNodeList.Add(fcscell);
				Cellnew.PreNodeList.Add(cell);
				net.CellList.Add(Cellnew);
			}
			net.CellList.Add(cell);
			return 0;
		}

        //添加专用指令(普通输出线圈类指令和MC、MCR)
		public static int AddCoil(Net net, BaseCell cell, BaseCell fcscell)
		{
            // fcscell must have a predecessor, which gains the new output as a successor.
            BaseCell Cellprev = (BaseCell)fcscell.PreNodeList[0];
            // At an ENDLINE, the predecessor's first successor is unlinked and dropped from
            // CellList, and cell takes its place.
            if (fcscell.Type == BaseCell.ENDLINE)
			{
                fcscell = (BaseCell)Cellprev.AftNodeList[0];
                Cellprev.AftNodeList.Remove(fcscell);
                Cellprev.AftNodeList.Add(cell);
                cell.PreNodeList.Add(Cellprev);
                net.CellList.Remove(fcscell);
                net.CellList.Add(cell);
			}
			else
			{
                // Otherwise cell becomes an extra successor placed right after fcscell; it gets no
                // successor of its own.
                int index = Cellprev.AftNodeList.IndexOf(fcscell);
                Cellprev.AftNodeList.Insert(index + 1, cell);
                cell.PreNodeList.Add(Cellprev);
                net.CellList.Add(cell);
			}
			return 0;
		}

        //添加输出分支(上升沿、下降沿、相反状态等专用输出指令除外)
		public static int AddOutBranch(Net net, BaseCell outcell, BaseCell fcscell)
		{
			// Refuses in column 1 or with no predecessor, because the branch leaves from the cell
			// before fcscell.
			if(fcscell.Col==1 || fcscell.PreNodeList.Count==0) return 1;
			int num=0;
			BaseCell startcell=(BaseCell)fcscell.PreNodeList[0];
			BaseCell endcell=(BaseCell)fcscell.AftNodeList[0];
			// num starts with the split count of a LINE before fcscell; the walk adds successors
			// minus predecessors for every LINE downstream.
			if(startcell.Type==BaseCell.LINE) num=num+startcell.AftNodeList.Count;
			AOV.ResetNet(net);
			BaseCell cell1=endcell;
			Stack stack=new Stack();
			BaseCell cell2;
			while(true)
			{
                // END cells and visited cells end a path, and the walk resumes at the next untaken
                // successor of the newest split on the stack.
                if (cell1.Type == BaseCell.END || cell1.Update == true)
				{
					if(stack.Count==0)
					{
						break;
					}
					else
					{
						cell2=(BaseCell)stack.Pop();
                        cell1 = (BaseCell)cell2.AftNodeList[cell2.Index++];
                        if (cell2.Index < cell2.AftNodeList.Count)
                            stack.Push(cell2);
					}
				}
                else if (cell1.Type == BaseCell.LINE)
				{
					num=num+cell1.AftNodeList.Count;
					num=num-cell1.PreNodeList.Count;
					// A split is pushed without moving on; the next pass sees it as visited, pops
					// it and starts its first successor.
					if(cell1.AftNodeList.Count>1)
						stack.Push(cell1);
					cell1.Update=true;
					// A merge line with one successor does not wait on the stack; the walk goes on
					// through it, so the merges after it are counted too.
					if(cell1.AftNodeList.Count==1)
						cell1=(BaseCell)cell1.AftNodeList[0];
				}
				else
				{
					cell1.Update=true;
					cell1=(BaseCell)cell1.AftNodeList[0];
				}
			}
			// Negative means downstream merges close more paths than are open at fcscell. A plain
			// element before fcscell (0) followed by a merge of 2 into 1 gives -1, which refuses;
			// a split of 2 before it gives 1, which is allowed.
			if(num<0) return 1;
			else
			{
				int index=0;
                // When a split LINE precedes fcscell, the new END at column 11 becomes one more of
                // its successors, and its Row3 is stretched so GetCell sees the new row.
                if (startcell.Type == BaseCell.LINE)
				{
					outcell.Row=fcscell.Row;
                    BaseCell newcell = new BaseCell(BaseCell.END, fcscell.Row, 11, net);
                    if (fcscell.Type != BaseCell.BRNB)
					{
						startcell.AftNodeList.Add(newcell);
					}
					else
					{
						index=startcell.AftNodeList.IndexOf(fcscell.AftNodeList[0]);
						startcell.AftNodeList.Insert(index+1,newcell);
					}
					newcell.PreNodeList.Add(startcell);
					newcell.AftNodeList.Add(outcell);
					outcell.PreNodeList.Add(newcell);
					startcell.Row3=fcscell.Row;
					net.CellList.Add(newcell);
					net.CellList.Add(outcell);
				}
				else
				{
                    // Otherwise a new split LINE one column left takes the link leaving startcell;
                    // its first successor is the old path and its second is the new END that feeds
                    // outcell.
                    BaseCell newcell1 = new BaseCell(BaseCell.LINE, fcscell.Row, fcscell.Col - 1, net);
					newcell1.Row3=fcscell.Row;
					outcell.Row=fcscell.Row;
                    BaseCell newcell = new BaseCell(BaseCell.END, fcscell.Row, 11, net);
					if(fcscell.Type!=BaseCell.BRNB)
					{
						index=startcell.AftNodeList.IndexOf(fcscell);
						startcell.AftNodeList.Remove(fcscell);
						startcell.AftNodeList.Insert(index,newcell1);
						newcell1.PreNodeList.Add(startcell);
						newcell1.AftNodeList.Add(fcscell);
						newcell1.AftNodeList.Add(newcell);
						fcscell.PreNodeList.Remove(startcell);
						fcscell.PreNodeList.Add(newcell1);
						newcell.PreNodeList.Add(newcell1);
						newcell.AftNodeList.Add(outcell);
						outcell.PreNodeList.Add(newcell);
					}
					else
					{
                        endcell = (BaseCell)startcell.AftNodeList[0];
						index=startcell.AftNodeList.IndexOf(endcell);
						startcell.AftNodeList.Remove(endcell);
						startcell.AftNodeList.Insert(index,newcell1);
						newcell1.PreNodeList.Add(startcell);
						newcell1.AftNodeList.Add(endcell);
						newcell1.AftNodeList.Add(newcell);
						index=endcell.PreNodeList.IndexOf(startcell);
						endcell.PreNodeList.Remove(startcell);
						endcell.PreNodeList.Insert(index,newcell1);
						newcell.PreNodeList.Add(newcell1);
						newcell.AftNodeList.Add(outcell);
						outcell.PreNodeList.Add(newcell);
					}
					net.CellList.Add(newcell1);
					net.CellList.Add(newcell);
					net.CellList.Add(outcell);
				}
				return 0;
			}
		}
		
        //删除选中的元素.
		public static int DelCell(Net net, BaseCell delcell)
		{
			// Bridges delcell's first predecessor cell1 to its first successor cell2 and collapses
			// LINE cells left with one path. It returns 1 only when an ENDLINE cannot go, and a
			// cell with no links is left in place.
			BaseCell cell1=null;
			BaseCell cell2=null;
			int index;
			if(delcell.PreNodeList.Count>0)
				cell1=(BaseCell)delcell.PreNodeList[0];
			if(delcell.AftNodeList.Count>0)
				cell2=(BaseCell)delcell.AftNodeList[0];
			if(cell1==null && cell2!=null)
			{
				cell2.PreNodeList.Remove(delcell);
				net.CellList.Remove(delcell);
			}
			else if(cell1!=null && cell2==null)
			{
                // A dead end whose predecessor has other successors is simply dropped.
                if (cell1.AftNodeList.Count > 1)
				{
					cell1.AftNodeList.Remove(delcell);
					net.CellList.Remove(delcell);
				}
				else
				{
					// A sole successor is replaced by an ENDLINE at its position so the path still
					// ends. An ENDLINE whose predecessor is on the net's first drawing row is left
					// unchanged.
					if(cell1.AftNodeList.Count==1 && delcell.Type!=BaseCell.ENDLINE)
					{
                        BaseCell newcell = new BaseCell(BaseCell.ENDLINE, delcell.Row, delcell.Col, net);
						cell1.AftNodeList.Remove(delcell);
						cell1.AftNodeList.Add(newcell);
						newcell.PreNodeList.Add(cell1);
						net.CellList.Remove(delcell);
						net.CellList.Add(newcell);
						return 0;
					}
					else if(cell1.AftNodeList.Count==1 && delcell.Type==BaseCell.ENDLINE && cell1.Row !=(net.Row+1))
					{
                        // Removing an ENDLINE drops its whole branch when that branch hangs off a
                        // split LINE on a higher row, and a split left with one link on each side
                        // is dissolved.
                        BaseCell startcell = (BaseCell)cell1.PreNodeList[0];
                        if (startcell.Type == BaseCell.LINE && startcell.Row < delcell.Row)
						{
                            startcell.AftNodeList.Remove(cell1);
							net.CellList.Remove(cell1);
							net.CellList.Remove(delcell);
                            if (startcell.PreNodeList.Count == 1 && startcell.AftNodeList.Count == 1)
							{
                                BaseCell cell3 = (BaseCell)startcell.PreNodeList[0];
                                BaseCell cell4 = (BaseCell)startcell.AftNodeList[0];
                                cell3.AftNodeList.Remove(startcell);
								cell3.AftNodeList.Add(cell4);
                                cell4.PreNodeList.Remove(startcell);
								cell4.PreNodeList.Add(cell3);
                                net.CellList.Remove(startcell);
							}
						}
						else return 1;
					}
				}
			}
			else if(cell1!=null && cell2!=null)
			{
                // Where a neighbour is a LINE, cell2 or cell1 takes delcell's slot in that LINE's
                // list, so branch order is kept.
                if (cell1.Type == BaseCell.LINE && cell2.Type != BaseCell.LINE)
					{
						index=cell1.AftNodeList.IndexOf(delcell);
						cell1.AftNodeList.Remove(delcell);
						cell1.AftNodeList.Insert(index,cell2);
						index=cell2.PreNodeList.IndexOf(delcell);
						cell2.PreNodeList.Remove(delcell);
						cell2.PreNodeList.Insert(index,cell1);
						net.CellList.Remove(delcell);
					}
                    else if (cell1.Type != BaseCell.LINE && cell2.Type == BaseCell.LINE)
					{
						index=cell2.PreNodeList.IndexOf(delcell);
						cell2.PreNodeList.Remove(delcell);
						cell2.PreNodeList.Insert(index,cell1);
						cell1.AftNodeList.Remove(delcell);
						cell1.AftNodeList.Add(cell2);
						net.CellList.Remove(delcell);
					}
                    else if (cell1.Type != BaseCell.LINE && cell2.Type != BaseCell.LINE)
					{
						cell1.AftNodeList.Remove(delcell);
						cell1.AftNodeList.Add(cell2);
						cell2.PreNodeList.Remove(delcell);
						cell2.PreNodeList.Add(cell1);
						net.CellList.Remove(delcell);
					}
                    else if (cell1.Type == BaseCell.LINE && cell2.Type == BaseCell.LINE)
					{
                        BaseCell cell3;
                        // A split that feeds only delcell is merged away: its predecessors go into
                        // cell2 at delcell's slot.
                        if (cell1.AftNodeList.Count == 1)
						{
							index=cell2.PreNodeList.IndexOf(delcell);
							cell2.PreNodeList.Remove(delcell);
							foreach(BaseCell cell4 in cell1.PreNodeList)
							{
								cell4.AftNodeList.Remove(cell1);
								cell4.AftNodeList.Add(cell2);
								cell2.PreNodeList.Insert(index++,cell4);
							}
							net.CellList.Remove(cell1);
							net.CellList.Remove(delcell);
						}
						else if(cell2.PreNodeList.Count==1)
						{
							// A merge fed only by delcell is merged away: its successors go into
							// cell1 at delcell's slot.
							index=cell1.AftNodeList.IndexOf(delcell);
							cell1.AftNodeList.Remove(delcell);
							foreach(BaseCell cell4 in cell2.AftNodeList)
							{
								cell4.PreNodeList.Remove(cell2);
								cell4.PreNodeList.Add(cell1);
								cell1.AftNodeList.Insert(index++,cell4);
							}
							net.CellList.Remove(cell2);
							net.CellList.Remove(delcell);
						}
						else if(cell1.AftNodeList.Count==2 && cell2.PreNodeList.Count==2)
						{
                            // In a two-way parallel, each LINE left with one branch and a single
                            // outer neighbour is dissolved, linking that neighbour to the
                            // surviving branch cell3.
                            if (cell1.PreNodeList.Count == 1)
							{
								cell3=(BaseCell)cell1.AftNodeList[0];
								if(cell3==delcell) cell3=(BaseCell)cell1.AftNodeList[1];
								BaseCell cell4=(BaseCell)cell1.PreNodeList[0];
								cell4.AftNodeList.Remove(cell1);
								cell4.AftNodeList.Add(cell3);
								cell3.PreNodeList.Remove(cell1);
								cell3.PreNodeList.Add(cell4);
								net.CellList.Remove(cell1);
							}
							else cell1.AftNodeList.Remove(delcell);
                            if (cell2.AftNodeList.Count == 1)
							{
								cell3=(BaseCell)cell2.PreNodeList[0];
								if(cell3==delcell) cell3=(BaseCell)cell2.PreNodeList[1];
								BaseCell cell4=(BaseCell)cell2.AftNodeList[0];
								cell4.PreNodeList.Remove(cell2);
								cell4.PreNodeList.Add(cell3);
								cell3.AftNodeList.Remove(cell2);
								cell3.AftNodeList.Add(cell4);
								net.CellList.Remove(cell2);
							}
							else cell2.PreNodeList.Remove(delcell);
							net.CellList.Remove(delcell);
						}
						else
						{
							// Larger splits and merges only lose delcell.
							cell1.AftNodeList.Remove(delcell);
							cell2.PreNodeList.Remove(delcell);
							net.CellList.Remove(delcell);
						}
					}
			}
			
			return 0;
		}

        //添加位置不确定网络单元.
		public static void AddNet(ArrayList netlist, Net net, int index)
		{
			// Appending shifts net and its cells so it starts after the last net's Row2; a Row2 of
			// 8 and a net.Row of 1 give a shift of 8. The list must not be empty.
			if(index==netlist.Count)
			{
				Net net1=(Net)netlist[index-1];
				int num=net1.Row2+1-net.Row;
				net.Row=net.Row+num;
				net.Row2=net.Row2+num;
				foreach(BaseCell cell in net.CellList)
				{
					cell.Row+=num;
					cell.Row2+=num;
					cell.Row3+=num;
				}
				netlist.Add(net);
				ResetNetID(netlist);
			}
			else
			{
				// Inserting puts net on the row of the net now at index; ResetNetList then pushes
				// that net and the later ones below it.
				Net net1=(Net)netlist[index];
				int num=net1.Row-net.Row;
				net.Row=net.Row+num;
				net.Row2=net.Row2+num;
				foreach(BaseCell cell in net.CellList)
				{
					cell.Row+=num;
					cell.Row2+=num;
					cell.Row3+=num;
				}
				netlist.Insert(index,net);
				ResetNetList(netlist);
				ResetNetID(netlist);
			}
		}

        //删除选中的网络.
		public static void DelNet(Net delnet, ArrayList netlist)
		{
			// Deleting the only net leaves a fresh Net(1,1), so the list is never empty.
			if(netlist.Count==1)
			{
				netlist.Remove(delnet);
				Net net1=new Net(1,1);
				netlist.Add(net1);
			}
			else
			{
				int index=netlist.IndexOf(delnet);
				// Removing the last net needs no renumbering; any other removal renumbers the nets
				// and moves later nets up.
				if(index==netlist.Count-1)
					netlist.Remove(delnet);
				else
				{
                    Net net1 = (Net)netlist[index + 1];
					netlist.Remove(delnet);
					ResetNetID(netlist);
					ResetNetList(netlist);
				}
			}
		}

        //提取网络中拓扑结构的开始.
		public static void GetInput(Net net)
		{
			foreach(BaseCell cell in net.CellList)
			{
				// If every cell has a predecessor, net.AOV keeps its old value.
				if(cell.PreNodeList.Count==0)
				{
					net.AOV=cell;
					break;
				}
			}
		}

        //重置网络状态.
		public static void ResetNet(Net net)
		{
			foreach(BaseCell cell in net.CellList)
			{
				// Clears the visited flag and successor cursor that AddOutBranch and CalCordinate
				// use.
				cell.Update=false;
				cell.Index=0;
			}
		}

        //重置网络状态.
		public static void ResetIndex2(Net net)
		{
			foreach(BaseCell cell in net.CellList)
			{
				// Index2 is SetNetUpdate's own successor cursor.
				cell.Index2=0;
			}
		}

        //更新网络状态(向后更新).
		public static void SetNetUpdate(Net net, BaseCell cell)
		{
			// Clears Update and Index downstream from cell, so CalCordinate places those cells
			// again.
			BaseCell Cell=cell;
			BaseCell Cell1,Cell2;
			Stack stack=new Stack();
			ResetIndex2(net);

			while(true)
			{
                if (Cell.Type == BaseCell.LINE || Cell.Type == BaseCell.END)
				{
					Cell.Update=false;
					Cell.Index=0;
					// Only LINE or END splits are saved for their later branches; any other cell
					// follows only its first successor.
					if(Cell.AftNodeList.Count>1==true)
						stack.Push(Cell);
				}
				else
				{
					Cell.Update=false;
					Cell.Index=0;
				}
				if(Cell.AftNodeList.Count==0 )
				{
					if(stack.Count==0)
						return;
					else
					{
                        Cell2 = (BaseCell)stack.Pop();
                        Cell = (BaseCell)Cell2.AftNodeList[Cell2.Index2++];
                        if (Cell2.Index2 < Cell2.AftNodeList.Count)
							stack.Push(Cell2);
					}
				}
				else
				{
                    Cell1 = (BaseCell)Cell.AftNodeList[Cell.Index2++];
					// A successor that is already cleared or unplaced is not entered, and the walk
					// moves to the next saved branch or returns.
					if(Cell1.Update==false)
					{
						if(stack.Count==0)
							return;
						else
						{
                            Cell2 = (BaseCell)stack.Pop();
                            Cell = (BaseCell)Cell2.AftNodeList[Cell2.Index2++];
                            if (Cell2.Index2 < Cell2.AftNodeList.Count)
								stack.Push(Cell2);
						}
					}
                    else Cell = Cell1;
				}
			}
		}
		
        //计算行坐标.
		public static int CalRow(Net net,BaseCell vc, BaseCell curcell, int index)
		{
			// Picks the row for branch curcell of split vc, where index is the sibling laid out
			// just before it.
			BaseCell cell1=curcell;
			int row=-1;
			BaseCell cell2=(BaseCell)vc.AftNodeList[index];
            // Below an END, outputs stack downward: one past the lowest of successors 0..index, so
            // earlier outputs on rows 3 and 4 give 5.
            if (vc.Type == BaseCell.END)
			{
				for(int i=0;i<=index;i++)
				{
					cell1=(BaseCell)vc.AftNodeList[i];
					if(cell1.Row>row)
						row=cell1.Row;
				}
			}
			else
			{
				cell1=curcell;
                // Follows first successors until a placed LINE at or above the previous sibling's
                // row, where the branch rejoins, or a cell typed ENDLINE or higher.
                while (cell1.Type < BaseCell.ENDLINE)
				{
                    if (cell1.Type == BaseCell.LINE && cell1.Update == true && cell1.Row <= cell2.Row)
						break;
					cell1=(BaseCell)cell1.AftNodeList[0];
				}

                if (!(cell1.Type < BaseCell.ENDLINE))
                    cell1.Col = 12;

				// Returns one below the lowest placed cell right of vc up to the join column, not
				// counting the join cell, or 0 when there is none.
				foreach(BaseCell cell3 in net.CellList)
				{
					if(cell3.Update==true && cell3.Col> vc.Col && cell3.Col<=cell1.Col && cell3!=cell1)
                        if (row < cell3.Row) row = cell3.Row;
				}
			}
			return row+1;
		}
		
        //计算各信号元素实际坐标.
		public static void CalCordinate(Net net)
		{
			Stack stack=new Stack();
			int x,y;
			// pagerow becomes net.Row2, which is therefore never below 2.
			int pagerow=2;
			AOV.GetInput(net);
			AOV.ResetNet(net);
			foreach(BaseCell cell in net.CellList)
			{
				if(cell.PreNodeList.Count==0)
				{
					net.AOV=cell;
					break;
				}
			}

			BaseCell Cell=net.AOV;
			BaseCell Cell1,Cell2;
			x=1;
			// x is the next element column and y the current row, starting one below net.Row.
			y=net.Row+1;
			while(true)
			{
                // A LINE sits at x-1, between elements, END cells go to column 11 and types from
                // ENDLINE up go to column 12; only other elements advance x.
                if (Cell.Type == BaseCell.LINE)
				{
                    Cell.Col = x - 1;
					Cell.Row=y;
					Cell.Update=true;
					if(Cell.AftNodeList.Count>1==true)
						stack.Push(Cell);
					else
						Cell.Row3=Cell.Row;
				}
                else if (Cell.Type == BaseCell.END)
				{
                    Cell.Col = 11;
					Cell.Row=y;
					Cell.Update=true;
					if(Cell.AftNodeList.Count>1==true)
						stack.Push(Cell);
					else
						Cell.Row3=Cell.Row;
				}
                else if (Cell.Type >= BaseCell.ENDLINE)
				{
                    Cell.Col = 12;
					Cell.Row=y;
					Cell.Update=true;
				}
				else
				{
					Cell.Col=x++;
					Cell.Row=y;
					Cell.Index=0;
					Cell.Update=true;
				}
                if (y > pagerow) pagerow = y;
				if(Cell.AftNodeList.Count==0)
				{
					if(stack.Count==0)
						break;
					else
					{
						// A dead end resumes the newest split: x restarts right of it, CalRow
						// picks the row, and the split's Row3 gets its last branch's row.
						Cell2=(BaseCell)stack.Pop();
                        Cell = (BaseCell)Cell2.AftNodeList[Cell2.Index++];
						x=Cell2.Col+1;
						y=AOV.CalRow(net, Cell2, Cell, Cell2.Index-2);
						if(Cell2.Index<Cell2.AftNodeList.Count)
							stack.Push(Cell2);
						else 
							Cell2.Row3=y;
					}
				}
				else
				{
                    Cell1 = (BaseCell)Cell.AftNodeList[Cell.Index++];
                    if (Cell1.Type == BaseCell.LINE)
						Cell1.Row2=y;
					if(Cell1.Update)
					{
						// A placed cell typed below END that sits left of this path's column (x,
						// or x-1 for a LINE) is cleared with everything after it and re-laid on
						// its row; a merge at column 3 reached with x = 6 moves to 5. Otherwise
						// the path ends.
						if(!(Cell1.Type<BaseCell.END && (Cell1.Col<x||Cell1.Type==BaseCell.LINE)
                            && (Cell1.Col < x - 1 || Cell1.Type != BaseCell.LINE)))
						{
							if(stack.Count==0)
								break;
							else
							{
								Cell2=(BaseCell)stack.Pop();
                                Cell = (BaseCell)Cell2.AftNodeList[Cell2.Index++];
								x=Cell2.Col+1;
								y=AOV.CalRow(net,Cell2, Cell, Cell2.Index-2);
                                if (Cell2.Index < Cell2.AftNodeList.Count)
									stack.Push(Cell2);
								else 
									Cell2.Row3=y;
							}
						}
						else
						{
							AOV.SetNetUpdate(net,Cell1);
							y=Cell1.Row;
                            Cell = Cell1;
						}
					}
					else Cell=Cell1;	
				}
			}
            net.Row2 = pagerow;
		}
	
		/// <summary>
		/// Moves the first net to start on row 1 and each later net to one after the previous Row2,
		/// shifting all cell rows too; nets on rows 3..7 then 10.. become 1..5 then 6...
		/// </summary>
		public static void ResetNetList(ArrayList netlist)
		{
			int row;
			Net net0=(Net)netlist[0];
			Net net1=net0;
			row=1-net0.Row;
			net0.Row+=row;
			net0.Row2+=row;
			foreach(BaseCell cell in net0.CellList)
			{
				cell.Row+=row;
				cell.Row2+=row;
				cell.Row3+=row;
			}
			for(int i=1; i<netlist.Count; i++)
			{
				net0=net1;
				net1=(Net)netlist[i];
				row=net0.Row2+1-net1.Row;
				if(row!=0)
				{
					net1.Row+=row;
					net1.Row2+=row;
					foreach(BaseCell cell in net1.CellList)
					{
						cell.Row+=row;
						cell.Row2+=row;
						cell.Row3+=row;
					}
				}
			}
        }

		public static void ResetNetID(ArrayList netlist)
		{
			for(int i=0; i<netlist.Count; i++)
			{
				Net net=(Net)netlist[i];
				net.ID=i+1;
			}
		}

        //有的主流ladder输出分支位置在所有网络最下边. 
		public static BaseCell GetLastOut(Net net)
		{
			// Returns the cell typed above END with the largest Row, the first one found on a tie,
			// or null when there is none.
			BaseCell outcell=null;
			int row=-1;

            //找出最后的输出线圈.
			foreach(BaseCell cell in net.CellList)
			{
                if (cell.Type > BaseCell.END && row < cell.Row)
				{
					outcell=cell;
					row=cell.Row;
				}
			}
			return outcell;
		}

        //保存网络列表到子文件中.
		public static void SaveNetList(ArrayList netlist, string Path)
		{
			Console.WriteLine("SaveNetList: "+Path);
            // Appends to the file, one value per line in Encoding.Default.
            System.IO.FileStream fs = System.IO.File.Open(Path, System.IO.FileMode.Append, System.IO.FileAccess.Write);
            System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.Default);
			writer.WriteLine("###AOV_Area_Begin###");
			Console.WriteLine("###AOV_Area_Begin###");
            writer.WriteLine(netlist.Count);
			foreach(Net net in netlist)
			{
				writer.WriteLine(net.ID);
				writer.WriteLine(net.Row);
				writer.WriteLine(net.Comment);
				// SaveIDs number cells 1.. in CellList order per net, so links can be saved as
				// numbers.
				int j=1;
                BaseCell Cell;
                foreach (BaseCell cell in net.CellList)
                {
                    Cell = cell;
                    Cell.SaveID = j;
					j++;
				}
				writer.WriteLine(net.CellList.Count);
                foreach (BaseCell cell in net.CellList)
				{
                    Cell = cell;
                    // Field order must match the reads in RecoveryNetList.
                    writer.WriteLine(Cell.Type);
                    writer.WriteLine(Cell.Row);
                    writer.WriteLine(Cell.Col);
                    writer.WriteLine(Cell.CellName);
                    writer.WriteLine(Cell.Row2);
                    writer.WriteLine(Cell.Row3);
                    writer.WriteLine(Cell.Index);
                    writer.WriteLine(Cell.Index2);
                    writer.WriteLine(Cell.SaveID);
                    writer.WriteLine(Cell.PreNodeList.Count);
                    foreach (BaseCell cell1 in Cell.PreNodeList)
                    {
                        writer.WriteLine(cell1.SaveID);
					}
                    writer.WriteLine(Cell.AftNodeList.Count);
                    foreach (BaseCell cell1 in Cell.AftNodeList)
                    {
                        writer.WriteLine(cell1.SaveID);
					}
				}
			}
			writer.WriteLine("###AOV_Area_End###");
			Console.WriteLine("###AOV_Area_End###");
			writer.Close();
            fs.Close();
		}

        //由子文件还原网络列表.
		public static void RecoveryNetList(ArrayList netlist, string Path)
		{
			int netcount,i,cellcount,j, k;
            System.IO.FileStream fs = System.IO.File.Open(Path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.StreamReader reader = new System.IO.StreamReader(fs, System.Text.Encoding.Default);
            try
            {
			// The list is cleared first, so a parse failure leaves only the nets read so far;
			// finally still closes the file.
			netlist.Clear();
            // The first line must be the net count; no marker line is skipped.
            netcount = int.Parse(reader.ReadLine());
			Console.WriteLine(netcount);
			for(i=0; i<netcount; i++)
			{
				Net net=new Net(int.Parse(reader.ReadLine()),int.Parse(reader.ReadLine()));
				net.Comment=reader.ReadLine();
				cellcount=int.Parse(reader.ReadLine());
                BaseCell cell;
				for(j=0;j<cellcount;j++)
				{
                    cell = new BaseCell(int.Parse(reader.ReadLine()), int.Parse(reader.ReadLine()), int.Parse(reader.ReadLine()), net);
                    cell.CellName = reader.ReadLine();
                    cell.Row2 = int.Parse(reader.ReadLine());
                    cell.Row3 = int.Parse(reader.ReadLine());
                    cell.Index = int.Parse(reader.ReadLine());
                    cell.Index2 = int.Parse(reader.ReadLine());
                    cell.SaveID = int.Parse(reader.ReadLine());
                    int prenetcount = int.Parse(reader.ReadLine());
					for(k=0; k<prenetcount; k++)
					{
                        // Links are held as SaveID numbers first, since the cells they name may
                        // not be read yet.
                        cell.PreNodeList.Add(int.Parse(reader.ReadLine()));
					}
                    int afternetcount = int.Parse(reader.ReadLine());
					for(k=0; k<afternetcount; k++)
					{
                        cell.AftNodeList.Add(int.Parse(reader.ReadLine()));
					}
					net.CellList.Add(cell);
				}
                BaseCell Cell;
                BaseCell Cell1;
                // Each stored ID is then swapped for the cell with that SaveID in the same net.
                foreach (BaseCell cell1 in net.CellList)
                {
                    Cell1 = cell1;
                    int prenetcount = Cell1.PreNodeList.Count;
					for(k=0; k<prenetcount; k++)
					{
                        foreach (BaseCell cell2 in net.CellList)
                        {
                            Cell = cell2;
                            if ((int)Cell1.PreNodeList[k] == Cell.SaveID)
							{
                                Cell1.PreNodeList[k] = Cell;
								break;
							}
						}
					}
                    int afternetcount = Cell1.AftNodeList.Count;
					for(k=0; k<afternetcount; k++)
					{
                        foreach (BaseCell cell2 in net.CellList)
                        {
                            Cell = cell2;
                            if ((int)Cell1.AftNodeList[k] == Cell.SaveID)
							{
                                Cell1.AftNodeList[k] = Cell;
								break;
							}
						}
					}
				}
				netlist.Add(net);
			}
            }
            finally
            {
			reader.Close();
            fs.Close();
            }
		}
	}
}
