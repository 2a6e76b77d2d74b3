/*
 * Builds the main window's project tree, tabbed drawing panel, menus and toolbars, and wires their
 * events to handlers.
 */
#region //命名空间
using System; 
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Threading;
using DevComponents.DotNetBar;
using Microsoft.Win32;
#endregion

namespace TelmeRel
{
	public partial class MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Layout stays suspended until every child is configured and added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("主程序");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("子程序");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("中断程序");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("程序", 1, 1, new System.Windows.Forms.TreeNode[] {
            treeNode20,
            treeNode21,
            treeNode22});
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("毅天PLC程序项目", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode23});
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("毅天PLC指令", 4, 4);
            this.MainDotNetBarManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSite4 = new DevComponents.DotNetBar.DockSite();
            this.dockSite9 = new DevComponents.DotNetBar.DockSite();
            this.TabsContainer = new DevComponents.DotNetBar.Bar();
            this.panelDockContainer2 = new DevComponents.DotNetBar.PanelDockContainer();
            this.MainPanel = new System.Windows.Forms.Panel();
            this.PanelContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CutStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.InsertStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MCTextBox = new System.Windows.Forms.TextBox();
            this.MNTextBox = new System.Windows.Forms.TextBox();
            this.MainProgram = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSite1 = new DevComponents.DotNetBar.DockSite();
            this.ProjectManager = new DevComponents.DotNetBar.Bar();
            this.panelDockContainer1 = new DevComponents.DotNetBar.PanelDockContainer();
            this.ManagerTreeView = new System.Windows.Forms.TreeView();
            this.ManagerImageList = new System.Windows.Forms.ImageList(this.components);
            this.dockContainerItem1 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem8 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem9 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem12 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem13 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem14 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem21 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem22 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem23 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem24 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem25 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem26 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem16 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem73 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem74 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem30 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem75 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem76 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem60 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem61 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem62 = new DevComponents.DotNetBar.ButtonItem();
            this.软元件测试 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem17 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem72 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem56 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem18 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem32 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem34 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem20 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem36 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem35 = new DevComponents.DotNetBar.ButtonItem();
            this.bar3 = new DevComponents.DotNetBar.Bar();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem37 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem38 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem39 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem40 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem45 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem46 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem48 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem49 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem50 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem51 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem52 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem53 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem10 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem11 = new DevComponents.DotNetBar.ButtonItem();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.buttonItem70 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem55 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem15 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem27 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem28 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem29 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem31 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem59 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem64 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem71 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem65 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem66 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem67 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem57 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem69 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem58 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem68 = new DevComponents.DotNetBar.ButtonItem();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.buttonItem33 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem41 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem42 = new DevComponents.DotNetBar.ButtonItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.dockSite9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabsContainer)).BeginInit();
            this.TabsContainer.SuspendLayout();
            this.panelDockContainer2.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.PanelContextMenuStrip.SuspendLayout();
            this.dockSite1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectManager)).BeginInit();
            this.ProjectManager.SuspendLayout();
            this.panelDockContainer1.SuspendLayout();
            this.dockSite7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.SuspendLayout();
            // 
            // MainDotNetBarManager
            // 
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.MainDotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.MainDotNetBarManager.BottomDockSite = this.dockSite4;
            this.MainDotNetBarManager.DefinitionName = "";
            this.MainDotNetBarManager.EnableFullSizeDock = false;
            this.MainDotNetBarManager.FillDockSite = this.dockSite9;
            this.MainDotNetBarManager.LeftDockSite = this.dockSite1;
            this.MainDotNetBarManager.ParentForm = this;
            this.MainDotNetBarManager.RightDockSite = this.dockSite2;
            this.MainDotNetBarManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.MainDotNetBarManager.ToolbarBottomDockSite = this.dockSite8;
            this.MainDotNetBarManager.ToolbarLeftDockSite = this.dockSite5;
            this.MainDotNetBarManager.ToolbarRightDockSite = this.dockSite6;
            this.MainDotNetBarManager.ToolbarTopDockSite = this.dockSite7;
            this.MainDotNetBarManager.TopDockSite = this.dockSite3;
            // 
            // dockSite4
            // 
            this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite4.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite4.Location = new System.Drawing.Point(0, 512);
            this.dockSite4.Name = "dockSite4";
            this.dockSite4.Size = new System.Drawing.Size(846, 0);
            this.dockSite4.TabIndex = 4;
            this.dockSite4.TabStop = false;
            // 
            // dockSite9
            // 
            this.dockSite9.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite9.Controls.Add(this.TabsContainer);
            this.dockSite9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockSite9.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.TabsContainer, 658, 460)}, DevComponents.DotNetBar.eOrientation.Horizontal);
            this.dockSite9.Location = new System.Drawing.Point(188, 52);
            this.dockSite9.Name = "dockSite9";
            this.dockSite9.Size = new System.Drawing.Size(658, 460);
            this.dockSite9.TabIndex = 9;
            this.dockSite9.TabStop = false;
            // 
            // TabsContainer
            // 
            this.TabsContainer.AccessibleDescription = "DotNetBar Bar (TabsContainer)";
            this.TabsContainer.AccessibleName = "DotNetBar Bar";
            this.TabsContainer.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.TabsContainer.AlwaysDisplayDockTab = true;
            this.TabsContainer.BackColor = System.Drawing.Color.White;
            this.TabsContainer.CanCustomize = false;
            this.TabsContainer.CanDockBottom = false;
            this.TabsContainer.CanDockDocument = true;
            this.TabsContainer.CanDockLeft = false;
            this.TabsContainer.CanDockRight = false;
            this.TabsContainer.CanDockTop = false;
            this.TabsContainer.CanHide = true;
            this.TabsContainer.CanUndock = false;
            // 
            // 
            // 
            this.TabsContainer.ColorScheme.PredefinedColorScheme = DevComponents.DotNetBar.ePredefinedColorScheme.VS2008LunaBlue;
            this.TabsContainer.Controls.Add(this.panelDockContainer2);
            this.TabsContainer.DockTabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Left;
            this.TabsContainer.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.MainProgram});
            this.TabsContainer.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.TabsContainer.Location = new System.Drawing.Point(0, 0);
            this.TabsContainer.Name = "TabsContainer";
            this.TabsContainer.SelectedDockTab = 0;
            this.TabsContainer.SingleLineColor = System.Drawing.Color.White;
            this.TabsContainer.Size = new System.Drawing.Size(658, 460);
            this.TabsContainer.Stretch = true;
            this.TabsContainer.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.TabsContainer.TabIndex = 0;
            this.TabsContainer.TabNavigation = true;
            this.TabsContainer.TabStop = false;
            this.TabsContainer.Visible = false;
            this.TabsContainer.DockTabChange += new DevComponents.DotNetBar.DotNetBarManager.DockTabChangeEventHandler(this.TabsContainer_DockTabChange);
            this.TabsContainer.DockTabClosing += new DevComponents.DotNetBar.DockTabClosingEventHandler(this.TabsContainer_DockTabClosing);
            // 
            // panelDockContainer2
            // 
            this.panelDockContainer2.AutoScroll = true;
            this.panelDockContainer2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.panelDockContainer2.Controls.Add(this.MainPanel);
            this.panelDockContainer2.Location = new System.Drawing.Point(3, 28);
            this.panelDockContainer2.Name = "panelDockContainer2";
            this.panelDockContainer2.Size = new System.Drawing.Size(652, 429);
            // 
            // 
            // 
            this.panelDockContainer2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockContainer2.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelDockContainer2.Style.BackColor2.Color = System.Drawing.Color.White;
            this.panelDockContainer2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelDockContainer2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockContainer2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelDockContainer2.Style.GradientAngle = 90;
            this.panelDockContainer2.TabIndex = 0;
            this.panelDockContainer2.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panelDockContainer2_MouseWheel);
            // 
            // MainPanel
            // 
            this.MainPanel.BackColor = System.Drawing.Color.White;
            this.MainPanel.ContextMenuStrip = this.PanelContextMenuStrip;
            this.MainPanel.Controls.Add(this.MCTextBox);
            this.MainPanel.Controls.Add(this.MNTextBox);
            this.MainPanel.Location = new System.Drawing.Point(1, 1);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(646, 423);
            this.MainPanel.TabIndex = 0;
            this.MainPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintPanel_Paint);
            this.MainPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PaintPanel_MouseClick);
            this.MainPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MainPanel_MouseDoubleClick);
            // 
            // PanelContextMenuStrip
            // 
            this.PanelContextMenuStrip.BackColor = System.Drawing.Color.White;
            this.PanelContextMenuStrip.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PanelContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteMenuItem,
            this.CutStripMenuItem,
            this.CopyStripMenuItem,
            this.PasteStripMenuItem,
            this.toolStripSeparator1,
            this.InsertStripMenuItem});
            this.PanelContextMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.PanelContextMenuStrip.Name = "PanelContextMenuStrip";
            this.PanelContextMenuStrip.ShowImageMargin = false;
            this.PanelContextMenuStrip.Size = new System.Drawing.Size(102, 120);
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.BackColor = System.Drawing.Color.White;
            this.DeleteMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Size = new System.Drawing.Size(101, 22);
            this.DeleteMenuItem.Text = "删除";
            this.DeleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            // 
            // CutStripMenuItem
            // 
            this.CutStripMenuItem.BackColor = System.Drawing.Color.White;
            this.CutStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CutStripMenuItem.Name = "CutStripMenuItem";
            this.CutStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.CutStripMenuItem.Text = "剪切";
            this.CutStripMenuItem.Click += new System.EventHandler(this.CutStripMenuItem_Click);
            // 
            // CopyStripMenuItem
            // 
            this.CopyStripMenuItem.BackColor = System.Drawing.Color.White;
            this.CopyStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CopyStripMenuItem.Name = "CopyStripMenuItem";
            this.CopyStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.CopyStripMenuItem.Text = "复制";
            this.CopyStripMenuItem.Click += new System.EventHandler(this.CopyStripMenuItem_Click);
            // 
            // PasteStripMenuItem
            // 
            this.PasteStripMenuItem.BackColor = System.Drawing.Color.White;
            this.PasteStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.PasteStripMenuItem.Name = "PasteStripMenuItem";
            this.PasteStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.PasteStripMenuItem.Text = "粘贴";
            this.PasteStripMenuItem.Click += new System.EventHandler(this.PasteStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.BackColor = System.Drawing.Color.White;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(98, 6);
            // 
            // InsertStripMenuItem
            // 
            this.InsertStripMenuItem.BackColor = System.Drawing.Color.White;
            this.InsertStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.InsertStripMenuItem.Name = "InsertStripMenuItem";
            this.InsertStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.InsertStripMenuItem.Text = "插入网络";
            this.InsertStripMenuItem.Click += new System.EventHandler(this.InsertStripMenuItem_Click);
            // 
            // MCTextBox
            // 
            this.MCTextBox.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MCTextBox.ForeColor = System.Drawing.Color.Black;
            this.MCTextBox.Location = new System.Drawing.Point(3, 91);
            this.MCTextBox.Name = "MCTextBox";
            this.MCTextBox.Size = new System.Drawing.Size(90, 26);
            this.MCTextBox.TabIndex = 1;
            this.MCTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.MCTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MCTextBox_KeyUp);
            // 
            // MNTextBox
            // 
            this.MNTextBox.Font = new System.Drawing.Font("幼圆", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MNTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.MNTextBox.Location = new System.Drawing.Point(3, 3);
            this.MNTextBox.Multiline = true;
            this.MNTextBox.Name = "MNTextBox";
            this.MNTextBox.Size = new System.Drawing.Size(780, 60);
            this.MNTextBox.TabIndex = 0;
            // 
            // MainProgram
            // 
            this.MainProgram.Control = this.panelDockContainer2;
            this.MainProgram.Icon = ((System.Drawing.Icon)(resources.GetObject("MainProgram.Icon")));
            this.MainProgram.Name = "MainProgram";
            this.MainProgram.Text = "梯形图程序";
            // 
            // dockSite1
            // 
            this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite1.Controls.Add(this.ProjectManager);
            this.dockSite1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite1.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.ProjectManager, 185, 460)}, DevComponents.DotNetBar.eOrientation.Horizontal);
            this.dockSite1.Location = new System.Drawing.Point(0, 52);
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.Size = new System.Drawing.Size(188, 460);
            this.dockSite1.TabIndex = 1;
            this.dockSite1.TabStop = false;
            // 
            // ProjectManager
            // 
            this.ProjectManager.AccessibleDescription = "DotNetBar Bar (ProjectManager)";
            this.ProjectManager.AccessibleName = "DotNetBar Bar";
            this.ProjectManager.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ProjectManager.BackColor = System.Drawing.Color.White;
            this.ProjectManager.CanAutoHide = false;
            this.ProjectManager.CanHide = true;
            this.ProjectManager.CloseSingleTab = true;
            // 
            // 
            // 
            this.ProjectManager.ColorScheme.BarBackground = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.ProjectManager.ColorScheme.BarBackground2 = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.ProjectManager.ColorScheme.BarCaptionBackground = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ProjectManager.ColorScheme.BarCaptionInactiveBackground = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ProjectManager.Controls.Add(this.panelDockContainer1);
            this.ProjectManager.DockOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ProjectManager.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
            this.ProjectManager.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockContainerItem1});
            this.ProjectManager.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.ProjectManager.Location = new System.Drawing.Point(0, 0);
            this.ProjectManager.Name = "ProjectManager";
            this.ProjectManager.Size = new System.Drawing.Size(185, 460);
            this.ProjectManager.Stretch = true;
            this.ProjectManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.ProjectManager.TabIndex = 0;
            this.ProjectManager.TabStop = false;
            this.ProjectManager.Text = "工程管理器";
            this.ProjectManager.Visible = false;
            // 
            // panelDockContainer1
            // 
            this.panelDockContainer1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.panelDockContainer1.Controls.Add(this.ManagerTreeView);
            this.panelDockContainer1.Location = new System.Drawing.Point(3, 23);
            this.panelDockContainer1.Name = "panelDockContainer1";
            this.panelDockContainer1.Size = new System.Drawing.Size(179, 434);
            // 
            // 
            // 
            this.panelDockContainer1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockContainer1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelDockContainer1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelDockContainer1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelDockContainer1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelDockContainer1.Style.GradientAngle = 90;
            this.panelDockContainer1.TabIndex = 0;
            // 
            // ManagerTreeView
            // 
            this.ManagerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManagerTreeView.ImageIndex = 0;
            this.ManagerTreeView.ImageList = this.ManagerImageList;
            this.ManagerTreeView.Location = new System.Drawing.Point(0, 0);
            this.ManagerTreeView.Name = "ManagerTreeView";
            treeNode20.Name = "主程序";
            treeNode20.Text = "主程序";
            treeNode21.Name = "子程序";
            treeNode21.Text = "子程序";
            treeNode22.Name = "中断程序";
            treeNode22.Text = "中断程序";
            treeNode23.ImageIndex = 1;
            treeNode23.Name = "程序";
            treeNode23.SelectedImageIndex = 1;
            treeNode23.Text = "程序";
            treeNode24.ImageIndex = 0;
            treeNode24.Name = "节点0";
            treeNode24.SelectedImageIndex = 0;
            treeNode24.Text = "毅天PLC程序项目";
            treeNode25.ImageIndex = 4;
            treeNode25.Name = "毅天PLC指令";
            treeNode25.SelectedImageIndex = 4;
            treeNode25.Text = "毅天PLC指令";
            this.ManagerTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode24,
            treeNode25});
            this.ManagerTreeView.SelectedImageIndex = 0;
            this.ManagerTreeView.Size = new System.Drawing.Size(179, 434);
            this.ManagerTreeView.TabIndex = 0;
            this.ManagerTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.ManagerTreeView_AfterLabelEdit);
            this.ManagerTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ManagerTreeView_AfterSelect);
            this.ManagerTreeView.DoubleClick += new System.EventHandler(this.ManagerTreeView_DoubleClick);
            this.ManagerTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ManagerTreeView_MouseUp);
            // 
            // ManagerImageList
            // 
            this.ManagerImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ManagerImageList.ImageStream")));
            this.ManagerImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ManagerImageList.Images.SetKeyName(0, "project .ico");
            this.ManagerImageList.Images.SetKeyName(1, "program.ico");
            this.ManagerImageList.Images.SetKeyName(2, "instructtable.ico");
            this.ManagerImageList.Images.SetKeyName(3, "hardware.ico");
            this.ManagerImageList.Images.SetKeyName(4, "instruct.ico");
            // 
            // dockContainerItem1
            // 
            this.dockContainerItem1.Control = this.panelDockContainer1;
            this.dockContainerItem1.Name = "dockContainerItem1";
            this.dockContainerItem1.Text = "dockContainerItem1";
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite2.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite2.Location = new System.Drawing.Point(846, 52);
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.Size = new System.Drawing.Size(0, 460);
            this.dockSite2.TabIndex = 2;
            this.dockSite2.TabStop = false;
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite8.Location = new System.Drawing.Point(0, 512);
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.Size = new System.Drawing.Size(846, 0);
            this.dockSite8.TabIndex = 8;
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite5.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite5.Location = new System.Drawing.Point(0, 52);
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.Size = new System.Drawing.Size(0, 460);
            this.dockSite5.TabIndex = 5;
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite6.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite6.Location = new System.Drawing.Point(846, 52);
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.Size = new System.Drawing.Size(0, 460);
            this.dockSite6.TabIndex = 6;
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite7.Controls.Add(this.bar1);
            this.dockSite7.Controls.Add(this.bar3);
            this.dockSite7.Controls.Add(this.bar2);
            this.dockSite7.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite7.Location = new System.Drawing.Point(0, 0);
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.Size = new System.Drawing.Size(846, 52);
            this.dockSite7.TabIndex = 7;
            this.dockSite7.TabStop = false;
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "DotNetBar Bar (bar1)";
            this.bar1.AccessibleName = "DotNetBar Bar";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.bar1.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.bar1.ColorScheme.PredefinedColorScheme = DevComponents.DotNetBar.ePredefinedColorScheme.VS2008LunaBlue;
            this.bar1.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem1,
            this.buttonItem14,
            this.buttonItem16,
            this.buttonItem17,
            this.buttonItem18,
            this.buttonItem20});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.MenuBar = true;
            this.bar1.Name = "bar1";
            this.bar1.SingleLineColor = System.Drawing.Color.White;
            this.bar1.Size = new System.Drawing.Size(846, 26);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.bar1.TabIndex = 0;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // buttonItem1
            // 
            this.buttonItem1.ImagePaddingHorizontal = 8;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem4,
            this.buttonItem6,
            this.buttonItem7,
            this.buttonItem8,
            this.buttonItem9,
            this.buttonItem12,
            this.buttonItem13});
            this.buttonItem1.Text = "文件(&F)";
            // 
            // buttonItem4
            // 
            this.buttonItem4.Image = global::TelmeRel.Properties.Resources.newproject;
            this.buttonItem4.ImagePaddingHorizontal = 8;
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlN);
            this.buttonItem4.Text = "新建程序项目";
            this.buttonItem4.Click += new System.EventHandler(this.buttonItem4_Click);
            // 
            // buttonItem6
            // 
            this.buttonItem6.Image = global::TelmeRel.Properties.Resources.open;
            this.buttonItem6.ImagePaddingHorizontal = 8;
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlO);
            this.buttonItem6.Text = "打开程序项目";
            this.buttonItem6.Click += new System.EventHandler(this.buttonItem6_Click);
            // 
            // buttonItem7
            // 
            this.buttonItem7.Enabled = false;
            this.buttonItem7.Image = global::TelmeRel.Properties.Resources.close;
            this.buttonItem7.ImagePaddingHorizontal = 8;
            this.buttonItem7.Name = "buttonItem7";
            this.buttonItem7.Text = "关闭程序项目";
            this.buttonItem7.Click += new System.EventHandler(this.buttonItem7_Click);
            // 
            // buttonItem8
            // 
            this.buttonItem8.BeginGroup = true;
            this.buttonItem8.Enabled = false;
            this.buttonItem8.Image = global::TelmeRel.Properties.Resources.save;
            this.buttonItem8.ImagePaddingHorizontal = 8;
            this.buttonItem8.Name = "buttonItem8";
            this.buttonItem8.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlS);
            this.buttonItem8.Text = "存储程序项目";
            this.buttonItem8.Click += new System.EventHandler(this.buttonItem8_Click);
            // 
            // buttonItem9
            // 
            this.buttonItem9.Enabled = false;
            this.buttonItem9.Image = global::TelmeRel.Properties.Resources.saveas;
            this.buttonItem9.ImagePaddingHorizontal = 8;
            this.buttonItem9.Name = "buttonItem9";
            this.buttonItem9.Text = "程序项目另存为...";
            this.buttonItem9.Click += new System.EventHandler(this.buttonItem9_Click);
            // 
            // buttonItem12
            // 
            this.buttonItem12.BeginGroup = true;
            this.buttonItem12.Enabled = false;
            this.buttonItem12.Image = global::TelmeRel.Properties.Resources.attribute;
            this.buttonItem12.ImagePaddingHorizontal = 8;
            this.buttonItem12.Name = "buttonItem12";
            this.buttonItem12.Text = "程序项目属性";
            this.buttonItem12.Click += new System.EventHandler(this.buttonItem12_Click);
            // 
            // buttonItem13
            // 
            this.buttonItem13.BeginGroup = true;
            this.buttonItem13.Image = global::TelmeRel.Properties.Resources.exit;
            this.buttonItem13.ImagePaddingHorizontal = 8;
            this.buttonItem13.Name = "buttonItem13";
            this.buttonItem13.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.AltF4);
            this.buttonItem13.Text = "退出";
            this.buttonItem13.Click += new System.EventHandler(this.buttonItem13_Click);
            // 
            // buttonItem14
            // 
            this.buttonItem14.ImagePaddingHorizontal = 8;
            this.buttonItem14.Name = "buttonItem14";
            this.buttonItem14.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem21,
            this.buttonItem22,
            this.buttonItem23,
            this.buttonItem24,
            this.buttonItem25,
            this.buttonItem26});
            this.buttonItem14.Text = "编辑(&E)";
            // 
            // buttonItem21
            // 
            this.buttonItem21.Enabled = false;
            this.buttonItem21.Image = global::TelmeRel.Properties.Resources.undo;
            this.buttonItem21.ImagePaddingHorizontal = 8;
            this.buttonItem21.Name = "buttonItem21";
            this.buttonItem21.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.buttonItem21.Text = "撤销";
            this.buttonItem21.Click += new System.EventHandler(this.buttonItem21_Click);
            // 
            // buttonItem22
            // 
            this.buttonItem22.Enabled = false;
            this.buttonItem22.Image = global::TelmeRel.Properties.Resources.redo;
            this.buttonItem22.ImagePaddingHorizontal = 8;
            this.buttonItem22.Name = "buttonItem22";
            this.buttonItem22.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.buttonItem22.Text = "重做";
            this.buttonItem22.Click += new System.EventHandler(this.buttonItem22_Click);
            // 
            // buttonItem23
            // 
            this.buttonItem23.BeginGroup = true;
            this.buttonItem23.Enabled = false;
            this.buttonItem23.Image = global::TelmeRel.Properties.Resources.copy;
            this.buttonItem23.ImagePaddingHorizontal = 8;
            this.buttonItem23.Name = "buttonItem23";
            this.buttonItem23.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.buttonItem23.Text = "复制";
            this.buttonItem23.Click += new System.EventHandler(this.buttonItem23_Click);
            // 
            // buttonItem24
            // 
            this.buttonItem24.Enabled = false;
            this.buttonItem24.Image = global::TelmeRel.Properties.Resources.paste;
            this.buttonItem24.ImagePaddingHorizontal = 8;
            this.buttonItem24.Name = "buttonItem24";
            this.buttonItem24.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.buttonItem24.Text = "粘帖";
            this.buttonItem24.Click += new System.EventHandler(this.buttonItem24_Click);
            // 
            // buttonItem25
            // 
            this.buttonItem25.Enabled = false;
            this.buttonItem25.Image = global::TelmeRel.Properties.Resources.cut;
            this.buttonItem25.ImagePaddingHorizontal = 8;
            this.buttonItem25.Name = "buttonItem25";
            this.buttonItem25.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.buttonItem25.Text = "剪切";
            this.buttonItem25.Click += new System.EventHandler(this.buttonItem25_Click);
            // 
            // buttonItem26
            // 
            this.buttonItem26.Enabled = false;
            this.buttonItem26.Image = global::TelmeRel.Properties.Resources.delete;
            this.buttonItem26.ImagePaddingHorizontal = 8;
            this.buttonItem26.Name = "buttonItem26";
            this.buttonItem26.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.buttonItem26.Text = "删除";
            this.buttonItem26.Click += new System.EventHandler(this.buttonItem26_Click);
            // 
            // buttonItem16
            // 
            this.buttonItem16.ImagePaddingHorizontal = 8;
            this.buttonItem16.Name = "buttonItem16";
            this.buttonItem16.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem73,
            this.buttonItem74,
            this.buttonItem30,
            this.buttonItem75,
            this.buttonItem76,
            this.buttonItem60});
            this.buttonItem16.Text = "PLC(&P)";
            // 
            // buttonItem73
            // 
            this.buttonItem73.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem73.Image")));
            this.buttonItem73.ImagePaddingHorizontal = 8;
            this.buttonItem73.Name = "buttonItem73";
            this.buttonItem73.Text = "PLC联机";
            this.buttonItem73.Click += new System.EventHandler(this.buttonItem73_Click);
            // 
            // buttonItem74
            // 
            this.buttonItem74.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem74.Image")));
            this.buttonItem74.ImagePaddingHorizontal = 8;
            this.buttonItem74.Name = "buttonItem74";
            this.buttonItem74.Text = "PLC写入";
            this.buttonItem74.Click += new System.EventHandler(this.buttonItem74_Click);
            // 
            // buttonItem30
            // 
            this.buttonItem30.Image = global::TelmeRel.Properties.Resources.PLCState;
            this.buttonItem30.ImagePaddingHorizontal = 8;
            this.buttonItem30.Name = "buttonItem30";
            this.buttonItem30.Text = "远程操作";
            this.buttonItem30.Click += new System.EventHandler(this.buttonItem30_Click);
            // 
            // buttonItem75
            // 
            this.buttonItem75.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem75.Icon")));
            this.buttonItem75.ImagePaddingHorizontal = 8;
            this.buttonItem75.Name = "buttonItem75";
            this.buttonItem75.Text = "程序读取";
            this.buttonItem75.Click += new System.EventHandler(this.buttonItem75_Click);
            // 
            // buttonItem76
            // 
            this.buttonItem76.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem76.Icon")));
            this.buttonItem76.ImagePaddingHorizontal = 8;
            this.buttonItem76.Name = "buttonItem76";
            this.buttonItem76.Text = "元件监视";
            this.buttonItem76.Click += new System.EventHandler(this.buttonItem76_Click);
            // 
            // buttonItem60
            // 
            this.buttonItem60.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem60.Icon")));
            this.buttonItem60.ImagePaddingHorizontal = 8;
            this.buttonItem60.Name = "buttonItem60";
            this.buttonItem60.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem61,
            this.buttonItem62,
            this.软元件测试});
            this.buttonItem60.Text = "全画面监控";
            // 
            // buttonItem61
            // 
            this.buttonItem61.Enabled = false;
            this.buttonItem61.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem61.Icon")));
            this.buttonItem61.ImagePaddingHorizontal = 8;
            this.buttonItem61.Name = "buttonItem61";
            this.buttonItem61.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.ShiftF2);
            this.buttonItem61.Text = "监控开始";
            this.buttonItem61.Click += new System.EventHandler(this.buttonItem61_Click);
            // 
            // buttonItem62
            // 
            this.buttonItem62.Enabled = false;
            this.buttonItem62.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem62.Icon")));
            this.buttonItem62.ImagePaddingHorizontal = 8;
            this.buttonItem62.Name = "buttonItem62";
            this.buttonItem62.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlShiftF2);
            this.buttonItem62.Text = "监控结束";
            this.buttonItem62.Click += new System.EventHandler(this.buttonItem62_Click);
            // 
            // 软元件测试
            // 
            this.软元件测试.Icon = ((System.Drawing.Icon)(resources.GetObject("软元件测试.Icon")));
            this.软元件测试.ImagePaddingHorizontal = 8;
            this.软元件测试.Name = "软元件测试";
            this.软元件测试.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.Ctrl2);
            this.软元件测试.Text = "软元件测试";
            this.软元件测试.Click += new System.EventHandler(this.软元件测试_Click);
            // 
            // buttonItem17
            // 
            this.buttonItem17.ImagePaddingHorizontal = 8;
            this.buttonItem17.Name = "buttonItem17";
            this.buttonItem17.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem72,
            this.buttonItem56});
            this.buttonItem17.Text = "调试(&D)";
            // 
            // buttonItem72
            // 
            this.buttonItem72.Image = global::TelmeRel.Properties.Resources.compile;
            this.buttonItem72.ImagePaddingHorizontal = 8;
            this.buttonItem72.Name = "buttonItem72";
            this.buttonItem72.Text = "编译程序";
            this.buttonItem72.Click += new System.EventHandler(this.buttonItem72_Click);
            // 
            // buttonItem56
            // 
            this.buttonItem56.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem56.Icon")));
            this.buttonItem56.ImagePaddingHorizontal = 8;
            this.buttonItem56.Name = "buttonItem56";
            this.buttonItem56.Text = "代码生成";
            this.buttonItem56.Click += new System.EventHandler(this.buttonItem56_Click);
            // 
            // buttonItem18
            // 
            this.buttonItem18.ImagePaddingHorizontal = 8;
            this.buttonItem18.Name = "buttonItem18";
            this.buttonItem18.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem32,
            this.buttonItem34});
            this.buttonItem18.Text = "工具(&T)";
            // 
            // buttonItem32
            // 
            this.buttonItem32.Enabled = false;
            this.buttonItem32.Image = global::TelmeRel.Properties.Resources.note;
            this.buttonItem32.ImagePaddingHorizontal = 8;
            this.buttonItem32.Name = "buttonItem32";
            this.buttonItem32.Text = "批量注释";
            this.buttonItem32.Click += new System.EventHandler(this.buttonItem32_Click);
            // 
            // buttonItem34
            // 
            this.buttonItem34.BeginGroup = true;
            this.buttonItem34.Image = global::TelmeRel.Properties.Resources.calculator;
            this.buttonItem34.ImagePaddingHorizontal = 8;
            this.buttonItem34.Name = "buttonItem34";
            this.buttonItem34.Text = "科学计算器";
            this.buttonItem34.Click += new System.EventHandler(this.buttonItem34_Click);
            // 
            // buttonItem20
            // 
            this.buttonItem20.ImagePaddingHorizontal = 8;
            this.buttonItem20.Name = "buttonItem20";
            this.buttonItem20.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem36,
            this.buttonItem35});
            this.buttonItem20.Text = "帮助(&H)";
            // 
            // buttonItem36
            // 
            this.buttonItem36.ImagePaddingHorizontal = 8;
            this.buttonItem36.Name = "buttonItem36";
            this.buttonItem36.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.buttonItem36.Text = "帮助";
            // 
            // buttonItem35
            // 
            this.buttonItem35.ImagePaddingHorizontal = 8;
            this.buttonItem35.Name = "buttonItem35";
            this.buttonItem35.Text = "关于";
            this.buttonItem35.Click += new System.EventHandler(this.buttonItem35_Click);
            // 
            // bar3
            // 
            this.bar3.AccessibleDescription = "DotNetBar Bar (bar3)";
            this.bar3.AccessibleName = "DotNetBar Bar";
            this.bar3.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar3.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.bar3.ColorScheme.PredefinedColorScheme = DevComponents.DotNetBar.ePredefinedColorScheme.VS2008LunaBlue;
            this.bar3.DockLine = 1;
            this.bar3.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.bar3.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem3,
            this.buttonItem37,
            this.buttonItem38,
            this.buttonItem39,
            this.buttonItem40,
            this.buttonItem45,
            this.buttonItem46,
            this.buttonItem48,
            this.buttonItem49,
            this.buttonItem50,
            this.buttonItem51,
            this.buttonItem52,
            this.buttonItem53,
            this.buttonItem5,
            this.buttonItem10,
            this.buttonItem11});
            this.bar3.Location = new System.Drawing.Point(0, 27);
            this.bar3.Name = "bar3";
            this.bar3.SingleLineColor = System.Drawing.SystemColors.Control;
            this.bar3.Size = new System.Drawing.Size(408, 25);
            this.bar3.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.bar3.TabIndex = 2;
            this.bar3.TabStop = false;
            this.bar3.Text = "标准工具栏";
            // 
            // buttonItem3
            // 
            this.buttonItem3.Image = global::TelmeRel.Properties.Resources.newproject;
            this.buttonItem3.ImagePaddingHorizontal = 8;
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.Text = "buttonItem3";
            this.buttonItem3.Tooltip = "新建程序项目   Ctrl+N";
            this.buttonItem3.Click += new System.EventHandler(this.buttonItem3_Click);
            // 
            // buttonItem37
            // 
            this.buttonItem37.Image = global::TelmeRel.Properties.Resources.open;
            this.buttonItem37.ImagePaddingHorizontal = 8;
            this.buttonItem37.Name = "buttonItem37";
            this.buttonItem37.Text = "buttonItem37";
            this.buttonItem37.Tooltip = "打开   Ctrl+O";
            this.buttonItem37.Click += new System.EventHandler(this.buttonItem37_Click);
            // 
            // buttonItem38
            // 
            this.buttonItem38.BeginGroup = true;
            this.buttonItem38.Enabled = false;
            this.buttonItem38.Image = global::TelmeRel.Properties.Resources.save;
            this.buttonItem38.ImagePaddingHorizontal = 8;
            this.buttonItem38.Name = "buttonItem38";
            this.buttonItem38.Text = "buttonItem38";
            this.buttonItem38.Tooltip = "保存   Ctrl+S";
            this.buttonItem38.Click += new System.EventHandler(this.buttonItem38_Click);
            // 
            // buttonItem39
            // 
            this.buttonItem39.Enabled = false;
            this.buttonItem39.Image = global::TelmeRel.Properties.Resources.saveas;
            this.buttonItem39.ImagePaddingHorizontal = 8;
            this.buttonItem39.Name = "buttonItem39";
            this.buttonItem39.Text = "buttonItem39";
            this.buttonItem39.Tooltip = "另存为..   Alt+S";
            this.buttonItem39.Click += new System.EventHandler(this.buttonItem39_Click);
            // 
            // buttonItem40
            // 
            this.buttonItem40.Enabled = false;
            this.buttonItem40.Image = global::TelmeRel.Properties.Resources.close;
            this.buttonItem40.ImagePaddingHorizontal = 8;
            this.buttonItem40.Name = "buttonItem40";
            this.buttonItem40.Text = "buttonItem39";
            this.buttonItem40.Tooltip = "关闭程序项目";
            this.buttonItem40.Click += new System.EventHandler(this.buttonItem40_Click);
            // 
            // buttonItem45
            // 
            this.buttonItem45.Enabled = false;
            this.buttonItem45.Image = global::TelmeRel.Properties.Resources.attribute;
            this.buttonItem45.ImagePaddingHorizontal = 8;
            this.buttonItem45.Name = "buttonItem45";
            this.buttonItem45.Text = "buttonItem45";
            this.buttonItem45.Tooltip = "程序项目属性";
            this.buttonItem45.Click += new System.EventHandler(this.buttonItem45_Click);
            // 
            // buttonItem46
            // 
            this.buttonItem46.BeginGroup = true;
            this.buttonItem46.Enabled = false;
            this.buttonItem46.Image = global::TelmeRel.Properties.Resources.compile;
            this.buttonItem46.ImagePaddingHorizontal = 8;
            this.buttonItem46.Name = "buttonItem46";
            this.buttonItem46.Tooltip = "编译程序";
            this.buttonItem46.Click += new System.EventHandler(this.buttonItem46_Click);
            // 
            // buttonItem48
            // 
            this.buttonItem48.BeginGroup = true;
            this.buttonItem48.Enabled = false;
            this.buttonItem48.Image = global::TelmeRel.Properties.Resources.undo;
            this.buttonItem48.ImagePaddingHorizontal = 8;
            this.buttonItem48.Name = "buttonItem48";
            this.buttonItem48.Text = "buttonItem48";
            this.buttonItem48.Tooltip = "撤销   Ctrl+Z";
            this.buttonItem48.Click += new System.EventHandler(this.buttonItem48_Click);
            // 
            // buttonItem49
            // 
            this.buttonItem49.Enabled = false;
            this.buttonItem49.Image = global::TelmeRel.Properties.Resources.redo;
            this.buttonItem49.ImagePaddingHorizontal = 8;
            this.buttonItem49.Name = "buttonItem49";
            this.buttonItem49.Text = "buttonItem49";
            this.buttonItem49.Tooltip = "重做   Ctrl+Y";
            this.buttonItem49.Click += new System.EventHandler(this.buttonItem49_Click);
            // 
            // buttonItem50
            // 
            this.buttonItem50.BeginGroup = true;
            this.buttonItem50.Enabled = false;
            this.buttonItem50.Image = global::TelmeRel.Properties.Resources.delete;
            this.buttonItem50.ImagePaddingHorizontal = 8;
            this.buttonItem50.Name = "buttonItem50";
            this.buttonItem50.Text = "buttonItem50";
            this.buttonItem50.Tooltip = "删除   Del";
            this.buttonItem50.Click += new System.EventHandler(this.buttonItem50_Click);
            // 
            // buttonItem51
            // 
            this.buttonItem51.Enabled = false;
            this.buttonItem51.Image = global::TelmeRel.Properties.Resources.cut;
            this.buttonItem51.ImagePaddingHorizontal = 8;
            this.buttonItem51.Name = "buttonItem51";
            this.buttonItem51.Text = "buttonItem51";
            this.buttonItem51.Tooltip = "剪切   Ctrl+X";
            this.buttonItem51.Click += new System.EventHandler(this.buttonItem51_Click);
            // 
            // buttonItem52
            // 
            this.buttonItem52.Enabled = false;
            this.buttonItem52.Image = global::TelmeRel.Properties.Resources.copy;
            this.buttonItem52.ImagePaddingHorizontal = 8;
            this.buttonItem52.Name = "buttonItem52";
            this.buttonItem52.Text = "buttonItem52";
            this.buttonItem52.Tooltip = "复制   Ctrl+C";
            this.buttonItem52.Click += new System.EventHandler(this.buttonItem52_Click);
            // 
            // buttonItem53
            // 
            this.buttonItem53.Enabled = false;
            this.buttonItem53.Image = global::TelmeRel.Properties.Resources.paste;
            this.buttonItem53.ImagePaddingHorizontal = 8;
            this.buttonItem53.Name = "buttonItem53";
            this.buttonItem53.Text = "buttonItem53";
            this.buttonItem53.Tooltip = "粘帖   Ctrl+P";
            this.buttonItem53.Click += new System.EventHandler(this.buttonItem53_Click);
            // 
            // buttonItem5
            // 
            this.buttonItem5.BeginGroup = true;
            this.buttonItem5.Enabled = false;
            this.buttonItem5.Image = global::TelmeRel.Properties.Resources.begin_monitor;
            this.buttonItem5.ImagePaddingHorizontal = 8;
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.Text = "buttonItem53";
            this.buttonItem5.Tooltip = "开始监控 Shift+F2";
            this.buttonItem5.Click += new System.EventHandler(this.buttonItem5_Click);
            // 
            // buttonItem10
            // 
            this.buttonItem10.Enabled = false;
            this.buttonItem10.Image = global::TelmeRel.Properties.Resources.stop_monitor;
            this.buttonItem10.ImagePaddingHorizontal = 8;
            this.buttonItem10.Name = "buttonItem10";
            this.buttonItem10.Text = "buttonItem53";
            this.buttonItem10.Tooltip = "结束监控 Ctrl+Shift+F2";
            this.buttonItem10.Click += new System.EventHandler(this.buttonItem10_Click);
            // 
            // buttonItem11
            // 
            this.buttonItem11.Enabled = false;
            this.buttonItem11.Image = global::TelmeRel.Properties.Resources.force;
            this.buttonItem11.ImagePaddingHorizontal = 8;
            this.buttonItem11.Name = "buttonItem11";
            this.buttonItem11.Text = "buttonItem53";
            this.buttonItem11.Tooltip = "软元件测试 Ctrl+2";
            this.buttonItem11.Click += new System.EventHandler(this.buttonItem11_Click);
            // 
            // bar2
            // 
            this.bar2.AccessibleDescription = "DotNetBar Bar (bar2)";
            this.bar2.AccessibleName = "DotNetBar Bar";
            this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar2.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.bar2.ColorScheme.PredefinedColorScheme = DevComponents.DotNetBar.ePredefinedColorScheme.VS2008LunaBlue;
            this.bar2.DockLine = 1;
            this.bar2.DockOffset = 333;
            this.bar2.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.bar2.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem70,
            this.buttonItem2,
            this.buttonItem55,
            this.buttonItem15,
            this.buttonItem27,
            this.buttonItem28,
            this.buttonItem29,
            this.buttonItem31,
            this.buttonItem59,
            this.buttonItem64,
            this.buttonItem71,
            this.buttonItem65,
            this.buttonItem66,
            this.buttonItem67,
            this.buttonItem57,
            this.buttonItem69,
            this.buttonItem58,
            this.buttonItem68});
            this.bar2.Location = new System.Drawing.Point(410, 27);
            this.bar2.Name = "bar2";
            this.bar2.Size = new System.Drawing.Size(436, 25);
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.bar2.TabIndex = 1;
            this.bar2.TabStop = false;
            this.bar2.Text = "元件编辑工具栏";
            this.bar2.Visible = false;
            // 
            // buttonItem70
            // 
            this.buttonItem70.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem70.Icon")));
            this.buttonItem70.ImagePaddingHorizontal = 8;
            this.buttonItem70.Name = "buttonItem70";
            this.buttonItem70.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.buttonItem70.Text = "buttonItem70";
            this.buttonItem70.Tooltip = "STL步开始 F1";
            this.buttonItem70.Click += new System.EventHandler(this.buttonItem70_Click);
            // 
            // buttonItem2
            // 
            this.buttonItem2.Enabled = false;
            this.buttonItem2.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem2.Icon")));
            this.buttonItem2.ImagePaddingHorizontal = 8;
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F2);
            this.buttonItem2.Text = "buttonItem2";
            this.buttonItem2.Tooltip = "串联开元件  F2";
            this.buttonItem2.Click += new System.EventHandler(this.buttonItem2_Click);
            // 
            // buttonItem55
            // 
            this.buttonItem55.Enabled = false;
            this.buttonItem55.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem55.Icon")));
            this.buttonItem55.ImagePaddingHorizontal = 8;
            this.buttonItem55.Name = "buttonItem55";
            this.buttonItem55.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F3);
            this.buttonItem55.Text = "buttonItem55";
            this.buttonItem55.Tooltip = "并联开元件 F3";
            this.buttonItem55.Click += new System.EventHandler(this.buttonItem55_Click);
            // 
            // buttonItem15
            // 
            this.buttonItem15.BeginGroup = true;
            this.buttonItem15.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem15.Icon")));
            this.buttonItem15.ImagePaddingHorizontal = 8;
            this.buttonItem15.Name = "buttonItem15";
            this.buttonItem15.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F4);
            this.buttonItem15.Text = "buttonItem15";
            this.buttonItem15.Tooltip = "串联闭元件 F4";
            this.buttonItem15.Click += new System.EventHandler(this.buttonItem15_Click);
            // 
            // buttonItem27
            // 
            this.buttonItem27.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem27.Icon")));
            this.buttonItem27.ImagePaddingHorizontal = 8;
            this.buttonItem27.Name = "buttonItem27";
            this.buttonItem27.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F5);
            this.buttonItem27.Text = "buttonItem15";
            this.buttonItem27.Tooltip = "并联闭元件 F5";
            this.buttonItem27.Click += new System.EventHandler(this.buttonItem27_Click);
            // 
            // buttonItem28
            // 
            this.buttonItem28.BeginGroup = true;
            this.buttonItem28.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem28.Icon")));
            this.buttonItem28.ImagePaddingHorizontal = 8;
            this.buttonItem28.Name = "buttonItem28";
            this.buttonItem28.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F6);
            this.buttonItem28.Text = "buttonItem28";
            this.buttonItem28.Tooltip = "串联上升沿 F6";
            this.buttonItem28.Click += new System.EventHandler(this.buttonItem28_Click);
            // 
            // buttonItem29
            // 
            this.buttonItem29.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem29.Icon")));
            this.buttonItem29.ImagePaddingHorizontal = 8;
            this.buttonItem29.Name = "buttonItem29";
            this.buttonItem29.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlT);
            this.buttonItem29.Text = "buttonItem29";
            this.buttonItem29.Tooltip = "并联上升沿 Ctrl+T";
            this.buttonItem29.Click += new System.EventHandler(this.buttonItem29_Click);
            // 
            // buttonItem31
            // 
            this.buttonItem31.BeginGroup = true;
            this.buttonItem31.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem31.Icon")));
            this.buttonItem31.ImagePaddingHorizontal = 8;
            this.buttonItem31.Name = "buttonItem31";
            this.buttonItem31.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F7);
            this.buttonItem31.Text = "buttonItem31";
            this.buttonItem31.Tooltip = "串联下降沿 F7";
            this.buttonItem31.Click += new System.EventHandler(this.buttonItem31_Click);
            // 
            // buttonItem59
            // 
            this.buttonItem59.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem59.Icon")));
            this.buttonItem59.ImagePaddingHorizontal = 8;
            this.buttonItem59.Name = "buttonItem59";
            this.buttonItem59.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlB);
            this.buttonItem59.Text = "buttonItem59";
            this.buttonItem59.Tooltip = "并联下降沿 Ctrl+B";
            this.buttonItem59.Click += new System.EventHandler(this.buttonItem59_Click);
            // 
            // buttonItem64
            // 
            this.buttonItem64.BeginGroup = true;
            this.buttonItem64.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem64.Icon")));
            this.buttonItem64.ImagePaddingHorizontal = 8;
            this.buttonItem64.Name = "buttonItem64";
            this.buttonItem64.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F8);
            this.buttonItem64.Text = "输出线圈";
            this.buttonItem64.Tooltip = "F8";
            this.buttonItem64.Click += new System.EventHandler(this.buttonItem64_Click);
            // 
            // buttonItem71
            // 
            this.buttonItem71.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem71.Icon")));
            this.buttonItem71.ImagePaddingHorizontal = 8;
            this.buttonItem71.Name = "buttonItem71";
            this.buttonItem71.Tag = "SET置位";
            this.buttonItem71.Text = "置位线圈";
            this.buttonItem71.Click += new System.EventHandler(this.buttonItem71_Click);
            // 
            // buttonItem65
            // 
            this.buttonItem65.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem65.Icon")));
            this.buttonItem65.ImagePaddingHorizontal = 8;
            this.buttonItem65.Name = "buttonItem65";
            this.buttonItem65.Text = "RST复位";
            this.buttonItem65.Click += new System.EventHandler(this.buttonItem65_Click);
            // 
            // buttonItem66
            // 
            this.buttonItem66.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem66.Icon")));
            this.buttonItem66.ImagePaddingHorizontal = 8;
            this.buttonItem66.Name = "buttonItem66";
            this.buttonItem66.Text = "上升沿检出";
            this.buttonItem66.Click += new System.EventHandler(this.buttonItem66_Click);
            // 
            // buttonItem67
            // 
            this.buttonItem67.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem67.Icon")));
            this.buttonItem67.ImagePaddingHorizontal = 8;
            this.buttonItem67.Name = "buttonItem67";
            this.buttonItem67.Text = "下降沿检出";
            this.buttonItem67.Click += new System.EventHandler(this.buttonItem67_Click);
            // 
            // buttonItem57
            // 
            this.buttonItem57.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem57.Icon")));
            this.buttonItem57.ImagePaddingHorizontal = 8;
            this.buttonItem57.Name = "buttonItem57";
            this.buttonItem57.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F9);
            this.buttonItem57.Text = "buttonItem57";
            this.buttonItem57.Tooltip = "输出分支  F9";
            this.buttonItem57.Click += new System.EventHandler(this.buttonItem57_Click);
            // 
            // buttonItem69
            // 
            this.buttonItem69.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem69.Icon")));
            this.buttonItem69.ImagePaddingHorizontal = 8;
            this.buttonItem69.Name = "buttonItem69";
            this.buttonItem69.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlR);
            this.buttonItem69.Text = "buttonItem69";
            this.buttonItem69.Tooltip = "取反  Ctrl+R";
            this.buttonItem69.Click += new System.EventHandler(this.buttonItem69_Click);
            // 
            // buttonItem58
            // 
            this.buttonItem58.BeginGroup = true;
            this.buttonItem58.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem58.Icon")));
            this.buttonItem58.ImagePaddingHorizontal = 8;
            this.buttonItem58.Name = "buttonItem58";
            this.buttonItem58.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlL);
            this.buttonItem58.Text = "buttonItem58";
            this.buttonItem58.Tooltip = "添加网络 Ctrl+L";
            this.buttonItem58.Click += new System.EventHandler(this.buttonItem58_Click);
            // 
            // buttonItem68
            // 
            this.buttonItem68.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem68.Icon")));
            this.buttonItem68.ImagePaddingHorizontal = 8;
            this.buttonItem68.Name = "buttonItem68";
            this.buttonItem68.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlI);
            this.buttonItem68.Text = "buttonItem68";
            this.buttonItem68.Tooltip = "插入网络 Ctrl+I";
            this.buttonItem68.Click += new System.EventHandler(this.buttonItem68_Click);
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite3.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite3.Location = new System.Drawing.Point(0, 52);
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.Size = new System.Drawing.Size(846, 0);
            this.dockSite3.TabIndex = 3;
            this.dockSite3.TabStop = false;
            // 
            // buttonItem33
            // 
            this.buttonItem33.ImagePaddingHorizontal = 8;
            this.buttonItem33.Name = "buttonItem33";
            this.buttonItem33.Text = "buttonItem31";
            // 
            // buttonItem41
            // 
            this.buttonItem41.ImagePaddingHorizontal = 8;
            this.buttonItem41.Name = "buttonItem41";
            this.buttonItem41.Text = "buttonItem39";
            // 
            // buttonItem42
            // 
            this.buttonItem42.ImagePaddingHorizontal = 8;
            this.buttonItem42.Name = "buttonItem42";
            this.buttonItem42.Text = "buttonItem39";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(846, 512);
            this.Controls.Add(this.dockSite9);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSite4);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Text = "WinPE Soft 4.0";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.dockSite9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabsContainer)).EndInit();
            this.TabsContainer.ResumeLayout(false);
            this.panelDockContainer2.ResumeLayout(false);
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.PanelContextMenuStrip.ResumeLayout(false);
            this.dockSite1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProjectManager)).EndInit();
            this.ProjectManager.ResumeLayout(false);
            this.panelDockContainer1.ResumeLayout(false);
            this.dockSite7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
