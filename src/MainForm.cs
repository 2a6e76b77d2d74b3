/*
 * Hosts the ladder-diagram editor windows: one tab per program in Project.PLCPgmList, each backed
 * by a tab item, dock container, drawing panel, net comment box and cell name box that share the
 * program's index across parallel lists. SwitchWindow is the hinge: it stores the active program's
 * net list, focus, paste cell and ten-slot undo ring back into its PLCProgram and loads the next
 * program into the Cur* fields. The click, key and double-click handlers then edit through those
 * fields. Each committed edit records full copies of the net list from before and after the change
 * in the undo ring. When live monitoring is on, switching tabs or scrolling restarts it so the
 * monitored cells match what is shown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.IO;
using TelmeRel.PLC;
using System.Threading;
using System.ComponentModel.Design.Serialization;

namespace TelmeRel
{
	public partial class MainForm: System.Windows.Forms.Form
	{
		public PLCProgram CurPgm = null;			//指向当前梯形图对象的指针
		public ArrayList CurNetList = null;		//指向当前梯形图网络列表（ArrayList）的指针

		public int CurPgmPos = -1;				//当前梯形图编辑窗口在ContainList中的位置
		public BaseCell CurFcsCell = null;		//指向当前光标所选中的单元对象的指针
		public BaseCell CurPstCell = null;		//指向当前被复制和剪切的单元对象的指针
		public Panel CurPanel = null;				//指向当前图形显示窗口的指针
		private TextBox CurNTB = null;			//指向NetTextBox（光标选中Comment时出现的编辑窗口）控件的指针
		private TextBox CurCTB = null;			//指向CellTextBox（光标选中Variable时出现的编辑窗口）控件的指针
		private DockContainerItem CurItem = null;	//指向当前梯形图编辑窗口的指针
		public CompileForm CF = null;				//指向编译窗口的指针
		public CmdList CL = null;					//指向指令列表的指针

		public int CurModem = 1;					//当前工作模式标记

		private int RedoLen = 0;					//当前连续撤消图形操作的允许深度
		private int VacateLen = 0;				//当前还能存储的图形操作的深度
		private int OutType = 12;					//输出指令类型标识
		private int IsEdit = 0;					//编辑标记

		/// <summary>
		/// Ring of the last ten edits. Each slot holds full copies of the net list from before and
		/// after one change. EditCurPos advances modulo 10, so the eleventh edit overwrites the
		/// oldest one, and VacateLen stops at 10.
		/// </summary>
		private EditOP[] EditList = new EditOP[10];	//图形编辑操作数组
		private int EditCurPos = -1;				//存储图形编辑操作的当前位置

		private System.Windows.Forms.ToolTip CTBTip;
	
		private DevComponents.DotNetBar.DotNetBarManager MainDotNetBarManager;
		private DevComponents.DotNetBar.DockSite dockSite4;
		private DevComponents.DotNetBar.DockSite dockSite1;
		private DevComponents.DotNetBar.DockSite dockSite2;
		private DevComponents.DotNetBar.DockSite dockSite3;
		private DevComponents.DotNetBar.DockSite dockSite5;
		private DevComponents.DotNetBar.DockSite dockSite6;
		private DevComponents.DotNetBar.DockSite dockSite7;
		private DevComponents.DotNetBar.DockSite dockSite8;
		private DevComponents.DotNetBar.Bar ProjectManager;
		private DevComponents.DotNetBar.PanelDockContainer panelDockContainer1;
		private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
		private DevComponents.DotNetBar.Bar bar1;
		private DevComponents.DotNetBar.ButtonItem buttonItem1;
		private DevComponents.DotNetBar.Bar bar3;
		private DevComponents.DotNetBar.ButtonItem buttonItem3;
		private DevComponents.DotNetBar.Bar bar2;
		private DevComponents.DotNetBar.ButtonItem buttonItem2;
		private DevComponents.DotNetBar.ButtonItem buttonItem4;
		private DevComponents.DotNetBar.ButtonItem buttonItem6;
		private DevComponents.DotNetBar.ButtonItem buttonItem7;
		private DevComponents.DotNetBar.ButtonItem buttonItem8;
		private DevComponents.DotNetBar.ButtonItem buttonItem9;
		private DevComponents.DotNetBar.ButtonItem buttonItem12;
		private DevComponents.DotNetBar.ButtonItem buttonItem13;
		private DevComponents.DotNetBar.ButtonItem buttonItem14;
		private DevComponents.DotNetBar.ButtonItem buttonItem16;
		private DevComponents.DotNetBar.ButtonItem buttonItem17;
		private DevComponents.DotNetBar.ButtonItem buttonItem18;
		private DevComponents.DotNetBar.ButtonItem buttonItem21;
		private DevComponents.DotNetBar.ButtonItem buttonItem22;
		private DevComponents.DotNetBar.ButtonItem buttonItem23;
		private DevComponents.DotNetBar.ButtonItem buttonItem24;
		private DevComponents.DotNetBar.ButtonItem buttonItem25;
		private DevComponents.DotNetBar.ButtonItem buttonItem26;
		private DevComponents.DotNetBar.ButtonItem buttonItem20;
		private DevComponents.DotNetBar.ButtonItem buttonItem32;
		private DevComponents.DotNetBar.ButtonItem buttonItem34;
		private DevComponents.DotNetBar.ButtonItem buttonItem33;
		private DevComponents.DotNetBar.ButtonItem buttonItem36;
		private DevComponents.DotNetBar.ButtonItem buttonItem35;
		private DevComponents.DotNetBar.ButtonItem buttonItem37;
		private DevComponents.DotNetBar.ButtonItem buttonItem38;
		private DevComponents.DotNetBar.ButtonItem buttonItem39;
		private DevComponents.DotNetBar.ButtonItem buttonItem40;
		private DevComponents.DotNetBar.ButtonItem buttonItem41;
		private DevComponents.DotNetBar.ButtonItem buttonItem42;
		private DevComponents.DotNetBar.ButtonItem buttonItem45;
		public DevComponents.DotNetBar.ButtonItem buttonItem46;
		private DevComponents.DotNetBar.ButtonItem buttonItem48;
		private DevComponents.DotNetBar.ButtonItem buttonItem49;
		private DevComponents.DotNetBar.ButtonItem buttonItem50;
		private DevComponents.DotNetBar.ButtonItem buttonItem51;
		private DevComponents.DotNetBar.ButtonItem buttonItem52;
		public System.Windows.Forms.TreeView ManagerTreeView;
		private DevComponents.DotNetBar.ButtonItem buttonItem53;
		private System.Windows.Forms.ImageList ManagerImageList;
		private DevComponents.DotNetBar.ButtonItem buttonItem55;
		private DevComponents.DotNetBar.DockSite dockSite9;
		public DevComponents.DotNetBar.Bar TabsContainer;
		public DevComponents.DotNetBar.PanelDockContainer panelDockContainer2;
		private DevComponents.DotNetBar.DockContainerItem MainProgram;
		private System.Windows.Forms.Panel MainPanel;
		private System.Windows.Forms.TextBox MCTextBox;
		private System.Windows.Forms.TextBox MNTextBox;
		private DevComponents.DotNetBar.ButtonItem buttonItem57;
		private DevComponents.DotNetBar.ButtonItem buttonItem64;
		private DevComponents.DotNetBar.ButtonItem buttonItem65;
		private DevComponents.DotNetBar.ButtonItem buttonItem66;
		private DevComponents.DotNetBar.ButtonItem buttonItem67;
		private DevComponents.DotNetBar.ButtonItem buttonItem58;
		private DevComponents.DotNetBar.ButtonItem buttonItem68;
		private DevComponents.DotNetBar.ButtonItem buttonItem70;
		private DevComponents.DotNetBar.ButtonItem buttonItem69;
		private DevComponents.DotNetBar.ButtonItem buttonItem71;
		private System.Windows.Forms.Timer timer1;
		private DevComponents.DotNetBar.ButtonItem buttonItem72;
		/// <summary>
		/// ContainList, PanelList, NTBList, CTBList and PDCList are parallel lists: entry i in each
		/// belongs to Project.PLCPgmList[i]. Entry 0 holds the designer-made main program controls,
		/// which are never removed.
		/// </summary>
		private ArrayList ContainList = null;			//存储梯形图编辑窗口的列表
		public ArrayList PanelList = null;			//存储梯形图显示窗口的列表
		private ArrayList NTBList = null;			//存储梯形图NetTextBox控件的列表
		private ArrayList CTBList = null;			//存储梯形图CellTextBox控件的列表
		public ArrayList PDCList = null;			//存储梯形图PanelDockContainer控件的列表
		private System.Windows.Forms.ContextMenu RightClickMenu = new ContextMenu();		//Panel右键弹出菜单
		public string ExeDefaultDir = "";						//保存程序默认启动路径位置的字符串

		private DevComponents.DotNetBar.ButtonItem buttonItem56;
		private DevComponents.DotNetBar.ButtonItem buttonItem73;
		private DevComponents.DotNetBar.ButtonItem buttonItem74;
		private DevComponents.DotNetBar.ButtonItem buttonItem30;
		private ContextMenuStrip PanelContextMenuStrip;
		private ToolStripMenuItem DeleteMenuItem;
		private ToolStripMenuItem CutStripMenuItem;
		private ToolStripMenuItem CopyStripMenuItem;
		private ToolStripMenuItem PasteStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem InsertStripMenuItem;
		private ButtonItem buttonItem75;
		private ButtonItem buttonItem76;
		private ButtonItem buttonItem15;
		private ButtonItem buttonItem27;
		private ButtonItem buttonItem28;
		private ButtonItem buttonItem29;
		private ButtonItem buttonItem31;
		private ButtonItem buttonItem59;
		private ButtonItem buttonItem60;
		private ButtonItem buttonItem61;
		private ButtonItem buttonItem62;
		private ButtonItem 软元件测试;
		private ButtonItem buttonItem5;
		private ButtonItem buttonItem10;
		private ButtonItem buttonItem11;

		public MainForm()
		{
			InitializeComponent();
			// The working directory at startup is captured once; CreateWindow later builds the tab
			// icon path from it.
			ExeDefaultDir = System.IO.Directory.GetCurrentDirectory();

			CTBTip = new ToolTip();
			CTBTip.IsBalloon = true;
			CTBTip.AutoPopDelay = 8000;

			// 955 is the same width CreateWindow gives every sub-program panel, so all drawing
			// panels share one width.
			MainPanel.Width = 955;
			MainPanel.Height = panelDockContainer2.Height;
			MNTextBox.Visible = false;
			MCTextBox.Visible = false;
			MainPanel.Visible = true;
			TabsContainer.Visible = true;
			MainProgram.Visible = false;

			this.ManagerTreeView.Nodes[0].Expand();

			// Find(...)[0] throws when no node with that key exists, so the tree must contain
			// nodes keyed 程序 and 子程序.
			this.ManagerTreeView.Nodes.Find("程序", true)[0].Expand();
			this.ManagerTreeView.Nodes.Find("子程序", true)[0].Expand();
			
			// Init_Project runs before SetWindows because SetWindows builds its tabs from
			// Project.PLCPgmList.
			Project.Init_Project(this);
			SetWindows();
			Get_Cmd_Tree();
		}

		/// <summary>
		/// Rebuilds the window lists from scratch. It resets editing state, puts the main program's
		/// fixed controls at index 0 and creates a tab for each further program. CurPgmPos is set
		/// to -1 so the next SwitchWindow saves nothing into the old program and always loads the
		/// requested one, even index 0.
		/// </summary>
		public void SetWindows()
		{
			this.CurPgmPos = -1;
			this.CurPgm = null;
			this.CurNetList = null;
			this.CurPstCell = null;
			this.CurFcsCell = null;
			this.EditCurPos = -1;
			this.RedoLen = 0;
			this.VacateLen = 0;

			this.ContainList = new ArrayList();
			this.PanelList = new ArrayList();
			this.NTBList = new ArrayList();
			this.CTBList = new ArrayList();
			this.PDCList = new ArrayList();

			this.MNTextBox.Visible = false;
			this.MCTextBox.Visible = false;
			this.MainProgram.Text = "主程序";

			this.MainPanel.Visible = true;

			MainProgram.Visible = false;
			this.ContainList.Add(this.MainProgram);
			this.PanelList.Add(this.MainPanel);
			this.PDCList.Add(this.panelDockContainer2);
			this.NTBList.Add(this.MNTextBox);
			this.CTBList.Add(this.MCTextBox);

			// Starting at 1 keeps the list index equal to the program index. With three programs,
			// for example, CreateWindow(1) and CreateWindow(2) run, and the main program uses the
			// fixed controls.
			for( int i = 1; i < Project.PLCPgmList.Count; i++ ) CreateWindow(i);
		}

		/// <summary>
		/// Returns at once if the index is already active. Otherwise it first writes the active
		/// program's state back into its PLCProgram and then loads the new one, so each program
		/// keeps its own focus, paste cell and undo history.
		/// </summary>
		public void SwitchWindow(int index)
		{
			if( index == this.CurPgmPos ) return;

			if( this.CurPgmPos != -1 )
			{
				this.CurPgm.NetList = this.CurNetList;
				this.CurPgm.FcsCell = this.CurFcsCell;
				this.CurPgm.PasteCell = this.CurPstCell;

				// The slots are copied one by one into the program's own EditList, so the form's
				// array itself is never handed to a program.
				for( int i = 0; i < 10; i++ ) this.CurPgm.EditList[i] = this.EditList[i];
				this.CurPgm.EditCurPos = this.EditCurPos;
				this.CurPgm.RedoLen = this.RedoLen;
				this.CurPgm.VacateLen = this.VacateLen;
			}

			this.CurPgm = (PLCProgram)(Project.PLCPgmList[index]);
			this.CurNetList = this.CurPgm.NetList;
			this.CurFcsCell = this.CurPgm.FcsCell;
			this.CurPstCell = this.CurPgm.PasteCell;
			
			for( int i = 0; i < 10; i++ ) this.EditList[i] = this.CurPgm.EditList[i];
			this.EditCurPos = this.CurPgm.EditCurPos;
			this.RedoLen = this.CurPgm.RedoLen;
			this.VacateLen = this.CurPgm.VacateLen;

			this.TabsContainer.Visible = true;
			this.CurPanel = (Panel)(this.PanelList[index]);
			this.CurNTB = (TextBox)(this.NTBList[index]);
			this.CurCTB = (TextBox)(this.CTBList[index]);
			// CurItem is made visible here, so a tab created hidden appears the first time its
			// program is opened.
			this.CurItem = (DockContainerItem)(this.ContainList[index]);
			this.CurItem.Visible = true;
			this.CurPgmPos = index;

			// Toolbar state is refreshed only when the loaded program already has a focused cell.
			if( this.CurFcsCell != null ) SetIconButton();
			this.bar2.Visible = true;	

			// Monitoring is rebuilt for the new panel: it is stopped, its cells are re-collected
			// from this form and ConPDU runs again. A negative result shows a message, and
			// monitoring then stays stopped.
			if( MonitorAll.MonitorState )
			{
				MonitorAll.EndMonitor();
				MonitorAll.FindCells(this);
				if( MonitorAll.ConPDU() < 0 )
				{
					MessageBox.Show("监控失败!");
					return;
				}
				// This turns off the WinForms cross-thread check for every control in the process,
				// and it is set before monitoring begins.
				System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
				MonitorAll.BeginMonitor();
			}
		}

		/// <summary>
		/// Builds the hidden cell and comment edit boxes, the white drawing panel, its scrolling
		/// dock container and the tab item for one program. Each is inserted into its list at that
		/// index, and the tab is added at the same position. The tab starts hidden until
		/// SwitchWindow shows it.
		/// </summary>
		public void CreateWindow(int index)
		{
			PLCProgram pgm = (PLCProgram)(Project.PLCPgmList[index]);

			TextBox ctb = new TextBox();
			ctb.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			ctb.ForeColor = System.Drawing.Color.Red;
			ctb.Location = new System.Drawing.Point(3, 91);
			ctb.Name = "CellTextBox";
			ctb.Size = new System.Drawing.Size(90, 26);
			ctb.TabIndex = 1;
			ctb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// Every cell box shares this Enter handler, which works on CurCTB rather than on the
			// sender.
			ctb.KeyUp += new System.Windows.Forms.KeyEventHandler(MCTextBox_KeyUp);
			ctb.Visible = false;

			TextBox ntb = new TextBox();
			ntb.Font = new System.Drawing.Font("幼圆", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			ntb.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(0)));
			ntb.Location = new System.Drawing.Point(3, 165);
			ntb.Multiline = true;
			ntb.Name = "NetTextBox";
			ntb.Size = new System.Drawing.Size(780, 60);
			ntb.TabIndex = 0;
			ntb.Visible = false;

			Panel panel = new Panel();
			panel.BackColor = System.Drawing.Color.White;
			panel.Controls.Add(ctb);
			panel.Controls.Add(ntb);
			panel.Location = new System.Drawing.Point(1, 1);
			panel.Name = pgm.PgmName;
			// The panel is larger than the 652 by 429 container, and AutoScroll lets the container
			// scroll over it.
			panel.Size = new System.Drawing.Size(955, 646);
			panel.TabIndex = 0;
			// These handlers act on CurPanel and CurFcsCell, so they rely on SwitchWindow having
			// made this program the current one.
			panel.MouseDoubleClick += new MouseEventHandler(this.MainPanel_MouseDoubleClick);
			panel.Paint += new PaintEventHandler(this.PaintPanel_Paint);
			panel.MouseClick += new MouseEventHandler(this.PaintPanel_MouseClick);
			panel.ContextMenuStrip = PanelContextMenuStrip;

			PanelDockContainer pdc = new PanelDockContainer();
			pdc.AutoScroll = true;
			pdc.ColorSchemeStyle = eDotNetBarStyle.Office2003;
			pdc.Controls.Add(panel);
			pdc.Location = new System.Drawing.Point(3, 28);
			pdc.Size = new System.Drawing.Size(652, 429);
			pdc.Style.Alignment = System.Drawing.StringAlignment.Center;
			pdc.Style.BackColor1.Color = System.Drawing.Color.White;
			pdc.Style.BackColor2.Color = System.Drawing.Color.White;
			pdc.Style.Border = eBorderType.SingleLine;
			pdc.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			pdc.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			pdc.Style.GradientAngle = 90;
			pdc.TabIndex = index;
			pdc.MouseWheel += new MouseEventHandler(this.panelDockContainer2_MouseWheel);

			DockContainerItem dci = new DockContainerItem();
			dci.Control = pdc;
			// The path is resolved against the program folder, which a file dialog does not change.
			// The Icon constructor throws if the file is absent.
			String path = this.ExeDefaultDir + @"\source\subprogram.ico" ;
 			Icon ico = new Icon(path);
			dci.Icon = ico;
			dci.Name = pgm.PgmName;
			dci.Text = pgm.PgmName;
			dci.Control = pdc;
			dci.Visible = false;

			// Insert rather than Add allows a program to be placed in the middle. All five lists
			// must take the same index to stay aligned.
			this.NTBList.Insert(index, ntb);
			this.CTBList.Insert(index, ctb);
			this.PanelList.Insert(index, panel);
			this.ContainList.Insert(index, dci);
			this.PDCList.Insert(index, pdc);

			this.TabsContainer.Controls.Add(pdc);
			this.TabsContainer.Items.Add(dci, index);
		}

		/// <summary>
		/// Index 0, the main program, cannot be removed. Any other index is removed from the tab
		/// bar and from all five lists, after which tab 0 is selected and the main program is
		/// loaded.
		/// </summary>
		public void DeleteWindow(int index)
		{
			if( index == 0 ) return;
			this.TabsContainer.Items.RemoveAt(index);
			this.TabsContainer.Controls.Remove((Control)this.PDCList[index]);
			this.NTBList.RemoveAt(index);
			this.CTBList.RemoveAt(index);
			this.PanelList.RemoveAt(index);
			this.ContainList.RemoveAt(index);
			this.PDCList.RemoveAt(index);
			this.TabsContainer.SelectedDockTab = 0;
			// If the main program was already active, SwitchWindow returns at once and the Cur*
			// fields keep their values.
			SwitchWindow(0);
			return;
		}

		/// <summary>
		/// Removes every sub-program tab, from the last index down to 1, so the indices still to be
		/// removed stay valid. The count is read from Project.PLCPgmList, so it must still match
		/// the number of tabs when this runs. Index 0 is only hidden.
		/// </summary>
		public void Clear_Windows()
		{
			for( int i = Project.PLCPgmList.Count - 1; i > 0; i-- )
			{
				this.TabsContainer.Items.RemoveAt(i);
				this.NTBList.RemoveAt(i);
				this.CTBList.RemoveAt(i);
				this.PanelList.RemoveAt(i);
				this.ContainList.RemoveAt(i);
				this.TabsContainer.Controls.Remove((Control)this.PDCList[i]);
				this.PDCList.RemoveAt(i);
			}
			MainProgram.Visible = false;
		}

		/// <summary>
		/// Scrolls the active dock container by the wheel delta, clamped to the scroll range. At
		/// value 100, for example, a delta of 120 gives -20, so the value is set to Minimum
		/// instead.
		/// </summary>
		private void panelDockContainer2_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			PanelDockContainer pdc = (PanelDockContainer)(PDCList[this.CurPgmPos]);
			int oldValue = pdc.VerticalScroll.Value;
			if( oldValue - e.Delta <= pdc.VerticalScroll.Minimum ) pdc.VerticalScroll.Value = pdc.VerticalScroll.Minimum;
			else if( oldValue - e.Delta >= pdc.VerticalScroll.Maximum ) pdc.VerticalScroll.Value = pdc.VerticalScroll.Maximum;
			else pdc.VerticalScroll.Value -= e.Delta;

			// When the value did not move, because the view is already at an end, nothing is
			// repainted and monitoring is not restarted.
			if( pdc.VerticalScroll.Value == oldValue ) return;

			pdc.Refresh();
			pdc.Invalidate();
			pdc.Update();

			// Scrolling changes which cells are visible, so monitoring is rebuilt the same way as
			// in SwitchWindow.
			if( MonitorAll.MonitorState )
			{
				MonitorAll.EndMonitor();
				MonitorAll.FindCells(this);
				if( MonitorAll.ConPDU() < 0 )
				{
					MessageBox.Show("监控失败!");
					return;
				}
				System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
				MonitorAll.BeginMonitor();
			}

			return;
		}

		/// <summary>
		/// Enter commits the text typed in the cell box. Text is split at the first //: with
		/// X0//start, i is 2, the name is X0 and start is stored as the variable comment. The whole
		/// diagram is then repainted so the comment shows. No comment is stored when Check_Name
		/// returns ???. When // is missing or at position 0, the whole text becomes the name.
		/// </summary>
		private void MCTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				Graphics g = CurPanel.CreateGraphics();
				ArrayList oldl = new ArrayList();
				ArrayList newl = new ArrayList();
				CopyClass.CopyNetList(CurNetList, oldl);
				int i = CurCTB.Text.IndexOf("//");
				if( i > 0 )
				{
					string sti = CurCTB.Text.Substring(0, i);
					CurFcsCell.CellName = Project.Check_Name(CurFcsCell, sti);
					if( CurFcsCell.CellName.CompareTo("???") != 0 )
					{
						string stc = CurCTB.Text.Substring(i + 2);
						Project.Set_Variable_Comments(CurFcsCell.CellName, stc);
						PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
					}
				}
				else CurFcsCell.CellName = Project.Check_Name(CurFcsCell, CurCTB.Text);

				// Enter commits the name as one undo step, as a click elsewhere does.
				EditCurPos = ++EditCurPos % 10;
				if( VacateLen < 10 ) VacateLen++;
				RedoLen = 0;
				CopyClass.CopyNetList(CurNetList, newl);
				EditList[EditCurPos].OldNetlist = oldl;
				EditList[EditCurPos].NewNetlist = newl;

				IsEdit = 0;

				PaintPLC.CancelFcs(CurFcsCell, g);
				PaintPLC.PaintFcs(CurFcsCell, g);

				g.Dispose();
				// KeyPreview makes the form receive key events before the focused control.
				this.KeyPreview = true;
				CurCTB.Visible = false;
				SetIconButton();
			}
		}

		/// <summary>
		/// A click first commits any pending in-place edit (IsEdit is 1), then moves the focus to
		/// the cell under the pointer. A focused net takes its comment from the comment box. Any
		/// other focused cell takes its name, and possibly a variable comment, from the cell box,
		/// parsed as in MCTextBox_KeyUp. Either commit is recorded as one undo step.
		/// </summary>
		private void PaintPanel_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{	
			int y = e.Y;
			int x = e.X;

			Graphics g = CurPanel.CreateGraphics();
			ArrayList oldl = new ArrayList();
			ArrayList newl = new ArrayList();

			if( IsEdit == 1 )
			{
				if( CurFcsCell.Type == CellType.COMMENT )
				{
					CopyClass.CopyNetList(CurNetList, oldl);
					int i = CurNetList.IndexOf(CurFcsCell);
					Net network = (Net)CurFcsCell;
					network.Comment = CurNTB.Text;
					CurNTB.Visible = false;

					// The increment happens before the modulo: starting from -1 the first edit
					// lands in slot 0, and after slot 9 the next edit goes back to slot 0.
					EditCurPos = ++EditCurPos % 10;
					if( VacateLen < 10 ) VacateLen++;
					RedoLen = 0;

					CopyClass.CopyNetList(CurNetList, newl);

					EditList[EditCurPos].OldNetlist = oldl;
					EditList[EditCurPos].NewNetlist = newl;
			    }
				else
				{
					CopyClass.CopyNetList(CurNetList, oldl);

					int i = CurCTB.Text.IndexOf("//");
					if( i > 0 )
					{
						string sti = CurCTB.Text.Substring(0, i);
						CurFcsCell.CellName = Project.Check_Name(CurFcsCell, sti);
						if( CurFcsCell.CellName.CompareTo("???") != 0 )
						{
							string stc = CurCTB.Text.Substring(i + 2);
							Project.Set_Variable_Comments(CurFcsCell.CellName, stc);
							PaintPLC.PaintAll(CurNetList, CurPanel.Width, CurPanel.Height, g);
						}
					}
					else CurFcsCell.CellName = Project.Check_Name(CurFcsCell, CurCTB.Text);

					CurCTB.Visible = false;

					EditCurPos = ++EditCurPos % 10;
					if( VacateLen < 10 ) VacateLen++;
					RedoLen = 0;

					CopyClass.CopyNetList(CurNetList, newl);
					EditList[EditCurPos].OldNetlist = oldl;
					EditList[EditCurPos].NewNetlist = newl;
				}
			}

			// The edit flag is cleared even when no edit was pending, so each click ends in-place
			// editing.
			IsEdit = 0;
			
			if( CurFcsCell != null ) PaintPLC.CancelFcs(CurFcsCell, g);
			// XY2RC turns the pixel position into a row and column in place. Any column of 11 or
			// more is then treated as column 12.
			PaintPLC.XY2RC(ref x, ref y);
			if( x >= 11 ) x = 12;
			int index = AOV.GetNet(CurNetList, y, x);
			// A click on a net's own row focuses the net itself, whose comment is edited through
			// the comment box. Other rows look up the cell within that net. When no net is found,
			// the previous focus stays.
			if( index >= 0 )
			{
				Net network = (Net)(CurNetList[index]);
				if (y == network.Row) CurFcsCell = network;
				else AOV.GetCell(network, y, x, ref CurFcsCell);
			}
			PaintPLC.PaintFcs(CurFcsCell, g);
			g.Dispose();
			SetIconButton();
			((PanelDockContainer)this.PDCList[CurPgmPos]).Focus();
			this.KeyPreview = true;
		}

		/// <summary>
		/// A double-click edits only when CurModem is 1; in any other mode it is ignored.
		/// </summary>
		private void MainPanel_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( CurModem == 1 ) PaintPanel_DoubleClick(sender, e);
			return;
		}
		
		/// <summary>
		/// Only function cells react: their settings are edited in FBForm together with the block
		/// found by FunType and Cmd. The net list is copied before the dialog opens, but an undo
		/// step is stored and the focus redrawn only when the dialog returns OK; on cancel the copy
		/// is discarded. The dialog is disposed in either case.
		/// </summary>
		private void PaintPanel_DoubleClick(object sender, System.EventArgs e)
		{
			if( CurFcsCell.Type == CellType.FUNC )
			{
				FunCell fc = (FunCell)CurFcsCell;
				FunBlock pfb = Project.Get_FunBlock(fc.FunType, fc.Cmd);
				ArrayList oldl = new ArrayList();
				ArrayList newl = new ArrayList();

				CopyClass.CopyNetList(CurNetList, oldl);
				FBForm fbform = new FBForm(fc, pfb);
				if( fbform.ShowDialog() == System.Windows.Forms.DialogResult.OK )
				{
					EditCurPos = ++EditCurPos % 10;
					if( VacateLen < 10 ) VacateLen++;
					RedoLen = 0;

					CopyClass.CopyNetList(CurNetList, newl);

					EditList[this.EditCurPos].OldNetlist = oldl;
					EditList[this.EditCurPos].NewNetlist = newl;

					Graphics g = CurPanel.CreateGraphics();
					PaintPLC.CancelFcs(CurFcsCell, g);
					PaintPLC.PaintFcs(CurFcsCell, g);
					g.Dispose();
				}
				fbform.Dispose();
			}
			
			SetIconButton();
			return;
		}

}
}
