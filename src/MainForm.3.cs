/*
 * Editing and project-file commands for a form that edits PLC programs made of networks of cells.
 * Each editing handler follows the same order: copy CurNetList into an "old" snapshot, change the
 * focused cell's parent network through AOV, recompute coordinates, copy the result into a "new"
 * snapshot, store both in the ten-slot ring EditList, repaint the panel and mark the project as
 * needing a save. Undo and redo read that ring, and EditCurPos, VacateLen and RedoLen track the
 * position and the step counts. CurFcsCell is the focused object and CurPstCell is the clipboard,
 * and both are shared by every handler. The new, open, exit and close commands all go through
 * buttonItem7_Click, and each then checks Project.IsProjectCreated to see whether the current
 * project was really closed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.IO;


namespace TelmeRel
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Adds a cell of type SlctType in series at the focused cell. If AOV.AddCascade returns 1,
        /// the ten-column message is shown and nothing else changes: the old snapshot is dropped
        /// and no undo slot is used. On success the focus moves to the new cell, so repeated clicks
        /// chain cells one after another.
        /// </summary>
        public void AddAndCell(int SlctType) //添加串联指令
        {

            int flag;

            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            // The snapshot has to be taken before AddCascade changes the network, because undo
            // restores exactly this list.
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            BaseCell c = new BaseCell(SlctType, CurFcsCell.Row, CurFcsCell.Col, CurFcsCell.PrntNet);
            flag = AOV.AddCascade(CurFcsCell.PrntNet, c, CurFcsCell);
            if (flag == 1)
            {
                MessageBox.Show("网络最大列数10!");
            }
            else
            {
                // Only the parent network changed, so only its coordinates are recomputed before
                // painting.
                AOV.CalCordinate(CurFcsCell.PrntNet);
                CurFcsCell = c;
                // EditList is a ring of ten slots. From slot 9, (9 + 1) % 10 gives 0, so the
                // eleventh edit overwrites the oldest one. VacateLen stops at 10, the number of
                // undoable steps. RedoLen is reset because a new edit discards everything that
                // could be redone.
                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                // The second snapshot is taken after the change. Undo later reads OldNetlist from
                // this slot, and redo reads NewNetlist from it after stepping forward.
                RedoLen = 0; CopyClass.CopyNetList(CurNetList, NewNetlist);
                EditList[EditCurPos].OldNetlist = OldNetlist;
                EditList[EditCurPos].NewNetlist = NewNetlist;

                // Drawing is done at once on a Graphics from CreateGraphics instead of waiting for
                // a Paint event. It is disposed right after use.
                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                PaintPLC.PaintFcs(CurFcsCell, g);
                g.Dispose();

                SetIconButton();
                // This flag makes buttonItem7_Click ask about saving before the project is closed.
                Project.IsNeedSave = true;
            }
        }

        //添加串联常开触点
        private void buttonItem2_Click(object sender, System.EventArgs e)
        {
            // The four series-contact buttons differ only in the type they pass: 4, 5, 6 or 7.
            AddAndCell(4);
        }

        private void buttonItem15_Click(object sender, System.EventArgs e)
        {
            AddAndCell(5);
        }

        private void buttonItem28_Click(object sender, System.EventArgs e)
        {
            AddAndCell(6);
        }

        private void buttonItem31_Click(object sender, System.EventArgs e)
        {
            AddAndCell(7);
        }

        /// <summary>
        /// Repeats AddAndCell's steps inline with type 9 instead of calling it, so changes to
        /// AddAndCell do not reach this handler.
        /// </summary>
        private void buttonItem69_Click(object sender, System.EventArgs e)
        {
            int flag;

            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            BaseCell c = new BaseCell(9, CurFcsCell.Row, CurFcsCell.Col, CurFcsCell.PrntNet);
            flag = AOV.AddCascade(CurFcsCell.PrntNet, c, CurFcsCell);
            if (flag == 1)
            {
                MessageBox.Show("网络最大列数10!");
            }
            else
            {
                AOV.CalCordinate(CurFcsCell.PrntNet);
                CurFcsCell = c;
                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0; CopyClass.CopyNetList(CurNetList, NewNetlist);
                EditList[EditCurPos].OldNetlist = OldNetlist;
                EditList[EditCurPos].NewNetlist = NewNetlist;

                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                PaintPLC.PaintFcs(CurFcsCell, g);
                g.Dispose();

                SetIconButton();
                Project.IsNeedSave = true;
            }
        }

        /// <summary>
        /// Same inline series-add sequence as buttonItem69_Click, but with type 8.
        /// </summary>
        private void buttonItem70_Click(object sender, System.EventArgs e)
        {
            int flag;

            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            BaseCell c = new BaseCell(8, CurFcsCell.Row, CurFcsCell.Col, CurFcsCell.PrntNet);
            flag = AOV.AddCascade(CurFcsCell.PrntNet, c, CurFcsCell);
            if (flag == 1)
            {
                MessageBox.Show("网络最大列数10!");
            }
            else
            {
                AOV.CalCordinate(CurFcsCell.PrntNet);
                CurFcsCell = c;
                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0; CopyClass.CopyNetList(CurNetList, NewNetlist);
                EditList[EditCurPos].OldNetlist = OldNetlist;
                EditList[EditCurPos].NewNetlist = NewNetlist;

                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                PaintPLC.PaintFcs(CurFcsCell, g);
                g.Dispose();

                SetIconButton();
                Project.IsNeedSave = true;
            }
        }

        /// <summary>
        /// Adds a cell of type SlctType in parallel with the focused cell. The result of
        /// AddParallel is not examined, so the undo slot and counters always advance. Unlike the
        /// series path, ResetNetList runs over the whole list and SetPaintPanel is called before
        /// drawing.
        /// </summary>
        public void AddORCell(int SlctType) //添加并联指令
        {
            BaseCell c = new BaseCell(SlctType, CurFcsCell.Row, CurFcsCell.Col, CurFcsCell.PrntNet);
            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            // The undo counters are advanced before the network is changed. The snapshot in
            // OldNetlist was already taken, so the slot still pairs the correct before and after
            // lists.
            EditCurPos = (EditCurPos + 1) % 10;
            if (VacateLen < 10) VacateLen = VacateLen + 1;
            RedoLen = 0;
            // The order matters: insert the cell, recompute the parent network's coordinates, then
            // reset the whole list so later networks reflect the change.
            AOV.AddParallel(CurFcsCell.PrntNet, c, CurFcsCell);
            AOV.CalCordinate(CurFcsCell.PrntNet);
            AOV.ResetNetList(CurNetList);
            CurFcsCell = c;
            CopyClass.CopyNetList(CurNetList, NewNetlist);
            EditList[EditCurPos].OldNetlist = OldNetlist;
            EditList[EditCurPos].NewNetlist = NewNetlist;

            PaintPLC.SetPaintPanel(CurNetList, CurPanel);
            Graphics g = CurPanel.CreateGraphics();
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
            PaintPLC.PaintFcs(CurFcsCell, g);
            g.Dispose();

            SetIconButton();
            Project.IsNeedSave = true;
        }

        private void buttonItem55_Click(object sender, System.EventArgs e)
        {
            // The parallel buttons pass 4, 5, 6 or 7, the same types as the series buttons.
            AddORCell(4);
        }

        private void buttonItem27_Click(object sender, System.EventArgs e)
        {
            AddORCell(5);

        }

        private void buttonItem29_Click(object sender, System.EventArgs e)
        {
            AddORCell(6);

        }

        private void buttonItem59_Click(object sender, System.EventArgs e)
        {
            AddORCell(7);
        }

        //添加输出尾端线圈
        private void AddTailButtonProcess()
        {
            BaseCell c = new BaseCell(OutType, CurFcsCell.Row, 12, CurFcsCell.PrntNet);
            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            EditCurPos = (EditCurPos + 1) % 10;
            if (VacateLen < 10) VacateLen = VacateLen + 1;
            RedoLen = 0;
            AOV.AddCoil(CurFcsCell.PrntNet, c, CurFcsCell);
            AOV.CalCordinate(CurFcsCell.PrntNet);
            AOV.ResetNetList(CurNetList);
            CurFcsCell = c;
            CopyClass.CopyNetList(CurNetList, NewNetlist);
            EditList[EditCurPos].OldNetlist = OldNetlist;
            EditList[EditCurPos].NewNetlist = NewNetlist;

            PaintPLC.SetPaintPanel(CurNetList, CurPanel);
            Graphics g = CurPanel.CreateGraphics();
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
            PaintPLC.PaintFcs(CurFcsCell, g);
            g.Dispose();

            SetIconButton();
            Project.IsNeedSave = true;
        }

        /// <summary>
        /// Adds an output branch, a cell of type 11 at row 0, column 12, through AOV.AddOutBranch.
        /// Only a return of 0 records an undo step and repaints. Any other value leaves everything
        /// unchanged with no message, and the focus stays on the original cell.
        /// </summary>
        private void buttonItem57_Click(object sender, System.EventArgs e) //添加输出分支
        {
            int ok;
            BaseCell c = new BaseCell(11, 0, 12, CurFcsCell.PrntNet);
            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            ok = AOV.AddOutBranch(CurFcsCell.PrntNet, c, CurFcsCell);
            if (ok == 0)
            {
                AOV.CalCordinate(CurFcsCell.PrntNet);
                AOV.ResetNetList(CurNetList);
                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0;
                CopyClass.CopyNetList(CurNetList, NewNetlist);
                EditList[EditCurPos].OldNetlist = OldNetlist;
                EditList[EditCurPos].NewNetlist = NewNetlist;

                PaintPLC.SetPaintPanel(CurNetList, CurPanel);
                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                PaintPLC.PaintFcs(CurFcsCell, g);
                g.Dispose();

                SetIconButton();
                Project.IsNeedSave = true;
            }
        }

        //添加新网络
        private void buttonItem58_Click(object sender, System.EventArgs e)
        {
            Net newNet = new Net(0, 0);
            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            EditCurPos = (EditCurPos + 1) % 10;
            if (VacateLen < 10) VacateLen = VacateLen + 1;
            RedoLen = 0;
            AOV.AddNet(CurNetList, newNet, CurNetList.Count);

            CopyClass.CopyNetList(CurNetList, NewNetlist);
            EditList[EditCurPos].NewNetlist = NewNetlist;
            EditList[EditCurPos].OldNetlist = OldNetlist;
            CurFcsCell = newNet; //选中当前网络
            PaintPLC.SetPaintPanel(CurNetList, CurPanel);
            Graphics g = CurPanel.CreateGraphics();
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
            PaintPLC.PaintFcs(CurFcsCell, g);
            g.Dispose();

            SetIconButton();
            Project.IsNeedSave = true;
        }

        /// <summary>
        /// Inserts an empty network at the position of the focused network. If a cell is focused,
        /// its parent network is used. The new Net copies that network's ID and Row, and the focus
        /// does not change.
        /// </summary>
        private void buttonItem68_Click(object sender, System.EventArgs e) //插入网络
        {
            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            Net tmpNet;
            if (CurFcsCell.Type == 3) //当前对象是网络
            {
                tmpNet = (Net)CurFcsCell;
            }
            else
            {
                tmpNet = CurFcsCell.PrntNet;
            }

            // ArrayList.IndexOf returns -1 when tmpNet is not in CurNetList. That value is passed
            // on to AddNet as it is.
            int curPos = CurNetList.IndexOf(tmpNet);
            Net newNet = new Net(tmpNet.ID, tmpNet.Row);

            EditCurPos = (EditCurPos + 1) % 10;
            if (VacateLen < 10) VacateLen = VacateLen + 1;
            RedoLen = 0;

            AOV.AddNet(CurNetList, newNet, curPos);

            CopyClass.CopyNetList(CurNetList, NewNetlist);
            EditList[EditCurPos].NewNetlist = NewNetlist;
            EditList[EditCurPos].OldNetlist = OldNetlist;

            PaintPLC.SetPaintPanel(CurNetList, CurPanel);
            Graphics g = CurPanel.CreateGraphics();
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
            PaintPLC.PaintFcs(CurFcsCell, g);
            g.Dispose();

            SetIconButton();
            Project.IsNeedSave = true;
        }

        private void InsertStripMenuItem_Click(object sender, System.EventArgs e)
        {
            buttonItem68_Click(sender, e);
        }

        //删除当前对象，包括指令和网络
        private void buttonItem50_Click(object sender, System.EventArgs e) //删除当前对象
        {
            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            // The position and parent are saved before deletion, because the focused cell is no
            // longer in the network afterwards and GetCell needs them to choose the new focus.
            int curRow = CurFcsCell.Row;
            int curCol = CurFcsCell.Col;
            Net curPrntNet = CurFcsCell.PrntNet;

            if (CurFcsCell.Type != 3) //当前对象不是网络
            {
                Net tmpNet = new Net(CurFcsCell.PrntNet);

                int ok = AOV.DelCell(CurFcsCell.PrntNet, CurFcsCell);

                // A return of 1 means an output branch that still holds cells. The user is told to
                // empty it first, and no undo slot is used.
                if (ok == 1)
                {
                    MessageBox.Show("删除输出分支，请先删除该分支上的元件！");
                }
                else
                {
                    EditCurPos = (EditCurPos + 1) % 10;
                    if (VacateLen < 10) VacateLen = VacateLen + 1;
                    RedoLen = 0;
                    AOV.CalCordinate(CurFcsCell.PrntNet);
                    AOV.ResetNetList(CurNetList);
                    CopyClass.CopyNetList(CurNetList, NewNetlist);
                    EditList[EditCurPos].OldNetlist = OldNetlist;
                    EditList[EditCurPos].NewNetlist = NewNetlist;

                    PaintPLC.SetPaintPanel(CurNetList, CurPanel);
                    Graphics g = CurPanel.CreateGraphics();
                    PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                    // GetCell writes the replacement focus through the ref argument. It runs after
                    // PaintAll, so the new focus frame is drawn over the repainted network.
                    AOV.GetCell(curPrntNet, curRow, curCol, ref CurFcsCell);
                    PaintPLC.PaintFcs(CurFcsCell, g);
                    g.Dispose();

                    SetIconButton();
                }

            }
            else if (CurFcsCell.Type == 3) 	//当前对象是网络
            {
                Net tmpNet = new Net((Net)CurFcsCell);
                int curPos = CurNetList.IndexOf((Net)CurFcsCell);

                AOV.DelNet((Net)CurFcsCell, CurNetList);

                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0;
                CopyClass.CopyNetList(CurNetList, NewNetlist);
                EditList[EditCurPos].OldNetlist = OldNetlist;
                EditList[EditCurPos].NewNetlist = NewNetlist;

                PaintPLC.SetPaintPanel(CurNetList, CurPanel);
                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                g.Dispose();
                // The placeholder has type 0 and no parent network, because the deleted network
                // can no longer be the focus.
                CurFcsCell = new BaseCell(0, 0, 0, null);
                SetIconButton();
            }
            Project.IsNeedSave = true;
        }

        private void DeleteMenuItem_Click(object sender, System.EventArgs e)
        {
            buttonItem50_Click(sender, e);
        }

        private void buttonItem26_Click(object sender, System.EventArgs e)
        {
            buttonItem50_Click(sender, e);
        }


        /// <summary>
        /// Cut stores the focused object itself in CurPstCell, not a new copy, and then removes it
        /// from the network the same way delete does. The result of DelCell is not checked here,
        /// unlike in delete.
        /// </summary>
        private void buttonItem51_Click(object sender, System.EventArgs e) //剪切当前对象
        {
            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表


            CurPstCell = CurFcsCell;

            if (CurFcsCell.Type != 3) //当前对象不是网络
            {
                CopyClass.CopyNetList(CurNetList, OldNetlist);

                AOV.DelCell(CurFcsCell.PrntNet, CurFcsCell);

                // The cut cell's links to its neighbours are cleared, so the paste can connect it
                // again at its new position.
                CurPstCell.PreNodeList.Clear();
                CurPstCell.AftNodeList.Clear();
                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0;
                AOV.CalCordinate(CurFcsCell.PrntNet);
                AOV.ResetNetList(CurNetList);
                CopyClass.CopyNetList(CurNetList, NewNetlist);
                EditList[EditCurPos].OldNetlist = OldNetlist;
                EditList[EditCurPos].NewNetlist = NewNetlist;

                PaintPLC.SetPaintPanel(CurNetList, CurPanel);
                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                g.Dispose();

                // The placeholder keeps the old parent network, so a paste right after a cut still
                // has a network to insert into.
                CurFcsCell = new BaseCell(0, 0, 0, CurFcsCell.PrntNet);
                SetIconButton();
            }
            else if (CurFcsCell.Type == 3) 	//当前对象是网络
            {
                CopyClass.CopyNetList(CurNetList, OldNetlist);
                int curPos = CurNetList.IndexOf((Net)CurFcsCell);

                AOV.DelNet((Net)CurFcsCell, CurNetList);

                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0;
                CopyClass.CopyNetList(CurNetList, NewNetlist);
                EditList[EditCurPos].OldNetlist = OldNetlist;
                EditList[EditCurPos].NewNetlist = NewNetlist;

                PaintPLC.SetPaintPanel(CurNetList, CurPanel);
                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                g.Dispose();
                CurFcsCell = new BaseCell(0, 0, 0, null);
                SetIconButton();
            }
            Project.IsNeedSave = true;
        }

        private void CutStripMenuItem_Click(object sender, System.EventArgs e)
        {
            buttonItem51_Click(sender, e);
        }

        private void buttonItem25_Click(object sender, System.EventArgs e)
        {
            buttonItem51_Click(sender, e);
        }

        /// <summary>
        /// Copy builds a new object for the clipboard. Type 3 builds a Net from CurFcsCell.PrntNet.
        /// Type 17 uses FunCell's copy constructor so the function parameters come along. Other
        /// cells use BaseCell's copy constructor. An output branch (type 11) is not copied, and
        /// CurPstCell keeps its previous value.
        /// </summary>
        private void buttonItem52_Click(object sender, System.EventArgs e)//复制当前对象
        {
            if (CurFcsCell.Type == 3) //当前对象是网络
            {
                CurPstCell = new Net(CurFcsCell.PrntNet);
            }

            else if (CurFcsCell.Type == 17)   //功能指令
            {
                CurPstCell = new FunCell(CurFcsCell, CurFcsCell.PrntNet);//使用复制构造函数带入原有参数
            }
            else if (CurFcsCell.Type != 11)
            {
                CurPstCell = new BaseCell(CurFcsCell, CurFcsCell.PrntNet);
            }
            SetIconButton();

        }
        private void CopyStripMenuItem_Click(object sender, System.EventArgs e)
        {
            buttonItem52_Click(sender, e);
        }
        private void buttonItem23_Click(object sender, System.EventArgs e)
        {
            buttonItem52_Click(sender, e);
        }


        /// <summary>
        /// Paste handles three cases of CurPstCell. A network is inserted at the index of the
        /// focused cell's parent network. An output cell (type 12 or more) is added with AddCoil,
        /// but only when the focus is an output or branch (type 11 or more). Any other cell is
        /// added in series after CanAddCas confirms there is column room. A refused paste returns
        /// before the undo counters change. The pasted object itself becomes the focus, and the
        /// clipboard is then set to null, so each copy or cut is pasted once.
        /// </summary>
        private void buttonItem53_Click(object sender, System.EventArgs e) //粘贴
        {

            ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
            ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
            CopyClass.CopyNetList(CurNetList, OldNetlist);

            int curPos;

            if (CurPstCell.Type == 3) //粘贴的是网络 
            {
                curPos = CurNetList.IndexOf(CurFcsCell.PrntNet);
                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0;
                AOV.AddNet(CurNetList, (Net)CurPstCell, curPos);

            }
            else if (CurPstCell.Type >= 12) 	//粘贴的是输出结点
            {
                if (CurFcsCell.Type >= 11)        //当前对象是输出结点
                {
                    EditCurPos = (EditCurPos + 1) % 10;
                    if (VacateLen < 10) VacateLen = VacateLen + 1;
                    RedoLen = 0;
                    // The parent is changed to the target network before insertion, because the
                    // cell may have been copied or cut from a different network.
                    CurPstCell.PrntNet = CurFcsCell.PrntNet;
                    AOV.AddCoil(CurFcsCell.PrntNet, CurPstCell, CurFcsCell);

                }
                else return; //当前对象是除输出结点外的结点时，函数返回
            }

            else //粘贴的是除了输出结点外的其他结点
            {
                // At the column limit nothing is pasted, as in AddAndCell.
                if (AOV.CanAddCas(CurFcsCell.PrntNet, CurFcsCell) == 0) { MessageBox.Show("网络最大列数10!"); return; }
                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0;
                CurPstCell.PrntNet = CurFcsCell.PrntNet;
                AOV.AddCascade(CurFcsCell.PrntNet, CurPstCell, CurFcsCell);
            }

            // All three paste cases end here, so this recomputes coordinates for the focused
            // cell's parent network and resets the whole list.
            AOV.CalCordinate(CurFcsCell.PrntNet);
            AOV.ResetNetList(CurNetList);
            CurFcsCell = CurPstCell;

            CopyClass.CopyNetList(CurNetList, NewNetlist);
            EditList[EditCurPos].NewNetlist = NewNetlist;
            EditList[EditCurPos].OldNetlist = OldNetlist;
            PaintPLC.SetPaintPanel(CurNetList, CurPanel);
            Graphics g = CurPanel.CreateGraphics();
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
            PaintPLC.PaintFcs(CurFcsCell, g);
            g.Dispose();
            CurPstCell = null;

            SetIconButton();
            Project.IsNeedSave = true;
        }

        private void PasteStripMenuItem_Click(object sender, System.EventArgs e)
        {
            buttonItem53_Click(sender, e);
        }

        private void buttonItem24_Click(object sender, System.EventArgs e)
        {
            buttonItem53_Click(sender, e);
        }


        //撤销操作
        private void buttonItem48_Click(object sender, System.EventArgs e)
        {
            ArrayList Netlist = EditList[EditCurPos].OldNetlist;
            EditCurPos = (EditCurPos + 10 - 1) % 10;
            VacateLen = VacateLen - 1;
            RedoLen = RedoLen + 1;

            // The snapshot is copied into the live CurNetList instead of replacing it, so other
            // code that holds CurNetList keeps using the same list.
            CopyClass.CopyNetList(Netlist, CurNetList);

            // A snapshot may differ from the current list in any network, so coordinates are
            // recomputed for every network, and then list layout and network IDs are reset.
            foreach (Net N in CurNetList)
            {
                AOV.CalCordinate(N);
            }
            AOV.ResetNetList(CurNetList);
            AOV.ResetNetID(CurNetList);
            PaintPLC.SetPaintPanel(CurNetList, CurPanel);
            Graphics g = CurPanel.CreateGraphics();
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);

            // The old focus may point to an object that is no longer in the restored list, so it
            // is replaced by a placeholder with no parent.
            CurFcsCell = new BaseCell(0, 0, 0, null);
            g.Dispose();
            SetIconButton();
            Project.IsNeedSave = true;
        }

        private void buttonItem21_Click(object sender, System.EventArgs e)
        {
            buttonItem48_Click(sender, e);
        }


        //重做操作
        private void buttonItem49_Click(object sender, System.EventArgs e)
        {
            EditCurPos = (EditCurPos + 1) % 10;
            CopyClass.CopyNetList(EditList[EditCurPos].NewNetlist, CurNetList);
            VacateLen = VacateLen + 1;
            RedoLen = RedoLen - 1;

            foreach (Net N in CurNetList)
            {
                AOV.CalCordinate(N);
            }
            AOV.ResetNetList(CurNetList);
            AOV.ResetNetID(CurNetList);
            PaintPLC.SetPaintPanel(CurNetList, CurPanel);
            Graphics g = CurPanel.CreateGraphics();
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);

            CurFcsCell = new BaseCell(0, 0, 0, null);
            g.Dispose();
            SetIconButton();
            Project.IsNeedSave = true;
        }

        private void buttonItem22_Click(object sender, System.EventArgs e)
        {
            buttonItem49_Click(sender, e);
        }


        //响应输出尾端按钮操作
        private void buttonItem64_Click(object sender, System.EventArgs e)
        {
            // OutType is a field, not a parameter. It must be set before AddTailButtonProcess
            // runs, because that method reads it to build the coil.
            OutType = 12;
            AddTailButtonProcess();
        }

        private void buttonItem71_Click(object sender, System.EventArgs e)
        {
            OutType = 13;
            AddTailButtonProcess();
        }

        private void buttonItem65_Click(object sender, System.EventArgs e)
        {
            OutType = 14;
            AddTailButtonProcess();
        }

        private void buttonItem66_Click(object sender, System.EventArgs e)
        {
            OutType = 15;
            AddTailButtonProcess();
        }

        private void buttonItem67_Click(object sender, System.EventArgs e)
        {
            OutType = 16;
            AddTailButtonProcess();
        }

        /// <summary>
        /// Handles a double-click on a project tree node. The "main program" node shows tab 0. A
        /// node under the subprogram or interrupt-program group opens the tab whose index matches
        /// the program's position in PLCPgmList. In mode 1, a node two levels under the instruction
        /// library inserts a function cell into the focused network.
        /// </summary>
        private void ManagerTreeView_DoubleClick(object sender, System.EventArgs e)   //打开相关窗口
        {
            TreeNode tmpNode = ManagerTreeView.SelectedNode;
            string tmpString = tmpNode.Text;

            switch (tmpString)
            {
                case "主程序":
                    {
                        TabsContainer.Visible = true;
                        TabsContainer.Items[0].Visible = true;
                        TabsContainer.SelectedDockTab = 0;
                        break;
                    }

            }
            if (tmpNode.Parent != null && null != tmpNode.Parent.Name)
            {
                //如果是子程序或是中断程序的话，就显示子程序或中断程序
                if ("子程序" == tmpNode.Parent.Name || "中断程序" == tmpNode.Parent.Name)
                {
                    // The search starts at 1 because index 0 is the main program, which has tab 0.
                    // If no program name matches, the loop ends with i equal to PLCPgmList.Count.
                    int i = 1;
                    for (; i < Project.PLCPgmList.Count; ++i)
                    {
                        if (((PLCProgram)Project.PLCPgmList[i]).PgmName == tmpNode.Text)
                        {
                            break;
                        }
                    }

                    TabsContainer.Visible = true;
                    TabsContainer.Items[i].Visible = true;
                    TabsContainer.SelectedDockTab = i;
                }
            }

            if (CurModem == 1 && tmpNode.Parent != null && tmpNode.Parent.Parent != null && null != tmpNode.Parent.Parent.Name && "毅天PLC指令" == tmpNode.Parent.Parent.Name)  //双击指令插入安钮
            {
                ArrayList OldNetlist = new ArrayList();	//保存原来网络列表
                ArrayList NewNetlist = new ArrayList();	//保存添加新元件后的网络列表
                // The snapshot is taken before the early return, so if the return happens the copy
                // is simply dropped.
                CopyClass.CopyNetList(CurNetList, OldNetlist);

                if (CurPgmPos == -1 || CurFcsCell == null)	//当子程序窗口尚未初始化时，返回
                    return;
                Project.IsNeedSave = true;//编辑过，要保存
                FunBlock DragField;

                // The instruction is found by the group name (the parent node's text) and the
                // instruction name (this node's text).
                DragField = Project.Get_FunBlock(tmpNode.Parent.Text, tmpNode.Text);

                //===============创建元件===============
                FunCell Fun = new FunCell((Net)CurFcsCell.PrntNet);

                Fun.FunType = DragField.Type;
                Fun.Cmd = DragField.Cmd;
                Fun.SrcCount = DragField.SrcList.Count;
                Fun.DstCount = DragField.DstList.Count;

                // Each source and destination operand starts as "???". The counts come from the
                // FunBlock's lists, so the user has to fill in every operand later.
                for (int i = 1; i <= Fun.SrcCount; ++i)
                    Fun.SrcList.Add("???");
                for (int i = 1; i <= Fun.DstCount; ++i)
                    Fun.DstList.Add("???");

                //在原对象之后加一个新对象

                Net pNet = new Net((Net)CurFcsCell.PrntNet);
                EditCurPos = (EditCurPos + 1) % 10;
                if (VacateLen < 10) VacateLen = VacateLen + 1;
                RedoLen = 0;
                BaseCell tmpCell;
                // If the focus is an output or branch (type above 10), the function cell is added
                // after it. Otherwise it is added after the network's last output, found with
                // GetLastOut, so a function is never placed among the contacts.
                if (CurFcsCell != null && CurFcsCell.Type > 10) AOV.AddCoil(CurFcsCell.PrntNet, Fun, CurFcsCell);
                else
                {
                    tmpCell = AOV.GetLastOut(CurFcsCell.PrntNet);
                    AOV.AddCoil(CurFcsCell.PrntNet, Fun, tmpCell);
                }
                AOV.CalCordinate(CurFcsCell.PrntNet);
                AOV.ResetNetList(CurNetList);
                CurFcsCell = Fun;
                CopyClass.CopyNetList(CurNetList, NewNetlist);
                EditList[EditCurPos].OldNetlist = OldNetlist;
                EditList[EditCurPos].NewNetlist = NewNetlist;



                PaintPLC.SetPaintPanel(CurNetList, CurPanel);
                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                PaintPLC.PaintFcs(CurFcsCell, g);
                g.Dispose();

                SetIconButton();
            }
        }

        /// <summary>
        /// Paints nothing while no program window is open (CurPgmPos is -1). Otherwise it uses the
        /// event's Graphics, so invalidated regions are redrawn with the same PaintAll and PaintFcs
        /// calls the editing handlers use. The focus frame is drawn only when there is a focused
        /// cell.
        /// </summary>
        private void PaintPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (CurPgmPos == -1)
                return;
            base.OnPaint(e);
            Graphics g = e.Graphics;
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);

            if (CurFcsCell != null)
                PaintPLC.PaintFcs(CurFcsCell, g);
        }

        /// <summary>
        /// Forwards to the save command, buttonItem8_Click. buttonItem7_Click calls this for the
        /// Yes answer.
        /// </summary>
        private void buttonItem38_Click(object sender, System.EventArgs e)
        {
            buttonItem8_Click(sender, e);
        }

        private void buttonItem12_Click(object sender, System.EventArgs e)
        {
            Project.ProjectForm.ShowForm();
        }

        private void buttonItem45_Click(object sender, System.EventArgs e)
        {
            buttonItem12_Click(sender, e);
        }

        /// <summary>
        /// New project. If a project is open and the user confirms, the close logic runs first.
        /// Project.Init_Project, the properties refresh and Clear_Windows run only when that close
        /// left no project created. The project form is shown only when no project exists at the
        /// end, so answering Cancel at the save prompt keeps the current project.
        /// </summary>
        private void buttonItem4_Click(object sender, System.EventArgs e)
        {
            if (Project.IsProjectCreated)
            {
                if (MessageBox.Show("您确定要新建项目工程，并关闭现有工程？", "示例PLC", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                {
                    buttonItem7_Click(sender, e);
                    if (!Project.IsProjectCreated)
                    {
                        Project.Init_Project(this);
                        setProjectProperty();
                        Clear_Windows();

                    }
                }
                else
                {
                    return;
                }
            }
            if (!Project.IsProjectCreated)
            {
                Project.ProjectForm.ShowForm();
            }

        }

        private void buttonItem3_Click(object sender, System.EventArgs e)
        {
            buttonItem4_Click(sender, e);
        }
        /// <summary>
        /// 保存项目，新建项目时先选择保存路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void buttonItem8_Click(object sender, System.EventArgs e)
        {

            if (Project.Path == "")  //如果是新建项目的话，就会执行另存为操作。
            {
                SaveFileDialog dlgSaveFile = new SaveFileDialog();

                dlgSaveFile.Title = "请选择要保存的路径";
                dlgSaveFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop); ;
                dlgSaveFile.Filter = "示例PLC程序(*.plc)|*.plc";
                dlgSaveFile.AddExtension = true;
                dlgSaveFile.OverwritePrompt = true;
                if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                {
                    // File dialogs can change the process's current directory, so it is set back
                    // to the program directory right after the dialog.
                    System.IO.Directory.SetCurrentDirectory(this.ExeDefaultDir);	//恢复程序目录

                    Project.Path = dlgSaveFile.FileName; //如果用路径的话就是path，同时意味着对话框路径是全路径。
                    Console.WriteLine(Project.Path);
                    Project.Save_Project_Info();
                    Project.IsProjectCreated = true;
                    Project.IsNeedSave = false;
                }
            }
            else  //如果不是新建项目的话,直接执行保存操作
            {
                Project.IsNeedSave = false;
                Project.Save_Project_Info();
            }
            setProjectProperty();

        }

        /// <summary>
        /// Opens a project file. Choosing the file that is already open does nothing. Otherwise the
        /// current project is closed first, asking about unsaved changes, and it stops if that
        /// project is still open. The path is set before Read_Project_Info, which returns 0 on
        /// success. After success the program tree, windows and properties are rebuilt and the main
        /// program tab is shown. A nonzero result leaves Project.Path set to the chosen file with
        /// no further setup.
        /// </summary>
        private void buttonItem6_Click(object sender, System.EventArgs e)
        {
            string path;
            OpenFileDialog dlgOpenFile = new OpenFileDialog();
            dlgOpenFile.Title = "请选择要打开的PLC项目工程文件：";
            dlgOpenFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            dlgOpenFile.Filter = "示例PLC程序(*.plc)|*.plc";
            dlgOpenFile.ValidateNames = true;
            dlgOpenFile.CheckFileExists = true;
            dlgOpenFile.CheckPathExists = true;
            dlgOpenFile.Multiselect = false;
            dlgOpenFile.AddExtension = true;

            if (dlgOpenFile.ShowDialog() == DialogResult.OK)
            {
                System.IO.Directory.SetCurrentDirectory(this.ExeDefaultDir);

                path = dlgOpenFile.FileName;
                if (path == Project.Path)  //如果文件已经打开，就什么都不做。
                {
                    System.Console.WriteLine("path.Equals(Project.Path)==true");
                }
                else
                {
                    buttonItem7_Click(sender, e);
                    // Cancel at the save prompt keeps the current project open, as in buttonItem4_Click.
                    if (Project.IsProjectCreated) return;

                    Project.Path = path;
                    if (0 == Project.Read_Project_Info())
                    {
                        Project.Path = path;
                        Project.IsProjectCreated = true;
                        Project.IsNeedSave = false;
                        Update_Sub_Program_Tree();
                        SetWindows();
                        setProjectProperty();

                        TabsContainer.Visible = true;
                        TabsContainer.Items[0].Visible = true;
                        TabsContainer.SelectedDockTab = 0;
                    }


                }

            }


        }

        private void buttonItem37_Click(object sender, System.EventArgs e)
        {
            buttonItem6_Click(sender, e);
        }

        /// <summary>
        /// Save As always asks for a new file and switches Project.Path to it. Unlike the first
        /// save in buttonItem8_Click, it does not set IsProjectCreated.
        /// </summary>
        private void buttonItem9_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlgSaveFile = new SaveFileDialog();

            dlgSaveFile.Title = "请选择要保存的路径";

            dlgSaveFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop); ;
            dlgSaveFile.Filter = "示例PLC程序(*.plc)|*.plc";
            dlgSaveFile.AddExtension = true;
            dlgSaveFile.OverwritePrompt = true;
            if (dlgSaveFile.ShowDialog() == DialogResult.OK)
            {
                System.IO.Directory.SetCurrentDirectory(this.ExeDefaultDir);	//恢复程序目录

                Project.Path = dlgSaveFile.FileName;
                System.Console.WriteLine(Project.Path);
                Project.Save_Project_Info();
                Project.IsNeedSave = false;
                setProjectProperty();



            }
        }

        private void buttonItem39_Click(object sender, System.EventArgs e)
        {
            buttonItem9_Click(sender, e);
        }

        /// <summary>
        /// Exit runs the close logic and closes the form only when no project is left open.
        /// Cancelling at the save prompt, or in the save dialog, keeps the application running.
        /// </summary>
        private void buttonItem13_Click(object sender, System.EventArgs e)
        {
            buttonItem7_Click(sender, e);
            if (!Project.IsProjectCreated)
            {
                Close();
            }
        }

        private void buttonItem7_Click(object sender, System.EventArgs e)
        {
            // Yes saves through the normal save path, which may itself ask for a file; cancelling
            // that file dialog saves nothing and leaves the project open. No discards the changes,
            // and Cancel leaves the project open and untouched.
            if (Project.IsNeedSave && Project.IsProjectCreated)
            {
                DialogResult rest = MessageBox.Show("项目已被修改，是否进行存储？", "示例PLC", MessageBoxButtons.YesNoCancel);
                if (rest == DialogResult.Yes)
                {
                    buttonItem38_Click(sender, e);
                    if (Project.IsNeedSave) return;
                }
                if (rest == DialogResult.Cancel)
                {
                    return;
                }
            }
            // This is reached after No, after a save that succeeded, or when nothing needed
            // saving. The windows are cleared before Init_Project resets the project, and the
            // properties are then refreshed.
            if (Project.IsProjectCreated)
            {
                Clear_Windows();
                Project.Init_Project(this);
                setProjectProperty();
            }
        }

        private void buttonItem40_Click(object sender, System.EventArgs e)
        {
            buttonItem7_Click(sender, e);
        }
    }
}
