/*
 * Event handlers and helpers of the main ladder-editor window: they enable or disable menu items
 * depending on whether a project exists, swap per-program editing state when the user changes
 * tabs, manage sub-program and interrupt entries in the project tree, and drive keyboard editing
 * of the focused cell. A program in Project.PLCPgmList shares its index with its tab and controls
 * in ContainList, PanelList, NTBList, CTBList and PDCList, and CurPgmPos holds the live index, or
 * -1 when none is open. CurModem selects editing (1) or monitoring (2); monitoring is entered
 * through buttonItem61_Click and left through buttonItem62_Click, and SetMonBtnState flips the
 * menu items to match. ResetFd rebuilds the whole program list from the bytes in ComPort.PLCPrgm.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using TelmeRel.PLC;
using TelmeRel.Tool;
using System.Diagnostics;


namespace TelmeRel
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region 与项目的配置文件相关的设置
         //设置项目窗口能够显示与否
        public void setProjectProperty()
        {
            // Both branches toggle the same fourteen menu items together, so any item added to one
            // branch must also go into the other or it stays in the wrong state after a project is
            // closed or created.
            if(Project.IsProjectCreated)    //项目已经创建
            {   //设置菜单组   项目管理器菜单栏
                ProjectManager.Visible = true;  //项目管理器可见
                this.buttonItem12.Enabled = true;//编译菜单可用
                //设置菜单组   编辑菜单栏
                this.buttonItem7.Enabled = true; //编辑程序可以使用
                this.buttonItem8.Enabled = true; //粘贴指令可以使用
                this.buttonItem9.Enabled = true; //删除指令可以使用
                this.buttonItem38.Enabled = true; //增列可以使用
                this.buttonItem39.Enabled = true; //删列可以使用
                this.buttonItem40.Enabled = true; //增行可以使用
                this.buttonItem45.Enabled = true; //更改指令可以使用
                this.buttonItem46.Enabled = true; //检查程序可以使用
                this.buttonItem32.Enabled = true;  //编辑注释可以使用
                //设置菜单组 仿真设置菜单栏
                this.buttonItem61.Enabled = true;  //监视可用
                //设置菜单组 工具菜单栏
                this.buttonItem5.Enabled = true;  //监视可用
                this.buttonItem11.Enabled = true; //软元件测试可用
                //设置窗口标题
                setProgramTitle();
            }
            else
            {
                ProjectManager.Visible = false;   //项目管理器不可见
                this.buttonItem12.Enabled = false;//编译菜单不可用
                //设置菜单组   编辑菜单栏
                this.buttonItem7.Enabled = false; //编辑程序不可使用
                this.buttonItem8.Enabled = false; //粘贴指令不可使用
                this.buttonItem9.Enabled = false; //删除指令不可使用
                this.buttonItem38.Enabled = false; //增列不可使用
                this.buttonItem39.Enabled = false; //删列不可使用
                this.buttonItem40.Enabled = false; //增行不可使用
                this.buttonItem45.Enabled = false; //更改指令不可使用
                this.buttonItem46.Enabled = false; //检查程序不可使用
                this.buttonItem32.Enabled = false;  //编辑注释不可使用
                this.buttonItem61.Enabled = false;  //监视不可用
                this.buttonItem5.Enabled = false;  //监视不可用
                this.buttonItem11.Enabled = false; //软元件测试不可用
                setProgramTitle();    //设置窗口标题栏

                // With no project there is no live page, and -1 stops TabsContainer_DockTabChange
                // from writing the editor state back into CurPgm on the next tab switch.
                CurPgmPos = -1;
            }
        }
        //设置项目标题栏
        public void setProgramTitle()
        {
            // The title has three forms: no project, a created but unsaved project (empty
            // Project.Path), and a saved project whose path is shown in brackets.
            if(Project.IsProjectCreated == false) this.Text = "WinPE 4.0";
            else
            {
                if(Project.Path == "") this.Text = "WinPE 4.0 [未命名]";  //项目未命名
                else this.Text = "WinPE 4.0 [" + Project.Path + "]";  //项目已存储
            }
        }
        #endregion

        #region DockManager Click

        //页面改变时，禁止有些图标显示何使用
        private void TabsContainer_DockTabChange(object sender, DockTabChangeEventArgs e)
        {
            // r is the index of the new tab in ContainList, and the same r indexes
            // Project.PLCPgmList, PanelList, NTBList and CTBList below, so these lists must stay
            // in the same order.
            int r = ContainList.IndexOf(e.NewTab);  //以下均为重置各项参数
            if(r == CurPgmPos) return;  //如果当前页没有改变退出

            if(CurPgmPos != -1)  //保存当前程序
            {
                CurPgm.NetList = CurNetList;  //保存这页的程序网络表
                CurPgm.FcsCell = CurFcsCell;  //保存这页的程序焦点列项
                CurPgm.PasteCell = CurPstCell; //保存这页的程序粘贴列项

                // The ten undo and redo slots are copied one element at a time in both directions,
                // so each program keeps its own slot array while the form works on its own
                // EditList.
                for(int i = 0; i < 10; i++)    //保存编辑表信息
                    CurPgm.EditList[i] = EditList[i];
                CurPgm.EditCurPos = EditCurPos;  //保存编辑状态信息
                CurPgm.RedoLen = RedoLen;
                CurPgm.VacateLen = VacateLen;
            }

            // The cast assumes every entry of PLCPgmList is a PLCProgram, and r must be a valid
            // index. Each value is taken from the program object, so switching back to a page
            // restores its net list, focus, paste cell and undo position.
            CurPgm = (PLCProgram)Project.PLCPgmList[r];    //得到r页的程序句柄
            CurNetList = CurPgm.NetList;        //得到r页的网络表
            CurFcsCell = CurPgm.FcsCell;   //得到r页的程序焦点列项
            CurPstCell = CurPgm.PasteCell; //得到r页的程序粘贴列项

            for(int i = 0; i < 10; i++) EditList[i] = CurPgm.EditList[i];  //得到r页的编辑表
            EditCurPos = CurPgm.EditCurPos;  //得到r页的编辑状态信息
            RedoLen = CurPgm.RedoLen;
            VacateLen = CurPgm.VacateLen;

            TabsContainer.Visible = true;   //设置为Tab显示状态
            CurPanel = (Panel)PanelList[r];  //得到Panel句柄
            CurNTB = (TextBox)NTBList[r];    //得到NET输入框句柄
            CurCTB = (TextBox)CTBList[r];    //得到指令输入框句柄
            CurItem = (DockContainerItem)ContainList[r];  //得到相应的编辑菜单容器
            CurItem.Visible = true;  //得到当前的容器
            CurPgmPos = r;          //重置坐标值
            // SetIconButton runs after CurPgmPos and the current cells are set, so the toolbar
            // reflects the newly selected program.
            SetIconButton();       //设置是否使能这些图标Item

            //以下为界面程序的处理部分
            PaintPLC.SetPaintPanel(CurNetList, (Panel)PanelList[r]);  //设置当前panel的大小
            bar2.Visible = true;  //设置选项卡显示

            // While monitoring is on, the watched cells belong to the old page. Monitoring is
            // stopped, the cells on the new page are collected, and it is restarted. If ConPDU
            // returns a negative value, a message is shown and the method returns with monitoring
            // stopped.
            if(MonitorAll.MonitorState) //如果处于监控状态
            {
                MonitorAll.EndMonitor();
                MonitorAll.FindCells(this);
                if (MonitorAll.ConPDU() < 0 )
                {
                    MessageBox.Show("监控失败!");
                    return;
                }
                else
                {
                    // This turns off the cross-thread check for all controls in the process, not
                    // only this form, so the monitor thread can update the UI directly.
                    Control.CheckForIllegalCrossThreadCalls = false;//让线程读取函数时避免报错
                    MonitorAll.BeginMonitor();       //得到监控的新软元件列表
                }
            }
        }
        #endregion

        #region  子程序操作
        /*
         * Purpose:  左侧项目管理器菜单选项操作函数
         */
        private void ManagerTreeView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The node is found by hit-testing the current cursor position rather than taking the
            // selected node, because a right-click does not select a TreeView node by itself.
            TreeView managerTreeView = sender as TreeView;//得到左侧项目管理器控件句柄
            Point point = managerTreeView.PointToClient(Cursor.Position);//得到鼠标位置
            TreeViewHitTestInfo HitTestInfo = managerTreeView.HitTest(point.X, point.Y);
            TreeNode tmpNode = HitTestInfo.Node; //看看鼠标射线射到的节点是那个？
            //判断右键是否按下，并且返回鼠标射到的节点，并作为右键菜单的父节点显示
            if (tmpNode != null && MouseButtons.Right == e.Button)
            {
                managerTreeView.SelectedNode = tmpNode;//返回选中的节点
                // The menu depends on which node was hit: a group node named "子程序" or "中断程序"
                // offers add, a child of either group offers delete and rename, and any other node
                // gets an empty menu.
                if ("子程序" == tmpNode.Name)
                {//如果选中的为子程序节点
                    this.RightClickMenu.MenuItems.Clear();
                    this.RightClickMenu.MenuItems.Add("添加子程序");
                }
                else if ("中断程序" == tmpNode.Name)
                {//如果选中的为中断程序节点
                    this.RightClickMenu.MenuItems.Clear();
                    this.RightClickMenu.MenuItems.Add("添加中断程序");
                }
                else if ("子程序" == tmpNode.Parent.Name)
                {//如果选中的为子程序节点的子结点
                    this.RightClickMenu.MenuItems.Clear();
                    this.RightClickMenu.MenuItems.Add("删除子程序");
                    this.RightClickMenu.MenuItems.Add("重命名子程序");
                }
                else if ("中断程序" == tmpNode.Parent.Name)
                {//如果选中的为中断程序节点的子结点
                    this.RightClickMenu.MenuItems.Clear();
                    this.RightClickMenu.MenuItems.Add("删除中断程序");
                    this.RightClickMenu.MenuItems.Add("重命名中断程序");
                }
                else
                {
                    this.RightClickMenu.MenuItems.Clear();
                    managerTreeView.ContextMenu = null;
                }

                // The items are recreated on every right-click, so the click handler is attached
                // to each new item here; it is not attached once in the designer.
                for (int i = 0; i < this.RightClickMenu.MenuItems.Count; i++)
                {
                    this.RightClickMenu.MenuItems[i].Click += new System.EventHandler(this.contextmenu_Click);
                }
                managerTreeView.ContextMenu = this.RightClickMenu;
                this.RightClickMenu.Show(managerTreeView, point);
                // The items are cleared right after Show, so the next right-click starts from an
                // empty menu.
                this.RightClickMenu.MenuItems.Clear();
            }
        }

        //右侧弹出菜单事件函数
        private void contextmenu_Click(Object sender, System.EventArgs e)
        {
            // 通过Text属性得到具体点击了哪个菜单项
            MenuItem menuItem = sender as MenuItem;   //得到左侧树形菜单项目的句柄
            // The selected node was set in ManagerTreeView_MouseUp just before the menu opened,
            // and the delete and rename branches act on it.
            TreeNode tmpNode = ManagerTreeView.SelectedNode;//得到选中的树形菜单
            if (menuItem != null)
            {
                // The action is chosen by comparing the menu text, so these strings must match the
                // ones added in ManagerTreeView_MouseUp exactly. SubPgmForm gets the program type
                // and a mode of 0 for adding or 1 for renaming.
                if ("添加子程序" == menuItem.Text)//点击【添加子程序】菜单项
                {
                   SubPgmForm subpf = new SubPgmForm(this,PgmType.Sub,null,0);//进行老子程序名修改
                   subpf.ShowDialog();              //显示SubPgmFrom的对话框
                }
                if ("添加中断程序" == menuItem.Text)//点击【添加中断程序】菜单项
                {
                   SubPgmForm subpf = new SubPgmForm(this, PgmType.Int, null, 0);//进行老子程序名修改
                   subpf.ShowDialog();              //显示SubPgmFrom的对话框
                }
                if ("删除子程序" == menuItem.Text || "删除中断程序" == menuItem.Text)//点击菜单项
                {
                    if (MessageBox.Show("确定删除程序?", "", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {   //找到节点编号
                        int i;
                        // The search starts at 1 because index 0 is always the main program, which
                        // cannot be deleted from the tree. Programs are matched by the name shown
                        // on the node.
                        for (i = 1; i < Project.PLCPgmList.Count; i++)
                        {
                            if (((PLCProgram)Project.PLCPgmList[i]).PgmName == tmpNode.Text) break;
                        }

                        // The program entry and its window are removed at the same index so that
                        // the list and the tabs stay aligned. The tree is then rebuilt from the
                        // shortened list.
                        Project.PLCPgmList.RemoveAt(i);  //移除这个程序
                        DeleteWindow(i);                 //删除这个程序窗口(DockManager)
                        Update_Sub_Program_Tree();       //刷新左侧的树形菜单
                        Project.IsNeedSave = true;       //将此项目设置为需要保存
                    }
                    else
                    {
                        return;
                    }
                }
                if("重命名子程序" == menuItem.Text)
                {
                   SubPgmForm subpf = new SubPgmForm(this,PgmType.Sub,null,1);//进行老子程序名修改
                   subpf.ShowDialog();                  //显示SubPgmFrom的对话框
                   Project.IsNeedSave = true;       //将此项目设置为需要保存
                }
                if ("重命名中断程序" == menuItem.Text)
                {
                    SubPgmForm subpf = new SubPgmForm(this, PgmType.Int, null, 1);//进行老子程序名修改
                    subpf.ShowDialog();                  //显示SubPgmFrom的对话框
                    Project.IsNeedSave = true;       //将此项目设置为需要保存
                }
            }

        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped and its handler removed first so the tick runs once. It reopens
            // label editing on the selected node after a name was rejected.
            timer1.Enabled = false;
            timer1.Tick -= new System.EventHandler(this.timer1_Tick);
            if(ManagerTreeView.SelectedNode != null)
            {
                ManagerTreeView.LabelEdit = true;
                //使得结点在编辑状态
                ManagerTreeView.SelectedNode.BeginEdit();
            }
        }
        //将创建的子程序更新到左边的项目管理器
        public void Update_Sub_Program_Tree()
        {
            // Find(...)[0] requires the tree to contain a node named "子程序" and one named "中断程序".
            // Both groups are cleared and refilled from PLCPgmList starting at index 1, in list
            // order, so the tree always matches the program list after adds, deletes and ResetFd.
            TreeNode tmpNode = ManagerTreeView.Nodes.Find("子程序",true)[0];
            tmpNode.Nodes.Clear();
            for (int i = 1; i < Project.PLCPgmList.Count;i++ )
            {
                if (((PLCProgram)(Project.PLCPgmList[i])).Type == PgmType.Sub)
                {
                    TreeNode node = new TreeNode();
                    node.Text = ((PLCProgram)Project.PLCPgmList[i]).PgmName;
                    tmpNode.Nodes.Add(node);
                }
            }
            tmpNode.Expand();
            tmpNode = ManagerTreeView.Nodes.Find("中断程序", true)[0];
            tmpNode.Nodes.Clear();
            for (int i = 1; i < Project.PLCPgmList.Count; i++)
            {
                if (((PLCProgram)(Project.PLCPgmList[i])).Type == PgmType.Int)
                {
                    TreeNode node = new TreeNode();
                    node.Text = ((PLCProgram)Project.PLCPgmList[i]).PgmName;
                    tmpNode.Nodes.Add(node);
                }
            }
            tmpNode.Expand();
        }
        #endregion

        #region   Get tree from PLCInfo.cfg and fill PLCTreeView
        //分析PLCInfo.cfg中的指令，并将其放入功能块窗口树状结构中
        public void Get_Cmd_Tree()//取CMD列表初始化项目管理器显示列表
        {
            // PLCInfo.cfg is read with the system default encoding from the current working
            // directory. The reader only moves forward: first to the line equal to
            // Project.PLC_Category, then to the line "FunBlockCfg:", and the line after that lists
            // the block names separated by spaces.
            FileStream fs = new FileStream("PLCInfo.cfg", FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
            String bufstring;            //搜索匹配当前PLC分类
            while ((bufstring = sr.ReadLine()) != null)
            {
                    if (bufstring.CompareTo(Project.PLC_Category) == 0) break;
            }
            // If the category line is not found, the instruction tree is left as it was and the
            // method returns.
            if (bufstring == null) { sr.Close(); return; }
            while ((bufstring = sr.ReadLine()) != null)
            {
                    if (bufstring.CompareTo("FunBlockCfg:") == 0) break;
            }   //得到FunBlockCfg:后面的第一行
            bufstring = sr.ReadLine();
            // For example, a block line "Basic Timer" gives two child nodes, Basic and Timer, and
            // each one is looked up further down the file as a line of its own.
            string[] ss = bufstring.Split(' ');

            TreeNode plcTreeView = ManagerTreeView.Nodes.Find("毅天PLC指令", true)[0];//得到PLC指令选项卡句柄
                    plcTreeView.Nodes.Clear();
                    for (int i = 0; i < ss.Length; i++ )
                    {
                        TreeNode node = new TreeNode();
                        node.Text = ss[i];//已知节点的名称
                        plcTreeView.Nodes.Add(node);
                        // Each block name is searched for from the current read position, so the
                        // block sections must appear in the file in the same order as on the name
                        // line, or a later search runs past its section.
                        while ((bufstring = sr.ReadLine()) != null)
                        {
                            if (bufstring.CompareTo(ss[i]) == 0) break;
                        }//得到某个指令块的信息
                        bufstring = sr.ReadLine();
                        string[] cc = bufstring.Split(' ');
                        // The instructions of a block are on the single line after its name. They
                        // are sorted with the default string comparison before being added as
                        // child nodes.
                        Array.Sort(cc);//将指令按字母顺序排序
                        for (int j = 0; j < cc.Length; j++)//Cmd
                        {
                             TreeNode cnode = new TreeNode();
                             cnode.Text = cc[j];
                             node.Nodes.Add(cnode);
                        }
                    }
                    plcTreeView.Expand();
                    sr.Close();
        }
        #endregion
        #region 软元件编辑区
        //重置treeView的子程序子结点部分的标题
        private void ManagerTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // WinForms passes a null Label when the edit is cancelled or the text is unchanged; in
            // that case nothing is checked and LabelEdit stays as it was.
            if (e.Label != null)
            {
                if (e.Label.Length > 0)
                {
                    //修改子程序的名称

                    //判断子程序名称是否重名
                    int value = 0;
                    // The duplicate check runs over all programs, including the main program and
                    // interrupts, so a new name may not equal any existing program name.
                    foreach (PLCProgram p in Project.PLCPgmList)
                    {
                        if (p.PgmName == e.Label)
                        {
                            value = 1;
                            break;
                        }
                    }

                    if (value == 1)
                    {
                        // A rejected name cancels the edit and starts timer1 at 10 ms. timer1_Tick
                        // then reopens editing on the same node after this event has finished,
                        // which cannot be done from inside the event.
                        e.CancelEdit = true;
                        MessageBox.Show("子程序重名！ 请重新修改");
                        timer1.Tick += new System.EventHandler(this.timer1_Tick);
                        timer1.Interval = 10;
                        timer1.Enabled = true;

                    }
                    else //子程序没有重名
                    {
                        //修改：SUB:P13
                        string[] Arr_name = e.Label.Split('P');
                        // The allowed P range comes from the VariableConfigArray entry named "P".
                        // If no such entry exists, start and end both stay 0, and only P0 passes.
                        int start=0,end =0;
                        foreach (VariableConfig v in Project.VariableConfigArray)
                        {
                            if (v.Name == "P")
                            {
                                start = v.Start;
                                end = v.End;
                                break;
                            }
                        }
                        //改变网络表结点的子程序名称
                        int num ;
                        // Splitting "SUB:P13" on 'P' gives ["SUB:", "13"]; a second 'P' anywhere
                        // gives more parts, and the name fails. The program is the one whose name
                        // the node still shows, wherever interrupts sit in the list; only a
                        // sub-program takes a SUB:P? name. The tab at the same index is renamed.
                        int pos = 0;
                        while (((PLCProgram)Project.PLCPgmList[pos]).PgmName != e.Node.Text) pos++;
                        // On success, the stored comment is rebuilt from the parsed number. For
                        // example, "SUB:P013" parses to 13, so PgmName becomes "SUB:P013" and
                        // PgmComment becomes "P13".
                        if ((((PLCProgram)Project.PLCPgmList[pos]).Type == PgmType.Sub && Arr_name.Length == 2 && Arr_name[0] == "SUB:" && 
                            int.TryParse(Arr_name[1],out num) &&num >= start && num <= end) == true)
                        {
                            ((PLCProgram)(Project.PLCPgmList[pos])).PgmName = e.Label;
                            ((PLCProgram)(Project.PLCPgmList[pos])).PgmComment = "P" + num.ToString();
                            
                            //重命名CurPgm.TabPage
                            TabsContainer.Items[pos].Name = e.Label;
                            // The tab at index pos is renamed as well, which relies on
                            // TabsContainer.Items keeping the same order as Project.PLCPgmList.
                            TabsContainer.Items[pos].Text = e.Label;
                        }
                        else
                       {
                            e.CancelEdit = true;
                            MessageBox.Show("错误可能原因："+
                                "\n     1. 子程序命名的格式必须为：SUB:P?， 其中“？”为P的编号，如SUB:P1；"+
                                "\n     2. P的标号的区间为： ["+start+", "+end+"]"+
                                 "\n提醒：" +
                                "\n     1. P的编号“P?”同时也为该子程序的跳转标号！" +
                                "\n     2. 使用子程序SUB:P1的方式为：CALL P1  " );
                            timer1.Tick += new System.EventHandler(this.timer1_Tick);
                            timer1.Interval = 10;
                            timer1.Enabled = true;

                        }
                    }
                    
                }
                else
                {
                    e.CancelEdit = true;
                    MessageBox.Show("子程序名不能为空");
                    timer1.Tick += new System.EventHandler(this.timer1_Tick);
                    timer1.Interval = 10;
                    timer1.Enabled = true;
                }
                    // Editing is switched off after any non-null label, whatever the outcome; the
                    // timer path switches it on again only to retry a rejected name.
                    ManagerTreeView.LabelEdit = false;
            }
        }
        
        /// <summary>
        /// cnt counts the containers that are still visible, which includes the one being closed.
        /// When it reaches 1, closing leaves no page, so the focus is cleared and CurPgmPos is set
        /// to -1. Without this, the next tab change would save stale state into CurPgm.
        /// </summary>
        private void TabsContainer_DockTabClosing(object sender, DockTabClosingEventArgs e)
        {
            int cnt = ContainList.Count; //得到页的数量
            foreach (DockContainerItem i in ContainList)
            {
                if (i.Visible == false) cnt--;
            }
            //若只剩最后一个页面的话
            if (cnt == 1)
            {
                //修改于2013.12.9  将关闭页面时的焦点问题解决（根源解决了抛出错误的问题）
                CurFcsCell = null;     //当前列项为null
                SetIconButton();       //重置图标
                CurPgmPos = -1;        //宣告无页面打开
            }
        }
        #endregion
        #region  图标与菜单相关的设置
        #region 编辑程序

        private void buttonItem72_Click(object sender, EventArgs e)
        {
            // CF keeps only one compile window: any open one is closed before a new one is
            // created, and both buttons share this path.
            if (CF != null) CF.Close();
            CF = new CompileForm(this);
            CF.Show();
        }

        private void buttonItem46_Click(object sender, EventArgs e)
        {
            if (CF != null) CF.Close();
            CF = new CompileForm(this);
            CF.Show();
        }
        #endregion

        #region 编辑
        private void buttonItem56_Click(object sender, EventArgs e)
        {
            // GetCmdListStr must succeed before the listing is shown. GetCmdHexStr is then called
            // before CmdListStr is read, and CmdList receives that string.
            if (!Project.GetCmdListStr())
            {
                MessageBox.Show("请先编译程序，并通过！");
                return;
            }

            if (CL != null) CL.Close();
            Project.GetCmdHexStr();

            string s = Project.CmdListStr;

            CL = new CmdList(s);
            CL.Show();
        }
        #endregion

        #region 显示
        #region 注释
        private void buttonItem32_Click(object sender, EventArgs e)
        {
            //注释编辑
            CommentForm cf = new CommentForm();
            cf.ShowDialog();    //弹出注释编辑框
            // After the modal comment dialog closes, the whole panel is redrawn and the focus
            // highlight is repainted on top, so the drawing reflects whatever the dialog changed.
            // Nothing is redrawn when no program panel exists.
            if (CurPanel != null) //重新刷新程序
            {
                Graphics g = CurPanel.CreateGraphics();
                PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
                if (CurFcsCell != null)
                {
                   PaintPLC.PaintFcs(CurFcsCell, g);
                }
                g.Dispose();
                SetIconButton();
            }
        }

        #endregion
        #endregion

        #region 工具
        private void buttonItem34_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("calc.exe");
        }
        #endregion
        #endregion

        #region PLC连接设置菜单项

        private void buttonItem73_Click(object sender, EventArgs e)//PC口设置
        {
            PLCConnect of = new PLCConnect();
            of.ShowDialog();
        }

        private void buttonItem74_Click(object sender, EventArgs e)//快速烧写
        {
            // The three checks short-circuit, so TestComPort is only called on an open port. A
            // return value of 0 is treated as a usable port, and the same guard protects the
            // state, read and monitor commands.
            if (ComPort.Com != null && ComPort.Com.IsOpen && ComPort.TestComPort() == 0)
            {
                FlashPLC f = new FlashPLC();
                f.ShowDialog();
            }
            else MessageBox.Show("串口未设置好!");
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {//串口关闭
            // If the form is closed while monitoring, the mode is set back to editing and the stop
            // handler runs with null arguments before the port is closed, so the monitor does not
            // keep using the port.
            if (CurModem == 2) //如果处在监控状态必须先退出监控状态
            {
                CurModem = 1;
                SetIconButton();
                buttonItem62_Click(null, null);
            }

            // The port is closed before the cancel decision is made, so it stays closed even when
            // e.Cancel ends up true.
            if (ComPort.Com != null && ComPort.Com.IsOpen) ComPort.CloseCom();
            buttonItem7_Click(sender, e);
            // The window only closes when no project remains after buttonItem7_Click has run; if a
            // project is still created, the close is cancelled.
            if (Project.IsProjectCreated == false)
            {
                e.Cancel = false;   //未创建新工程，关闭
            }
            else
            {
                e.Cancel = true;    //创建新工程，取消关闭
            }
        }
        #endregion

        #region PLC通信菜单项

        //检测PLC的连接
        private void buttonItem30_Click(object sender, EventArgs e)//PLC状态检测
        {
            if (ComPort.Com != null && ComPort.Com.IsOpen && ComPort.TestComPort() == 0)
            {
                PLCState ps = new PLCState();
                ps.ShowDialog();
            }
            else MessageBox.Show("串口未设置好!");
        }

        private void buttonItem75_Click(object sender, EventArgs e)//读取PLC
        {//PLC上读取程序
            // If no project exists, the create-project handler runs first.
            // Project.IsProjectCreated is checked again because that step may end without a
            // project, and in that case nothing is read.
            if (Project.IsProjectCreated == false) //如果工程还未创建
            {
                buttonItem4_Click(sender, e);      //先创建工程
            }
            if (Project.IsProjectCreated == true) //如果工程被创建好
            {
                if (ComPort.Com != null && ComPort.Com.IsOpen && ComPort.TestComPort() == 0)//如果串口可用
                {
                    ReadPLC f = new ReadPLC();
                    f.ShowDialog();
                }
                else
                {
                    MessageBox.Show("串口未设置好!");
                    return;
                }
            }

        }
        #endregion
        #region Monitoring
        private void buttonItem76_Click(object sender, EventArgs e)//监控
        {//打开监控窗口，将PLC软元件状态显示出来
            if (ComPort.Com != null && ComPort.Com.IsOpen && ComPort.TestComPort() == 0)
            {
                Monitor m = new Monitor();
                m.Show();
            }
            else MessageBox.Show("串口未设置好!");
        }

        public void ResetFd()//开启监控线程后导入程序
        {
            ArrayList netlist = new ArrayList();
            string s;
            // The program bytes are decoded with the default encoding into hex text, and
            // Hex2Cmdlst turns that into newline-separated instructions. The main program is
            // everything before "FEND\n". If FEND is missing or sits at index 0, the whole text
            // becomes the main program and no sections are parsed.
            string hexstr = System.Text.Encoding.Default.GetString(TelmeRel.ComPort.PLCPrgm);
            int begin, end;
            string sub_name, beginstr, tempstr;
            PLCProgram p;
            ArrayList fullpg = new ArrayList();
            ArrayList pgtemp = new ArrayList();

            Hex2Cmdlst hexlst = new Hex2Cmdlst();//hex2cmdlst类声明对象
            string cmdstr = hexlst.DoTransform(hexstr);//执行hex2cmdlst类中的DoTransform方法
            begin = cmdstr.IndexOf("FEND\n");//求FEND在命令列表中的下标
            if (begin > 0)
            {
                // Example: for "LD X0\nOUT Y0\nFEND\nLB P1\nLD X1\nSRET\n", FEND is at 13, so s is
                // "LD X0\nOUT Y0" (the newline before FEND is dropped) and begin moves to 18. The
                // label line is "LB P1", whose body is "LD X1". begin then becomes 35, the text
                // length, and the loop ends.
                s = cmdstr.Substring(0, begin - 1);
                begin += 5;  //"M8002\nM8000\nFEND\n"
            }
            else s = cmdstr;

            p = new PLCProgram("主程序", "");
            p.Type = PgmType.Main;
            fullpg.Add(p);
            // Each body is converted with the BeginConvert, DoConvert, EndConvert sequence into a
            // fresh ArrayList. A new pgtemp is created for every section so that programs never
            // share a net list.
            Cmdlst2FD.BeginConvert();
            Cmdlst2FD.DoConvert(s);
            Cmdlst2FD.EndConvert(pgtemp);
            AOV.ResetNetList(pgtemp);
            p.NetList = pgtemp;
            while (begin > 0 && begin < cmdstr.Length)
            {
                end = cmdstr.IndexOf("\n", begin + 1);
                // Each section after FEND starts with a line like "LB P1": two letters, a space,
                // then the label. A label starting with 'P' is a subroutine whose body ends at
                // SRET; any other label is an interrupt whose body ends at IRET. The loop stops at
                // the first line not starting with "LB", or at the end of the text.
                beginstr = cmdstr.Substring(begin, end - begin);
                tempstr = beginstr.Substring(0, 2);
                if (tempstr.CompareTo("LB") == 0)
                {
                    sub_name = beginstr.Substring(3, end - begin - 3);
                    // The program comment is the bare label, such as "P1", while the name gets the
                    // "SUB:" or "INT:" prefix chosen just below.
                    p = new PLCProgram("SUB:" + sub_name, sub_name);
                    if (beginstr[3] == 'P')
                    {
                        p.PgmName = "SUB:" + sub_name;
                        p.Type = PgmType.Sub;
                    }
                    else
                    {
                        p.PgmName = "INT:" + sub_name;
                        p.Type = PgmType.Int;
                    }
                    begin = end + 1;
                    if (beginstr[3] == 'P')
                        end = cmdstr.IndexOf("SRET\n", end + 1);
                    else
                        end = cmdstr.IndexOf("IRET\n", end + 1);
                    // The body ends one character before SRET or IRET, which drops its trailing
                    // newline. begin then skips the five characters of the terminator line.
                    s = cmdstr.Substring(begin, end - begin - 1);
                    begin = end + 5;
                    pgtemp = new ArrayList();
                    Cmdlst2FD.BeginConvert();
                    Cmdlst2FD.DoConvert(s);
                    Cmdlst2FD.EndConvert(pgtemp);
                    p.NetList = pgtemp;
                    AOV.ResetNetList(pgtemp);
                    fullpg.Add(p);
                }
                else
                {
                    break;
                }
            }
            Project.IsNeedSave = true;  //将项目设置为已经修改
            CurPgm = (PLCProgram)fullpg[0];
            CurNetList = CurPgm.NetList;

            // The old sub-program windows are cleared before PLCPgmList is replaced, and one
            // window is then created for each new entry from index 1. The editor and undo state is
            // reset because the old net lists no longer exist.
            Clear_Windows();               //去掉原有子程序和中断程序的窗口
            Project.PLCPgmList = fullpg;   //重置程序表
            Update_Sub_Program_Tree();     //重置项目管理器
            CurFcsCell = null;             //根据监控结果，重置这些相关的操作信息
            CurPstCell = null;
            EditCurPos = -1;
            RedoLen = 0;
            VacateLen = 0;
            for(int i = 1; i < fullpg.Count; i++)
            {
                CreateWindow(i);   //按照子程序的数量创建Window对象
            }
            TabsContainer.Items[0].Visible = true;   //Clear_Windows 隐藏了主程序页
            TabsContainer.SelectedDockTab = 0;
            // The main program is repainted on CurPanel after tab 0 is selected.
            // Project.IsNeedSave was set above because the loaded program differs from anything
            // saved.
            PaintPLC.SetPaintPanel(CurNetList, CurPanel);
            Graphics g = CurPanel.CreateGraphics();
            PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
            g.Dispose();
            SetIconButton();
        }
        #endregion

        #region KeyUp
        private void MainForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Keyboard editing is ignored while monitoring, when no cell has focus, or when Ctrl
            // is held, which leaves Ctrl shortcuts to the menus.
            if (CurModem == 2) return;    //必须先调无锁才能监控，否则监控菜单栏变灰不可使用
            if (CurFcsCell == null || e.Control)
                return;
            //如果按下区间内的26个字母+Ctrl ,或者按下数字 ，系统将进入编辑状态进行指令编辑
            if (((int)e.KeyCode >= 0x0041 && (int)e.KeyCode <= 0x005A) ||
                ((int)e.KeyCode >= 0x0030 && (int)e.KeyCode <= 0x0039))
            {
                // KeyPreview is turned off so that the following keystrokes go to the edit box
                // instead of back to this handler.
                KeyPreview = false; //恢复快捷键（即菜单使用的键盘快捷键可用）
                if (CurFcsCell != null && CurFcsCell.Type == (int)CellType.NetType)//若焦点所处的列项是NET类型
                {
                    Project.IsNeedSave = true;
                    int x = CurFcsCell.Col, y = CurFcsCell.Row;
                    PaintPLC.RC2XY(ref x, ref y);//逻辑坐标转化为实际坐标
                    IsEdit = 1;      //程序进入指令或NET注释的编辑输入状态
                    Net net = (Net)(CurFcsCell);//将焦点列项转换为NET类型
                    Point p = new Point(x, y);
                    CurNTB.Location = p;//设置CurNTB对象的位置为列项对应的实际坐标
                    CurNTB.Visible = true;//编辑框对应可视
                    CurNTB.Text = net.Comment;//将焦点列项的内容复制到编辑框内
                    CurNTB.Focus();   //聚焦
                    CurNTB.SelectionStart = CurNTB.TextLength;//进入编辑框时默认指针位置为最后
                }
                else if (CurFcsCell != null && CurFcsCell.Type != (int)CellType.LineType &&
                    CurFcsCell.Type != (int)CellType.PowerType && 
                    CurFcsCell.Type != (int)CellType.RetType &&
                    CurFcsCell.Type != (int)CellType.ColType &&
                    CurFcsCell.Type != (int)CellType.FunType)//处理指令列项的情况，方法与上述类似
                {
                    Project.IsNeedSave = true;
                    int x = CurFcsCell.Col, y = CurFcsCell.Row;
                    PaintPLC.RC2XY(ref x, ref y);
                    IsEdit = 1;
                    // The instruction box is offset by half the difference between 60 and its
                    // width from the cell's left edge. It is seeded with the name of the key
                    // pressed, so A gives "A", but a digit key gives "D5", the enum name of
                    // Keys.D5.
                    Point p = new Point(x + (60 - CurCTB.Width) / 2, y);
                    CurCTB.Location = p;
                    CurCTB.Visible = true;
                    CurCTB.Text = e.KeyCode.ToString();
                    CurCTB.Focus();
                    CurCTB.SelectionStart = CurCTB.TextLength;
                    string buf = "";
                    // The tooltip instruction comes from the focused cell type. Types not listed
                    // here leave buf empty and ask GetCmdTip for an empty name. The tip disappears
                    // after 1000 ms.
                    switch (CurFcsCell.Type)//先设定指令列项内容，再判断是否有此指令提示
                    {
                        case (int)CellType.LoadType:
                            buf = "LD";
                            break;
                        case (int)CellType.LoadType_N:
                            buf = "LDI";
                            break;
                        case (int)CellType.LoadType_F:
                            buf = "LDF";
                            break;
                        case (int)CellType.LoadPType:
                            buf = "LDP";
                            break;
                        case (int)CellType.OutType:
                            buf = "OUT";
                            break;
                        case (int)CellType.SetType:
                            buf = "SET";
                            break;
                        case (int)CellType.ResetType:
                            buf = "RST";
                            break;
                        case (int)CellType.SType:
                            buf = "STL";
                            break;
                        case (int)CellType.PFType:
                            buf = "PLF";
                            break;
                        case (int)CellType.PlsType:
                            buf = "PLS";
                            break;
                    }
                    string ss = Project.GetCmdTip(buf);  //得到该指令的提示
                    CTBTip.SetToolTip(CurCTB, ss);
                    CTBTip.Show(ss, CurCTB, 1000);  //将该指令提示显示
                }
            }
            else//38表示向上方向键，40表示向下方向键，39表示向右方向键，37表示向左方向键
            {
                if (e.KeyCode == Keys.Up
                 || e.KeyCode == Keys.Down
                 || e.KeyCode == Keys.Left
                 || e.KeyCode == Keys.Right)
                {//若按下了方向键，则当前焦点列项进行上下左右的移动
                    // Row and column move by one. Left from column 12 jumps to 10, and any column
                    // of 11 or more snaps to 12. For example, Right from 10 gives 11, which
                    // becomes 12, and Right from 12 stays at 12.
                    int c = CurFcsCell.Col, r = CurFcsCell.Row;
                    Graphics g = CurPanel.CreateGraphics();
                    switch (e.KeyCode)
                    {
                        case Keys.Up:
                            r--;
                            break;
                        case Keys.Down:
                            r++;
                            break;
                        case Keys.Left:
                            if (c == 12)//若原来焦点列项在右侧，则向左移3格中的第二格
                                c -= 2;
                            else
                                c--;
                            break;
                        case Keys.Right:
                            c++;
                            break;
                    }


                    // The old highlight is removed before the lookup. If GetNet returns a negative
                    // index, CurFcsCell is unchanged and the same cell is highlighted again, so
                    // the focus does not move.
                    if (CurFcsCell != null)
                        PaintPLC.CancelFcs(CurFcsCell, g);//取消焦点列项的内容
                    if (c >= 11)//若列超出第10列，则移到右侧的第12列
                        c = 12;

                    int i = AOV.GetNet(CurNetList, r, c);//获取移动后的焦点列项坐标所在NET起始行
                    if (i >= 0)
                    {//若焦点列项不为空
                        Net net = (Net)(CurNetList[i]);
                        // A net's own row is represented by the Net object itself, while any lower
                        // row asks AOV.GetCell to find the cell at (r, c) inside that net.
                        if (r == net.Row)//有效列项在NET的起始行
                            CurFcsCell = net;
                        else//有效列项在除起始行外的行
                           AOV.GetCell(net, r, c, ref CurFcsCell);
                    }
                    PaintPLC.PaintFcs(CurFcsCell, g);//高亮显示焦点列项
                    g.Dispose();
                    SetIconButton();
                    ((PanelDockContainer)PDCList[CurPgmPos]).Focus();

                }
                else if (e.KeyCode == Keys.Return && CurFcsCell.Type == (int)CellType.FunType)//若按下回车
                {//进入系统功能块编辑模式
                    FunCell f = (FunCell)(CurFcsCell);
                    FunBlock fb = Project.Get_FunBlock(f.FunType, f.Cmd);
                    ArrayList newlist = new ArrayList();
                    ArrayList oldlist = new ArrayList();
                    // The net list is copied before the dialog opens, because FBForm edits the
                    // function cell in place. This before copy and the after copy made on OK form
                    // one undo entry.
                    CopyClass.CopyNetList(CurNetList, oldlist);//复制当前的网络表
                    FBForm fd = new FBForm(f, fb);  //开启对话框
                    if (fd.ShowDialog() == DialogResult.OK)//对话框以确定结束  存储编辑表
                    {
                        // The undo history is a ring of ten slots. For example, EditCurPos 9 wraps
                        // to 0, VacateLen stops growing at 10, and any new edit clears RedoLen. A
                        // cancelled dialog stores nothing.
                        EditCurPos = (EditCurPos + 1) % 10;
                        if (VacateLen < 10)
                            VacateLen++;
                        RedoLen = 0;
                        CopyClass.CopyNetList(CurNetList, newlist);//把当前的文件保存为新文件
                        EditList[EditCurPos].NewNetlist = newlist;
                        EditList[EditCurPos].OldNetlist = oldlist;
                        Graphics g = CurPanel.CreateGraphics();
                        PaintPLC.CancelFcs(CurFcsCell, g);
                        PaintPLC.PaintFcs(CurFcsCell, g);
                        g.Dispose();
                    }
                    fd.Dispose();
                    SetIconButton();
                }
            }
        }
        #endregion

        #region MonitorState     --Update At 2013.12.11
        //只要监控状态button有了就执行
        public void SetMonBtnState()
        {
            // Mode 2 disables the editing and communication items and enables only the two
            // stop-monitoring items (62 and 10); mode 1 reverses every setting. Any other CurModem
            // value leaves the items unchanged.
            if (CurModem == 2)//监控状态
            {
                KeyPreview = false;  //关闭快捷键，否则监控时会出错
                buttonItem1.Enabled = false;
                buttonItem14.Enabled = false;
                buttonItem73.Enabled = false;
                buttonItem74.Enabled = false;
                buttonItem30.Enabled = false;
                buttonItem75.Enabled = false;
                buttonItem76.Enabled = false;
                buttonItem3.Enabled = false;
                buttonItem37.Enabled = false;
                buttonItem38.Enabled = false;
                buttonItem39.Enabled = false;
                buttonItem40.Enabled = false;
                buttonItem45.Enabled = false;
                buttonItem61.Enabled = false;
                buttonItem62.Enabled = true;
                buttonItem10.Enabled = true;
            }
            else if (CurModem == 1)//编辑状态
            {
                KeyPreview = true;  //快捷键得以恢复
                buttonItem1.Enabled = true;
                buttonItem14.Enabled = true;
                buttonItem73.Enabled = true;
                buttonItem74.Enabled = true;
                buttonItem30.Enabled = true;
                buttonItem75.Enabled = true;
                buttonItem76.Enabled = true;
                buttonItem3.Enabled = true;
                buttonItem37.Enabled = true;
                buttonItem38.Enabled = true;
                buttonItem39.Enabled = true;
                buttonItem40.Enabled = true;
                buttonItem45.Enabled = true;
                buttonItem61.Enabled = true;
                buttonItem62.Enabled = false;
                buttonItem10.Enabled = false;
            }
        }
        #endregion
        
        #region Modify Monitoring State
        private void buttonItem61_Click(object sender, EventArgs e)//监控打开
        {//调整为编辑器和监控器点击之后设置好了监控的基本信息
            if (ComPort.Com != null && ComPort.Com.IsOpen && ComPort.TestComPort() == 0)
            {
                // The mode and buttons are switched before the cells are collected. If ConPDU
                // fails, only a message is shown and the switch is not undone, so the enabled stop
                // items are the way back to editing.
                CurModem = 2;      //停止编辑，进入监控
                SetIconButton();
                SetMonBtnState();  //组键切换
                MonitorAll.FindCells(this);     //获取当前窗体下的待监控的软元件列表Mon_...
                if (MonitorAll.ConPDU() < 0)    //监控工作核心，解析数据
                {
                    MessageBox.Show("监控失败!");
                    return;
                }
                else
                {
                    Control.CheckForIllegalCrossThreadCalls = false;//让线程读取函数时避免报错
                    MonitorAll.BeginMonitor();       //得到监控的新软元件列表
                }
            }
            else MessageBox.Show("串口未设置好!");
        }

        #endregion

        #region Monitoring Quit
        private void buttonItem62_Click(object sender, EventArgs e)//停止监控
        {
            // The monitor is stopped before the mode changes, then the menu state and toolbar are
            // reset to editing.
            MonitorAll.EndMonitor();//将CurModem状态设置为编辑，退出监控
            CurModem = 1;
            SetMonBtnState();
            SetIconButton();
        }
        #endregion

        #region CellTest(囊括：停止监控和软元件监控)

        //modifed at 2013.11.15  对大量软元件进行监控操作测试
        private void 软元件测试_Click(object sender, EventArgs e)
        {
            CellTest s = new CellTest(this);
            s.Show();
        }
        #endregion

        #region 帮助
        //关于选项
        private void buttonItem35_Click(object sender, EventArgs e)
        {
            AboutForm f = new AboutForm();
            f.ShowDialog();
        }


        #endregion

        #region Second Form--Monitoring

        /// <summary>
        /// This menu entry and the stop and test entries below only forward to the matching toolbar
        /// handlers, so each behaviour is defined in one place.
        /// </summary>
        private void buttonItem5_Click(object sender, EventArgs e)//监控菜单
        {
            buttonItem61_Click(sender, e);
        }

        private void buttonItem10_Click(object sender, EventArgs e)//监控按钮（已做按钮类的点击消息）
        {
            buttonItem62_Click(sender, e);
        }

        private void buttonItem11_Click(object sender, EventArgs e)//同样监控菜单
        {
            软元件测试_Click(sender, e);
        }
        #endregion

        private void ManagerTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }
    }
}
