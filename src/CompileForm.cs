/*
 * Runs a compile of the project, lists its errors, and lets a double-click on an error jump to the
 * offending cell in the main form MF. The constructor calls CompilePgm at once, which refills
 * Compiler.WrongList and writes a start row, one row per error and a summary row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace TelmeRel
{
	/// <summary>
	/// CompileForm 的摘要说明。
	/// </summary>
	public class CompileForm : System.Windows.Forms.Form
	{
		private TelmeRel.MainForm MF;
		private System.Windows.Forms.ListView ResultListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CompileForm(TelmeRel.MainForm mf)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			MF=mf;
			//
			ImageList LstImageList=new ImageList();
			// A 1-by-20 image list fixes the row height without showing an icon.
			LstImageList.ImageSize = new Size(1, 20);
			ResultListView.SmallImageList=LstImageList;
            
			CompilePgm();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompileForm));
			this.ResultListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// ResultListView
			// 
			this.ResultListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeader1,
																							 this.columnHeader2});
			this.ResultListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ResultListView.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.ResultListView.FullRowSelect = true;
			this.ResultListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ResultListView.Location = new System.Drawing.Point(0, 0);
			this.ResultListView.Name = "ResultListView";
			this.ResultListView.Size = new System.Drawing.Size(632, 245);
			this.ResultListView.TabIndex = 1;
			this.ResultListView.UseCompatibleStateImageBehavior = false;
			this.ResultListView.View = System.Windows.Forms.View.Details;
			this.ResultListView.DoubleClick += new System.EventHandler(this.ResultListView_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 0;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "";
			this.columnHeader2.Width = 1000;
			// 
			// CompileForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(632, 245);
			this.Controls.Add(this.ResultListView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompileForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "编译程序";
			this.ResumeLayout(false);

		}
		#endregion

		public void CompilePgm()
		{
			PLCProgram     PGM=null;
			BaseCell       Cell=null;
			
			ListViewItem LstItem=new ListViewItem();
			LstItem.SubItems.Add("开始编译...");
            ResultListView.Items.Add(LstItem);

			// Cleared first so that list rows 1..Count match this run's errors in the double-click
			// handler.
			Compiler.WrongList.Clear();
			Compiler.Compile();

			foreach(Error err in Compiler.WrongList)
			{
				PGM=err.PGM;
				Cell=err.ErrCell;
				LstItem=new ListViewItem();
				
				string Str=PGM.PgmName+"  Net"+Cell.PrntNet.ID.ToString()+":行"
						   +Cell.Row.ToString()+"列"+Cell.Col.ToString()+"  "+err.ErrComment;
				
				LstItem.SubItems.Add(Str);
				ResultListView.Items.Add(LstItem);
			}
			LstItem=new ListViewItem();
			LstItem.SubItems.Add("编译完成,共"+Compiler.WrongList.Count.ToString()+ "个错误!");
			ResultListView.Items.Add(LstItem);
		}

		private void ResultListView_DoubleClick(object sender, System.EventArgs e)
		{
			if(ResultListView.SelectedItems.Count==0)return;		
			
			int          IndexInBlockList=ResultListView.SelectedItems[0].Index;
			// Row 0 is the start line and row Count+1 is the summary, so only rows 1..Count map to
			// WrongList[index-1].
			if(IndexInBlockList==0 || IndexInBlockList>Compiler.WrongList.Count)return;

			Error        err=(Error)Compiler.WrongList[IndexInBlockList-1];

			PLCProgram   PGM=err.PGM;
			// The same index also picks the tab, the PDCList entry and the PanelList entry, which
			// are used in parallel.
			IndexInBlockList=Project.PLCPgmList.IndexOf(PGM);

			MF.TabsContainer.Visible=true;
			MF.TabsContainer.Items[IndexInBlockList].Visible=true;
			MF.TabsContainer.SelectedDockTab=IndexInBlockList;
			

			PanelDockContainer MyPDC=(PanelDockContainer)MF.PDCList[IndexInBlockList];
			
			// Row 3 gives 126; a value outside the scroll range leaves the position unchanged.
			int DstVportPos=(err.ErrCell.Row-1)*63;

			if(DstVportPos<=MyPDC.VerticalScroll.Maximum && DstVportPos>=MyPDC.VerticalScroll.Minimum)
				MyPDC.VerticalScroll.Value=DstVportPos;
			
			MyPDC.Refresh();
			MyPDC.Invalidate();
			MyPDC.Update();

			Panel P=(Panel)MF.PanelList[IndexInBlockList];
			// Draws on a temporary Graphics, disposed below: first all nets in MF.CurNetList, then
			// the focus on the error cell.
			Graphics g = P.CreateGraphics();
							
			ArrayList CurNetList=MF.CurNetList;
			PaintPLC.PaintAll(CurNetList,P.Width,P.Height,g);
			
			MF.CurFcsCell=err.ErrCell;
			PaintPLC.PaintFcs(MF.CurFcsCell,g);

			g.Dispose();    
			
			MF.SetIconButton();
		}			
					   
	}
}
