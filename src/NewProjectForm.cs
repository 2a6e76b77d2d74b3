using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeRel
{
	/// <summary>
	/// 新建程序项目 and 程序项目属性: the project's name, user, designer, version, company and
	/// comment. With no project open, OK creates one and shows its main program; otherwise OK
	/// stores the edits.
	/// </summary>
	public class NewProjectForm : System.Windows.Forms.Form
	{
		private MainForm Main;
		private TextBox[] Boxes;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton1;

		public NewProjectForm(MainForm main)
		{
			Main = main;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			string[] labels = { "项目名称", "用户", "设计者", "版本", "公司", "注释" };
			this.Boxes = new TextBox[labels.Length];
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton1 = new System.Windows.Forms.Button();
			this.SuspendLayout();

			for (int i = 0; i < labels.Length; i++)
			{
				Label label = new Label();
				label.Location = new System.Drawing.Point(12, 15 + 30 * i);
				label.Size = new System.Drawing.Size(70, 20);
				label.Text = labels[i];
				this.Boxes[i] = new TextBox();
				this.Boxes[i].Location = new System.Drawing.Point(85, 12 + 30 * i);
				this.Boxes[i].Size = new System.Drawing.Size(220, 21);
				this.Boxes[i].TabIndex = i;
				this.Controls.Add(label);
				this.Controls.Add(this.Boxes[i]);
			}

			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(140, 195);
			this.OKButton.Size = new System.Drawing.Size(75, 25);
			this.OKButton.TabIndex = 6;
			this.OKButton.Text = "确定";

			this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton1.Location = new System.Drawing.Point(230, 195);
			this.CancelButton1.Size = new System.Drawing.Size(75, 25);
			this.CancelButton1.TabIndex = 7;
			this.CancelButton1.Text = "取消";

			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelButton1;
			this.ClientSize = new System.Drawing.Size(320, 232);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelButton1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewProjectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "程序项目属性";
			this.ResumeLayout(false);
		}

		public void ShowForm()
		{
			string[] values = { Project.ProjectName, Project.UserName, Project.Designer,
				Project.Version, Project.Company, Project.Comment };
			for (int i = 0; i < values.Length; i++) Boxes[i].Text = values[i];
			if (ShowDialog(Main) == DialogResult.OK) Apply();
		}

		/// <summary>
		/// What OK does: store the fields, then either mark the open project modified or create
		/// the project and show its main program, as opening a file does.
		/// </summary>
		public void Apply()
		{
			Project.ProjectName = Boxes[0].Text;
			Project.UserName = Boxes[1].Text;
			Project.Designer = Boxes[2].Text;
			Project.Version = Boxes[3].Text;
			Project.Company = Boxes[4].Text;
			Project.Comment = Boxes[5].Text;
			if (Project.IsProjectCreated)
			{
				Project.IsNeedSave = true;
				return;
			}
			// A failed open leaves its file in Path; a new project has none until its first save.
			Project.Path = "";
			Project.IsProjectCreated = true;
			Main.setProjectProperty();
			Main.TabsContainer.Visible = true;
			Main.TabsContainer.Items[0].Visible = true;
			Main.TabsContainer.SelectedDockTab = 0;
		}
	}
}
