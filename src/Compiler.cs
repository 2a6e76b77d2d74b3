/*
 * Checks the project's PLC programs, setting IsError on each offending cell and adding an Error
 * for it to the shared WrongList. Compile clears each program's flags, runs the per-program checks
 * in a fixed order, and only then runs the label check over all programs. The order matters:
 * Check_OUT skips cells that are already flagged, so a flag left from an earlier run would hide
 * errors. Cells whose Type is 17 are treated as FunCell, and "???" marks an unfilled name or
 * operand.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace TelmeRel
{
	public static class Compiler
	{
		public static void Compile()
		{
			foreach(PLCProgram pgm in Project.PLCPgmList)
			{

				Clear_Error(pgm);

				Check_Cell(pgm);
				Check_OUT(pgm);
				Check_FB(pgm);
				Check_OutNull(pgm);
				Check_ForNext(pgm);
				Check_NoPre(pgm);
				Check_CycleShift(pgm);
			}
			// A label can be defined in one program and used by CJ or CALL in another, so this
			// check needs the full list of programs.
			Check_LB(Project.PLCPgmList);

		}	   
		public static void Clear_Error(PLCProgram pgm)
		{
			foreach (Net net in pgm.NetList)
				foreach(BaseCell cell in net.CellList)
					cell.IsError = false;
		}
		public static void Check_Cell(PLCProgram pgm)
		{
			
			foreach (Net net in pgm.NetList)
				foreach(BaseCell cell in net.CellList)
					if ((cell.Type < 9 && cell.Type != 2) || (cell.Type > 11 && cell.Type < 17))
					{
						if (cell.CellName == "???")
						{
							cell.IsError = true;
							Error err = new Error(pgm, cell, "没有指明元件类型;");
							Compiler.WrongList.Add(err);
								continue;
						}


					}
        }
        public static void Check_OUT(PLCProgram pgm)
        {
			foreach (Net net in pgm.NetList)
				foreach(BaseCell cell in net.CellList)
					if (cell.Type > 11 && cell.Type < 17)
					{
						// A cell that Check_Cell has already flagged is not reported a second
						// time.
						if (!cell.IsError)
						{
							BaseCell up = (BaseCell)cell.PreNodeList[0];
							// Reports the cell when its first predecessor has no predecessors of
							// its own.
							if (up.PreNodeList.Count == 0)
							{
								cell.IsError = true;
								Error err = new Error(pgm, cell, "OUT元件不能直接输出;");
								Compiler.WrongList.Add(err);
								continue;
							}

						}

					}

        }
		public static void Check_NoPre(PLCProgram pgm)
		{
			foreach (Net net in pgm.NetList)
				foreach(BaseCell cell in net.CellList)
					if (cell.Type == 17)
						{
							FunCell fun = (FunCell)(object)cell;
							if (fun.Cmd == "FOR" || fun.Cmd == "NEXT" || fun.Cmd == "EI" || fun.Cmd == "DI")
							{
								// Only the first predecessor is examined; if that node has
								// predecessors itself, the instruction is reported.
								BaseCell up = (BaseCell)cell.PreNodeList[0];
								if (up.PreNodeList.Count > 0)
								{
									cell.IsError = true;
									Error err = new Error(pgm, cell, fun.Cmd + "不能有前置元件;");
									Compiler.WrongList.Add(err);
									continue;
								}

							}
							
						}
					
		}
		public static void Check_FB(PLCProgram pgm)
		{
			foreach (Net net in pgm.NetList)
				foreach(BaseCell cell in net.CellList)
					if (cell.Type == 17)
					{
						FunCell fun = (FunCell)(object)cell;
						foreach (Object ob in fun.SrcList)
						{
							string Src = (string)ob;
							if (Src == "???")
							{
								fun.IsError = true;
								Error err = new Error(pgm, fun, fun.Cmd + "的输入参数不完整;");
								Compiler.WrongList.Add(err);
								// Stops at the first incomplete operand, so each cell gets at most
								// one input report and at most one output report.
								break;
							}
						}
						foreach (Object ob in fun.DstList)
						{
							string Dst =(string)ob;
							if (Dst == "???")
							{
								fun.IsError = true;
								Error err = new Error(pgm, fun, fun.Cmd + "的输出参数不完整;");
								Compiler.WrongList.Add(err);
								break;
							}
				
						}

					}
		}
		public static void Check_LB(ArrayList pgmlist)
		{
			// Collects every known label, both sub program names and LB operands, in the order
			// found; they are compared as exact strings.
			ArrayList LBList = new ArrayList();
			foreach(Object pgmob in pgmlist)
			{
				PLCProgram pgm = (PLCProgram)pgmob;
				if (pgm.Type == PgmType.Sub)
				{
					string LBName = pgm.PgmName;
					// Drops the first four characters of the name, so a six-character name adds
					// its last two characters as a label.
					LBList.Add(LBName.Substring(4));
				}
				foreach (Object netob in pgm.NetList)
				{
					Net net = (Net)netob;
					foreach(Object cellob in net.CellList)
					{
						BaseCell cell = (BaseCell)cellob;
						if (cell.Type == 17)
						{
							FunCell fun = (FunCell)(object)cell;
							if (fun.Cmd == "LB")
							{
								// The net may hold at most two cells, the LB cell included.
								if (net.CellList.Count > 2)
								{
									fun.IsError = true;
									Error err = new Error(pgm, fun, fun.Cmd + "要放在一个单独的网络中;");
									Compiler.WrongList.Add(err);
								}
								string LB = fun.SrcList[0].ToString();
								if (LB != "???")
								{
								  int i=0;
									for (i = 0; i < LBList.Count; i++)
									{
										if (LB == LBList[i].ToString())
										{
											fun.IsError = true;
											Error err = new Error(pgm, fun, LB + "在多处指明;");
										    Compiler.WrongList.Add(err);
											break;
										}

									}
									// i equals the count only when no match broke the loop, so
									// only the first definition of a label is stored; later
									// duplicates are reported instead.
									if (i == LBList.Count) LBList.Add(LB);
								}
							}
						}
					}
				}
			}
			// This second pass starts after every label is known, so a jump may target a label
			// defined later or in another program.
			foreach(Object pgmob in pgmlist)
			{
				PLCProgram pgm = (PLCProgram)pgmob;
				foreach (Object netob in pgm.NetList)
				{
					Net net = (Net)netob;
					foreach(Object cellob in net.CellList)
					{
						BaseCell cell = (BaseCell)cellob;
						if (cell.Type == 17)
						{
							FunCell fun = (FunCell)(object)cell;
							if (fun.Cmd == "CJ" || fun.Cmd == "CALL")
							{
								string LB = fun.SrcList[0].ToString();
								if (LB != "???")
								{
									int i=0;
									for (i = 0; i < LBList.Count; i++)
									{
										if (LB == LBList[i].ToString())
										{
											//说明找到
											break;
										} 

									}
									// An operand still set to "???" is skipped here, because
									// Check_FB already reports it.
									if (i == LBList.Count) //说明没找到
									{
										fun.IsError = true;
										Error err = new Error(pgm, fun, fun.Cmd + "找不到" + LB + "位置;");
										Compiler.WrongList.Add(err);
									}
								}
							}
						}
					}
				}
			}
			
			
		}

		public static void Check_OutNull(PLCProgram pgm)
		{
			foreach (Net net in pgm.NetList)
				foreach(BaseCell cell in net.CellList)
					if (cell.Type == 11)
					{
						cell.IsError = true;
						Error err = new Error(pgm, cell, "输出类型不能为空;");
						Compiler.WrongList.Add(err);
					}

		}

		public static void Check_CycleShift(PLCProgram pgm)
		{
			foreach (Net net in pgm.NetList)
				foreach(BaseCell cell in net.CellList)
					if (cell.Type == 17)
					{
						FunCell fun = (FunCell)(object)cell;
						if (fun.FunType == "循环与移位")
						{
							string ImmData = fun.SrcList[0].ToString();
							int Base;
							// Only immediate operands are checked: a leading H reads the rest as
							// hex, a leading K reads it as decimal, and any other first character
							// skips the cell. For example "H20" gives 32, which passes when IsD32
							// is set and is over the limit of 16 otherwise.
							if(ImmData[0] == 'H')
								Base = Convert.ToInt32(ImmData.Substring(1), 16); 
							else if (ImmData[0] == 'K')
								Base = Convert.ToInt32(ImmData.Substring(1));
							else 
								continue;
							if ((fun.IsD32 && Base >32) || (!fun.IsD32 && Base >16))
							{
								fun.IsError = true;
								Error err = new Error(pgm, fun, fun.Cmd + "指令的移位位数超过限定位数;");
								Compiler.WrongList.Add(err);
							}


						}
						
					}

		}
		public static void Check_ForNext(PLCProgram pgm)
		{
			ArrayList ForNextList = new ArrayList();
			foreach (Net net in pgm.NetList)
				foreach(BaseCell cell in net.CellList)
					if (cell.Type == 17)
					{
						FunCell fun = (FunCell)(object)cell;
						if (fun.Cmd == "FOR" || fun.Cmd == "NEXT")
						{
							//将所有的FOR NEXT 按行顺序放入List中
							//上面的行数的FOR NEXT 放在列表中
							//下面的行数的FOR NEXT 添加在后面
							int i = 0;
							// Inserts by Row: the new cell goes before the first entry with a
							// larger row, so cells on equal rows keep the order in which they were
							// found.
							for (i = 0; i < ForNextList.Count; i++)
							{
								FunCell forfun = (FunCell)ForNextList[i];
								if (forfun.Row > fun.Row)
								{
									ForNextList.Insert(i, fun);
									break;
								}
							}
							if (i == ForNextList.Count)
								ForNextList.Add(fun);

							if (net.CellList.Count > 2)
							{
								fun.IsError = true;
								Error err = new Error(pgm, fun, fun.Cmd + "要放在一个单独的网络中;");
								Compiler.WrongList.Add(err);
							}
						}

					}
			
			Stack leftstack = new Stack();
			// Pairs the cells like brackets, with each NEXT closing the nearest open FOR. For FOR
			// on row 1, NEXT on row 5 and NEXT on row 8, the second NEXT finds an empty stack and
			// is reported.
			foreach (FunCell fun in ForNextList)
			{
				if (fun.Cmd == "FOR") //压入堆栈
					 leftstack.Push(fun);
				else if (leftstack.Count == 0) //栈里面为空，则输出错误
				{
					fun.IsError = true;
					Error err = new Error(pgm, fun, fun.Cmd + "不能再FOR前面;");
					Compiler.WrongList.Add(err);
				}
				else //否则出栈
					leftstack.Pop();
			}
			// Any FOR still on the stack never met a NEXT, and each one is reported.
			while (leftstack.Count > 0)
			{
				FunCell temfun =(FunCell)leftstack.Pop();
				temfun.IsError = true;
				Error err = new Error(pgm, temfun, temfun.Cmd + "没有与之配对的NEXT;");
				Compiler.WrongList.Add(err);

			}
		}

		/// <summary>
		/// Shared by all checks and all programs. A cell can appear more than once, for example
		/// when Check_FB reports both its inputs and its outputs.
		/// </summary>
		public static ArrayList WrongList = new ArrayList();

	}



	public class Error
	{

		public PLCProgram PGM;
		public BaseCell ErrCell;
		public string ErrComment;
		public Error(PLCProgram pgm, BaseCell err, string comment)
		{
			PGM = pgm;
			ErrCell = err;
			ErrComment = comment;

		}
	}

}
